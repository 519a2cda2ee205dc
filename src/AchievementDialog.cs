/*
 * Fills a scrolling list with one node per achievement entry. It first clears the old nodes and
 * resets the scroll position. Each node's background shows the open or closed sprite, and its text
 * shows the title and open time on two lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementDialog : DialogBase
{
    public Sprite openSprite;
    public Sprite closeSprite;

    public void Init(UIAchievementData[] uiData)
    {
        // Unity delays Destroy until the end of the frame, so the old children still exist while
        // the new nodes are added.
        foreach (Transform child in transform.FindChild("Dialog/Scroll View/Viewport/Content").transform)
        {
            Destroy(child.gameObject);
        }
        transform.FindChild("Dialog/Scroll View/Viewport/Content").GetComponent<RectTransform>().anchoredPosition = new Vector3(0,0,0);

        for (int i = 0; i < uiData.Length; i++)
        {
            GameObject node = Instantiate(Resources.Load("Prefabs/DialogAchievementNode")) as GameObject;

            node.GetComponent<Image>().sprite = uiData[i].isOpen ? openSprite : closeSprite;

            // 子要素新規生成
            node.transform.parent = transform.FindChild("Dialog/Scroll View/Viewport/Content");
            // Assigning transform.parent keeps the world transform, so the scale is reset to keep
            // the node at its prefab size.
            node.transform.localScale = new Vector3(1, 1, 1);
            node.transform.FindChild("Text").GetComponent<Text>().text = uiData[i].title + "\n" + uiData[i].openTime;
        }
    }
}
