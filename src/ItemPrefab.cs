/*
 * Fills an item cell from an Item: icon by sprite name, name, and count shown as "×5".
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 物品格子：图标、名字、数量
/// </summary>
public class ItemPrefab : MonoBehaviour
{
    public Image icon;
    public Text nameText;
    public Text countText;

    public void Init(Item item)
    {
        icon.SetSprite(item.spriteName);
        nameText.text = item.name;
        countText.text = "×" + item.Count;
    }
}
