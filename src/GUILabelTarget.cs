/*
 * On start, passes the state manager's current target name back through its setter.
 */
using UnityEngine;

public class GUILabelTarget : MonoBehaviour 
{
	private void Start()
	{
		StateManager.ActiveStateManager.SetTargetName(StateManager.ActiveStateManager.TargetName);
	}
}
