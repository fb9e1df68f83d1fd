/*
 * Renames its object to "Manager" and keeps it across scene loads.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{	
	void Awake()
	{
		gameObject.name = "Manager";
		DontDestroyOnLoad(this);
	}

}
