/*
 * Lays the phone pages side by side as children of this RectTransform and slides between them.
 * Start hands each child its PageItemsObj by index. GoToPage moves the container left by one
 * resolution width per page and makes only the page it arrives at interactable, once the 0.3 s
 * tween ends.
 */
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class PPageManager : MonoBehaviour
{
    public PagesObj PagesObj;
    public int CurrentPage { get; private set; }
    void Start()
    {
        for (int i = 0; i < transform.childCount && i < PagesObj.PagesItems.Count; i++)
        {
            transform.GetChild(i).GetComponent<PPageItemManager>().PageItems = PagesObj.PagesItems[i];
        }
    }
    public void SetChildInteractable(int index, bool interactable)
    {
        transform.GetChild(index).GetComponent<CanvasGroup>().interactable = interactable;
    }
    public void GoToPage(int pageIndex)
    {
        if (pageIndex < 0 || pageIndex >= transform.childCount)
            throw new System.ArgumentOutOfRangeException(nameof(pageIndex), $"Page index {pageIndex} is out of range. Total pages: {transform.childCount}");
        // The old page stops taking input at once, so no page is interactable during the slide.
        SetChildInteractable(CurrentPage, false);
        CurrentPage = pageIndex;
        // Width of one page
        float moveDistance = RTransform_Global.instance.ResolutionWidth;
        // Animate to final position
        RectTransform container = (RectTransform)transform;
        // With a resolution width of 1080, page 2 ends at x = -2160.
        container.DOAnchorPosX(-pageIndex * moveDistance, 0.3f).OnComplete(() => SetChildInteractable(pageIndex, true));
    }
    public void SwipeLeft()
    {
        if (CurrentPage >= transform.childCount - 1) return;
        // GoToPage disables the page being left and enables the new page when the slide ends.
        GoToPage(CurrentPage + 1);
    }
    public void SwipeRight()
    {
        if (CurrentPage <= 0) return;
        GoToPage(CurrentPage - 1);
    }
    public void ButtonClicked(string text)
    {
        // Only this label triggers anything; any other text is ignored.
        if (text == "Chat / Call")
        {
            DialogueSystem.instance.LoadLines("Phone_Chat_MC");

        }
    }
}
