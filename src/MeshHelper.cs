/*
 * Switches MeshRenderer visibility on or off for whole transform hierarchies. Name-based helpers
 * find their targets, either among a transform's children or across the scene. Each match is
 * handed to the recursive HideMesh or ShowMesh, which visits every descendant before setting the
 * node's own renderer. Names that match nothing are skipped silently.
 */
using UnityEngine;

public class MeshHelper
{
	
	public static void Hide(Transform transform, string[] meshes)
	{
		foreach (string mesh in meshes)
		{
			// A bare name matches only direct children. A slash-separated path reaches deeper.
			Transform child = transform.Find (mesh);
			if ( child )
			{
				MeshHelper.HideMesh( child );
			}			
		}
	}
	
	public static void Show(Transform transform, string[] meshes)
	{
		foreach (string mesh in meshes)
		{
			Transform child = transform.Find (mesh);
			if ( child )
			{
				MeshHelper.ShowMesh( child );
			}			
		}
	}

	public static void HideMesh(GameObject main)
	{
		HideMesh(main.transform);
	}
	
	public static void HideMesh(GameObject[] main)
	{
		foreach (GameObject go in main)
		{
			HideMesh(go.transform);
		}
	}
	
	public static void HideMesh(Transform main)
	{
		foreach (Transform child in main)
		{
			HideMesh(child);
		}
		
		// Nodes without a MeshRenderer, such as empty groups, are left unchanged, but their
		// children were still processed above.
		MeshRenderer mesh = main.GetComponent("MeshRenderer") as MeshRenderer;
		if (mesh)
		{
			mesh.enabled = false;
		}
		
	}
	
	public static void ShowMesh(GameObject main)
	{
		ShowMesh(main.transform);
	}
	
	public static void ShowMesh(GameObject[] main)
	{
		foreach (GameObject go in main)
		{
			ShowMesh(go.transform);
		}
	}
	
	public static void ShowMesh(Transform main)
	{
		foreach (Transform child in main)
		{
			ShowMesh(child);
		}
		
		MeshRenderer mesh = main.GetComponent("MeshRenderer") as MeshRenderer;
		if (mesh)
		{
			mesh.enabled = true;
		}
	}

	//ByName
	public static void HideMeshByName(string[] names)
	{
		foreach(string name in names)
		{
			// GameObject.Find sees only active objects and returns the first match for each name.
			GameObject go = GameObject.Find(name);
			if(go){ HideMesh(go.transform); }
		}
	}

	public static void ShowMeshByName(string[] names)
	{
		foreach(string name in names)
		{
			GameObject go = GameObject.Find(name);
			if(go){ ShowMesh(go.transform); }
		}
	}
}
