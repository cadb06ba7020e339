/*
 * Renders a string as a row of Image children, one per character, with each sprite named
 * spritePrefix plus that character. Existing children are reused in order and extra ones are
 * created when needed. The row is centred on the label's origin. Children beyond the text length
 * are hidden rather than destroyed, so a later, longer text reuses them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图片文字标签：每个字符显示为一张图片（图片名 = spritePrefix + 字符），子物体依次排开
/// </summary>
public class UI_SpriteLabel : MonoBehaviour
{
    public string spritePrefix = "";
    /// <summary>
    /// 字符间距
    /// </summary>
    public float spacing = 30f;
    /// <summary>
    /// 当前显示的内容
    /// </summary>
    public string content;

    public void ShowContent(string text)
    {
        content = text;
        for (int i = 0; i < text.Length; i++)
        {
            Transform charTrans;
            // Child i always shows character i, so the order of children under this transform
            // matters.
            if (i < transform.childCount)
            {
                charTrans = transform.GetChild(i);
            }
            else
            {
                charTrans = new GameObject("char" + i).transform;
                // SetParentAndInit resets the new child's local rotation and scale; the position
                // is overwritten below.
                charTrans.SetParentAndInit(transform);
            }
            Image image = charTrans.GetComponent<Image>();
            if (image == null)
            {
                image = charTrans.gameObject.AddComponent<Image>();
            }
            image.SetSprite(spritePrefix + text[i]);
            // The row is centred around x = 0: three characters at spacing 30 sit at -30, 0 and
            // 30, and two characters sit at -15 and 15.
            charTrans.localPosition = new Vector3((i - (text.Length - 1) / 2f) * spacing, 0f, 0f);
            charTrans.gameObject.SetActive(true);
        }
        // Leftover children from a longer earlier text are only deactivated.
        for (int i = text.Length; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
