/*
 * Records baked lightmap assignments for scene mesh renderers and reapplies them when the
 * component wakes. SaveLightmap fills DataList from the scene, and Unity serializes that list with
 * the component. Awake calls LoadLightmap to copy each stored index and scale-offset back onto its
 * renderer.
 */
using UnityEngine;

public class LightMapInfo : MonoBehaviour {
	[System.Serializable]     //like a class，store the rendererinfo
    public struct RendererInfo
    {
        public Renderer Renderer;
        public int LightmapIndex;
        public Vector4 LightmapOffsetScale;
    }

    public System.Collections.Generic.List<RendererInfo> DataList = new System.Collections.Generic.List<RendererInfo>();

    private void Awake()
    {
        LoadLightmap();
    }

    //把场景烘培好之后的lightmap index xyzw存进去
    public void SaveLightmap()
    {
        DataList.Clear();

        // Finds only renderers on active objects. An index of -1 means the renderer has no
        // lightmap, so it is skipped.
        MeshRenderer[] meshRenderers = FindObjectsOfType<MeshRenderer>();

        foreach (MeshRenderer mr in meshRenderers)
        {
            if (mr.lightmapIndex != -1)
            {
                RendererInfo ri = new RendererInfo();
                ri.Renderer = mr;
                ri.LightmapOffsetScale = mr.lightmapScaleOffset;
                ri.LightmapIndex = mr.lightmapIndex;
                DataList.Add(ri);
            }
        }
        Debug.LogError("Saved");
    }

    // 运行时，把之前存储的lightmap index 数据设置回去 
    public void LoadLightmap()
    {
        if (DataList == null)
            return;
        if (DataList.Count == 0)
            return;
        
        foreach (RendererInfo info in DataList)
        {
            // Entries whose renderer has been destroyed compare equal to null in Unity and are
            // skipped.
            if (info.Renderer == null)
                continue;
            info.Renderer.lightmapIndex = info.LightmapIndex;
            info.Renderer.lightmapScaleOffset = info.LightmapOffsetScale;
        }
    }
}
