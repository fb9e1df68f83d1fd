/*
 * Selectable scenario pin that adds nothing to PinSelectable's behaviour.
 */
using UnityEngine;

public class PinScenarioPin : PinSelectable {

}
