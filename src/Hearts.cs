/*
 * Shows the first count heart objects and hides the rest, e.g. 2 of 5.
 */
using UnityEngine;

/// <summary>
/// 一排星（心）：显示前 count 个
/// </summary>
public class Hearts : MonoBehaviour
{
    public GameObject[] hearts;

    public void UpdateHearts(int count)
    {
        for (int i = 0; i < hearts.Length; i++)
        {
            hearts[i].SetActive(i < count);
        }
    }
}
