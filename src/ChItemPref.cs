/*
 * Displays one item in a slot by setting its icon sprite and writing its count as "×N", and shows
 * the count label only when showCount is true.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;


public class ChItemPref : MonoBehaviour
{
    public Image Icon;
    public Text CountLbl;
    
    public void Show(Item item, bool showCount)
    {
        Icon.SetSprite(item.spriteName);
        CountLbl.text = "×" + item.Count;
        CountLbl.gameObject.SetActive(showCount);
    }
 
}
