/*
 * Hooks for draggable pins; by default PositionChanged does nothing and every position counts as
 * VALID.
 */
using UnityEngine;

public class PinMovable : PinSelectable {

	public enum PositionValidity{VALID,INVALID_NEED_WATER,INVALID_NEED_GROUND};

	public virtual void PositionChanged () {

	}

	public virtual PositionValidity IsPositionValid(){
		return PositionValidity.VALID;
	}

	public float ValidArea = 1f;
}
