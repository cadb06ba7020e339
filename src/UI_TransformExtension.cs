/*
 * Provides extension methods that parent, instantiate, clear and relayer objects in a hierarchy.
 * AddChild and the sprite label both go through SetParentAndInit, so a new child always starts at
 * local zero position, identity rotation and unit scale before any further change.
 */
using UnityEngine;

/// <summary>
/// Transform / GameObject 的常用扩展：添加子物体、删除全部子物体、设置层、设置父节点并归位
/// </summary>
public static class UI_TransformExtension
{
    /// <summary>
    /// 在 parent 下实例化 prefab，本地位置、旋转归零，缩放为 scale
    /// </summary>
    public static GameObject AddChild(this Transform parent, GameObject prefab, float scale = 1f)
    {
        GameObject go = Object.Instantiate(prefab);
        // This resets the scale to 1, and the next line then replaces it with the uniform scale.
        go.transform.SetParentAndInit(parent);
        go.transform.localScale = Vector3.one * scale;
        return go;
    }

    /// <summary>
    /// 删除全部子物体
    /// </summary>
    public static void DeleteAllChild(this Transform t)
    {
        // Object.Destroy only removes objects at the end of the frame, so the children still count
        // in childCount until then.
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(t.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 设置自身及全部子物体的层
    /// </summary>
    public static void SetRecursivelyLayer(this GameObject go, int layer)
    {
        go.layer = layer;
        // This recurses depth-first, so every descendant gets the layer, not only the direct
        // children.
        foreach (Transform child in go.transform)
        {
            child.gameObject.SetRecursivelyLayer(layer);
        }
    }

    /// <summary>
    /// 设置父节点，本地位置、旋转归零，缩放为 1
    /// </summary>
    public static void SetParentAndInit(this Transform t, Transform parent)
    {
        // With worldPositionStays false the local values are kept as they were, and the next lines
        // reset them anyway.
        t.SetParent(parent, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    /// <summary>
    /// Only the local x changes; y and z are read back and kept.
    /// </summary>
    public static void setLocalX(this Transform t, float x)
    {
        Vector3 p = t.localPosition;
        t.localPosition = new Vector3(x, p.y, p.z);
    }

    public static void setLocalY(this Transform t, float y)
    {
        Vector3 p = t.localPosition;
        t.localPosition = new Vector3(p.x, y, p.z);
    }
}
