/*
 * City pin that uses only the base label, area and zoom behaviour.
 */
using UnityEngine;

public class PinCity : PinBase {

}
