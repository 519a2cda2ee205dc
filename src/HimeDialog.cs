/*
 * Lists princesses in a scroll view and shows details for the one tapped. Init clears the old
 * nodes, resets the scroll, and sets a default message with character 0 in the header portrait. It
 * then adds one node per entry showing a numbered name and the help time. Tapping a node plays a
 * sound and, unless its graphicId is 2001, shows that entry's detail text and portrait in the
 * header.
 */
using UnityEngine;
using UnityEngine.UI;

public class HimeDialog : DialogBase
{
    public void Init(UIPrincessData[] uiData)
    {
        foreach (Transform child in transform.FindChild("Dialog/Scroll View/Viewport/Content").transform)
        {
            Destroy(child.gameObject);
        }
        transform.FindChild("Dialog/Scroll View/Viewport/Content").GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);

        transform.FindChild("Dialog/Message").GetComponent<Text>().text = "気になる姫を\nタップするのじゃ";
        transform.FindChild("Dialog/Character").GetComponent<Image>().color = new Color(1,1,1,1);
        transform.FindChild("Dialog/Character").GetComponent<UICharacter>().SetCharacter(0);

        for (int i = 0; i < uiData.Length; i++)
        {
            GameObject node = Instantiate(Resources.Load("Prefabs/DialogPrincessNode")) as GameObject;
            // 子要素新規生成
            node.transform.parent = transform.FindChild("Dialog/Scroll View/Viewport/Content");
            node.transform.localScale = new Vector3(1, 1, 1);
            node.transform.FindChild("Image").GetComponent<UICharacter>().SetCharacter(uiData[i].graphicId);
            // Numbering starts at one, so the first entry reads "No.1".
            node.transform.FindChild("Text").GetComponent<Text>().text = "No."+ (i+1) +" "+ uiData[i].name + "\n" + uiData[i].helpTime;

            node.transform.GetComponent<Button>().onClick.RemoveAllListeners();
            // A C# for-loop shares one variable across iterations, so each listener needs this
            // copy to keep its own index instead of the final value.
            int j = i;
            node.transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                SE.Play(SE.IDs.SE_01);
                // An entry with graphicId 2001 plays the sound but leaves the header unchanged.
                if (uiData[j].graphicId != 2001)
                {
                    transform.FindChild("Dialog/Character").GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    transform.FindChild("Dialog/Message").GetComponent<Text>().text = uiData[j].detailText;
                    transform.FindChild("Dialog/Character").GetComponent<UICharacter>().SetCharacter(uiData[j].graphicId);
                }
            });
        }
    }
}
