/*
 * Horizontal carousel of SelectionBtnBase items spaced horizontalStep pixels apart inside a
 * ScrollRect. Init must run first, since it sizes the content and sets the parent menu and scroll
 * width that later calls depend on. OnUpdate must be called every frame: it runs the eased
 * auto-scroll, derives the selected item from the scroll position, and sets the enabled state of
 * the next/prev buttons. Clicks and next/prev start an auto-scroll and report the item's
 * srcPartIdx to the parent menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SelectionScroller : MonoBehaviour
{
    /// <summary>
    /// This is a position in itemList, not a srcPartIdx.
    /// </summary>
    [HideInInspector]
    public int selectedItem;
    public bool selectOnScroll;
    public ScrollRect scrollView;
    public GameObject scrollContent;
    public Button nextBtn;
    public Button prevBtn;
    public int horizontalStep = 260;
    public int itemMargin = 1;

    float startPosX, targetPosX;

    float autoScrollTime = -1.0f; // -1 == don't auto-scroll; 1 == auto-scroll finished

    private List<SelectionBtnBase> itemList = new List<SelectionBtnBase>();
    private float scrollerWidth;
    private bcMenu    parentMenu;


    public void Init(bcMenu inParentMenu, int numTracks)
    {
        parentMenu = inParentMenu;

        RectTransform cr = scrollContent.GetComponent<RectTransform>();
        RectTransform vr = scrollView.GetComponent<RectTransform>();
        // The content is one step per item plus whatever the viewport adds beyond one step. For
        // example, with a step of 260, 5 tracks and an 800 px viewport, w = 1300 + 540 = 1840 and
        // scrollerWidth = 1040 = 4 × 260, so a normalized position of 1 lands on the last item.
        int w = horizontalStep * numTracks;
        w += (int)(vr.sizeDelta.x - horizontalStep);
        cr.sizeDelta = new Vector2(w, vr.sizeDelta.y);

        this.scrollerWidth = cr.sizeDelta.x - vr.sizeDelta.x;

        // center the content by default
        cr.transform.localPosition = new Vector2(
                scrollerWidth / 2, cr.transform.localPosition.y);
    }

    public void AddItem(SelectionBtnBase btn, int srcIdx)
    {
        // The index is captured per button, so each click handler reports its own list position.
        var idx = itemList.Count;
        btn.gameObject.name = "T_" + idx;
        btn.srcPartIdx = srcIdx;
        btn.transform.SetParent(scrollContent.transform, true);

        RectTransform scr = scrollContent.GetComponent<RectTransform>();
        RectTransform btr = btn.GetComponent<RectTransform>();
        Vector3 p = Vector3.zero;
        // The item's x is shifted by the content's current offset, so that item n sits at n ×
        // horizontalStep in content space.
        p.x = itemList.Count * horizontalStep - scr.anchoredPosition.x;

        btr.localPosition = Vector3.zero;
        btr.localScale = Vector3.one;
        btr.anchoredPosition = p;

        itemList.Add(btn);

        var button = btn.GetComponent<Button>();
        if (button)
        {
            button.onClick.AddListener(() =>
            {
                OnItemClick(idx, true);
            });
        }
    }

    public void SetEnabled(bool enabled)
    {
        prevBtn.interactable = enabled;
        nextBtn.interactable = enabled;
        scrollView.enabled = enabled;
    }

    public int GetSelectedItemIdx()
    {
        // Returns the source index that was stored with the item, not the list position.
        return itemList[selectedItem].srcPartIdx;
    }

    public int GetItemIdx(int srcIdx)
    {
        // A linear search that returns -1 when no item has that source index.
        for (int i=0; i<itemList.Count; i++)
        {
            if (itemList[i].srcPartIdx == srcIdx) { return i; }
        }
        return -1;
    }

    public int GetNumItems()
    {
        return itemList.Count;
    }

    public SelectionBtnBase GetItem(int i)
    {
        if (i >= 0 && i < itemList.Count)
        {
            return itemList[i];
        }
        return null;
    }

    public void ScrollToItem(int targetIdx)
    {
        // Both positions are in pixels, and OnUpdate converts them back to normalized values.
        startPosX = scrollView.horizontalNormalizedPosition * scrollerWidth;
        targetPosX = horizontalStep * targetIdx;

        if (startPosX != targetPosX)
        {
            autoScrollTime = 0;
        }
    }

    public void WiggleLock(int itemIdx)
    {
        SelectionBtnBase item = GetItem(itemIdx);
        if (item)
        {
            item.WiggleLock();
        }
    }

    public void SetScrollPosition(int targetIdx)
    {
        startPosX = horizontalStep * targetIdx;
        targetPosX = horizontalStep * targetIdx;
        // Jumps with no animation. A single item leaves nothing to scroll, so it stays at 0.
        scrollView.horizontalNormalizedPosition = scrollerWidth > 0 ? targetPosX / scrollerWidth : 0;
        autoScrollTime = -1.0f;
        // Storing the index here means the next OnUpdate does not report it as a change.
        selectedItem = targetIdx;
    }

    public void OnUpdate()
    {
        if (autoScrollTime != -1.0f)
        {
            // Progress moves three times as fast as frame time, so a scroll takes about a third of
            // a second. The sine curve eases out toward the target.
            autoScrollTime = Mathf.Clamp01(autoScrollTime + Time.deltaTime * 3.0f);
            var normPos = Mathf.Lerp(startPosX, targetPosX, Mathf.Sin(autoScrollTime * Mathf.PI * 0.5f));
            scrollView.horizontalNormalizedPosition = normPos / scrollerWidth;
            if (autoScrollTime >= 1.0f)
            {
                autoScrollTime = -1.0f;
                // Snaps exactly to the target, so the final position does not depend on the last
                // frame's interpolation.
                scrollView.horizontalNormalizedPosition = targetPosX / scrollerWidth;
            }
        }

        int oldIdx = selectedItem;
        var fPos = scrollView.horizontalNormalizedPosition * scrollerWidth;
        // Rounds the pixel offset to the nearest item, e.g. 400 / 260 ≈ 1.54 selects item 1...
        // rounding gives item 2, and the result is then clamped into the list range.
        selectedItem = Mathf.RoundToInt(fPos / horizontalStep);
        selectedItem = Mathf.Clamp(selectedItem, 0, itemList.Count - 1);

        if (oldIdx != selectedItem)
        {
            // Scroll-driven selection passes srcPartIdx, as clicks do.
            parentMenu.ScrollerHoverItemChanged(itemList[selectedItem].srcPartIdx);
            if (selectOnScroll)
            {
                OnUpdateSelection(selectedItem);
                parentMenu.ScrollerItemSelected(itemList[selectedItem].srcPartIdx, false);
            }
        }

        // Next/prev are enabled only when scrolling is on and there is an item in that direction.
        prevBtn.interactable = scrollView.enabled && selectedItem > 0;
        nextBtn.interactable = scrollView.enabled && selectedItem < itemList.Count - 1;
    }

    public void ResetScroll()
    {
        scrollView.horizontalNormalizedPosition = 0;
        autoScrollTime = -1.0f;
    }

    public void OnUpdateSelection(int selIdx)
    {
        for (int i=0; i<itemList.Count; i++)
        {
            itemList[i].SetSelected(i == selIdx);
        }
    }

    public void UnlockAllItems()
    {
        for (int i=0; i<itemList.Count; i++)
        {
            itemList[i].SetLocked(false, "");
        }
    }

    public void OnNextItemClick()
    {
        // if the next button is clicked, there are more tracks to view
        if (selectedItem < itemList.Count - 1)
        {
            OnItemClick(selectedItem + 1, false);
        }
    }

    public void OnPrevItemClick()
    {
        // if the prev button is clicked, there are more tracks behind
        if (selectedItem > 0)
        {
            OnItemClick(selectedItem - 1, false);
        }
    }

    // called when the track buttons are clicked.  flip to the respective track
    public void OnItemClick(int clickIdx, bool directClick)
    {
        // When scrolling is disabled, the view and highlight stay put, but the parent menu is
        // still told about the click.
        if (scrollView.enabled)
        {
            ScrollToItem(clickIdx);
            OnUpdateSelection(clickIdx);
        }

        // directClick is true for a tap on the item itself and false for next/prev.
        parentMenu.ScrollerItemSelected(itemList[clickIdx].srcPartIdx, directClick);
    }
}
