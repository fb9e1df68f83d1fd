/*
 * Reapplies stored lightmap assignments when the object wakes. Each serialized entry pairs a
 * renderer with its lightmap index and scale-offset. Awake skips a null or empty list and
 * otherwise copies each entry onto its renderer.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabLightmapData : MonoBehaviour
{
	[System.Serializable]
	public struct RendererInfo
	{
		public Renderer renderer;
		public int       lightmapIndex;
		public Vector4   lightmapOffsetScale;
	}

	[SerializeField]
	public List<RendererInfo> m_RendererInfo = new List<RendererInfo>();

	void Awake()
	{
		if (m_RendererInfo == null || m_RendererInfo.Count == 0)
		{
			return;
		}

		// Apply lightmaps.
		ApplyLightmaps();
	}


	void ApplyLightmaps()
	{
		for (int i = 0; i < m_RendererInfo.Count; i++)
		{
			// The struct is copied, but renderer is a reference, so the writes reach the real
			// component.
			var info = m_RendererInfo[i];
			info.renderer.lightmapIndex        = info.lightmapIndex;
			info.renderer.lightmapScaleOffset  = info.lightmapOffsetScale;
		}
	}



	static void ApplyRendererInfo(List<RendererInfo> infos, int lightmapOffsetIndex)
	{
		for (int i = 0; i < infos.Count; i++)
		{
			var info = infos[i];
			info.renderer.lightmapIndex       = info.lightmapIndex;
			info.renderer.lightmapScaleOffset = info.lightmapOffsetScale;
		}
	}
}
