/*
 * Image extension methods: load a sprite by name from Resources, and size an image from its
 * sprite's aspect ratio.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Image 工具：按名字换图片（Resources/Sprites/名字），按比例设置大小
/// </summary>
public static class ImageUtil
{
    /// <summary>
    /// 图片所在的 Resources 目录
    /// </summary>
    public const string SpritePath = "Sprites/";

    /// <summary>
    /// 按名字设置图片，名字为空时清空图片
    /// </summary>
    public static void SetSprite(this Image image, string spriteName)
    {
        // e.g. "icon" loads "Sprites/icon".
        image.sprite = string.IsNullOrEmpty(spriteName) ? null : Resources.Load<Sprite>(SpritePath + spriteName);
    }

    /// <summary>
    /// 保持图片宽高比，较长的一边设为 size
    /// </summary>
    public static void SetSizeByScale(this Image image, float size)
    {
        Vector2 native = image.sprite != null ? image.sprite.rect.size : Vector2.zero;
        float longSide = Mathf.Max(native.x, native.y);
        // A 200×100 sprite with size 50 becomes 50×25; with no sprite the image becomes size×size.
        image.rectTransform.sizeDelta = longSide > 0f ? native * (size / longSide) : new Vector2(size, size);
    }
}
