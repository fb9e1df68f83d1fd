/*
 * Pin with a Click hook that does nothing unless overridden.
 */
using UnityEngine;

public class PinClickable : PinBase {

	public virtual void Click(){

	}
}
