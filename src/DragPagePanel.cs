/*
 * Paged panel whose page number runs from 1 to pageCount. Buttons and horizontal drags all go
 * through SetPageId, which clamps the page and raises pageChangeEvent.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 可拖动翻页的地图页：左右拖动或按钮翻页，翻页时通知 pageChangeEvent（页号从1开始）
/// </summary>
public class DragPagePanel : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public int pageCount = 3;
    /// <summary>
    /// 拖动超过这个距离才翻页
    /// </summary>
    public float dragDistance = 100f;
    public event Action<int> pageChangeEvent;

    private int pageId = 1;
    private Vector2 dragStart;

    public void SetPageId(int id)
    {
        // Because of the clamp, paging past either end re-sends the same page; for example, next
        // on page 3 of 3 fires 3 again.
        pageId = Mathf.Clamp(id, 1, pageCount);
        if (pageChangeEvent != null)
        {
            pageChangeEvent(pageId);
        }
    }

    public void OnNextPage()
    {
        SetPageId(pageId + 1);
    }

    public void OnPrePage()
    {
        SetPageId(pageId - 1);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        dragStart = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        float dx = eventData.position.x - dragStart.x;
        // A swipe left of at least dragDistance goes to the next page and a swipe right goes to
        // the previous one; shorter drags do nothing.
        if (dx <= -dragDistance)
        {
            OnNextPage();
        }
        else if (dx >= dragDistance)
        {
            OnPrePage();
        }
    }
}
