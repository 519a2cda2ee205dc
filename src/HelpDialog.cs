/*
 * A paged help dialog in which a strip of pages slides sideways, 936 units per page, with five
 * page-indicator icons. NextPage and PrevPage, also reached by swipes, keep currentPage between 0
 * and maxPage-1, refresh the icons and start a slide coroutine. While a slide runs,
 * playingAnimation blocks further page changes. Init jumps back to the first page without
 * animating.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HelpDialog : DialogBase
{
    int currentPage;
    /// <summary>
    /// At the default of 0, NextPage never moves.
    /// </summary>
    public int maxPage = 0;
    bool playingAnimation = false;
    /// <summary>
    /// SetIcons reads exactly five entries, so this array needs at least five.
    /// </summary>
    public GameObject[] pageIcons = new GameObject[5];
    public Sprite currentPageSprite;
    public Sprite otherPageSprite;

    RectTransform pageRectTransform;

    void Awake()
    {
        pageRectTransform = transform.FindChild("Dialog/page/page").GetComponent<RectTransform>();
    }

    public void Init()
    {
        pageRectTransform.anchoredPosition = new Vector3(0,0,0);
        currentPage = 0;
        SetIcons();
    }

    public void Update()
    {
    }

    public void NextPage()
    {
        if (currentPage < maxPage - 1 && !playingAnimation)
        {
            currentPage++;
            StartCoroutine(SetPageAnimation(currentPage));
        }
    }

    public void PrevPage()
    {
        if (currentPage > 0 && !playingAnimation)
        {
            currentPage--;
            StartCoroutine(SetPageAnimation(currentPage));
        }
    }

    private IEnumerator SetPageAnimation(int page)
    {
        playingAnimation = true;
        var currentTime = 0.0f;
        var maxTime = 1.0f;
        SetIcons();

        while (currentTime <= maxTime)
        {
            currentTime += Time.deltaTime;

            // Each frame eases from the current x toward the target, with t as elapsed seconds;
            // SmoothStep clamps t at 1, which lands exactly on the target. For example, page 2
            // ends at x = -1872.
            pageRectTransform.anchoredPosition = new Vector3(Mathf.SmoothStep(pageRectTransform.anchoredPosition.x, currentPage * -936, currentTime), 0, 0);

            yield return new WaitForEndOfFrame();
        }

        playingAnimation = false;
    }

    public void SetIcons()
    {
        // The icon at currentPage gets the highlight sprite, and all others get the plain one.
        for (int i = 0; i < 5; i++)
        {
            pageIcons[i].GetComponent<Image>().sprite = i == currentPage ? currentPageSprite : otherPageSprite;
        }
    }

    public void OnSwipeLeft()
    {
        NextPage();
    }

    public void OnSwipeRight()
    {
        PrevPage();
    }
}
