/*
 * Sets the sale message, inserting the value in yellow rich text before a full-width G.
 */
using UnityEngine;
using UnityEngine.UI;

public class SellDialog : DialogBase
{
    public void Init(int value)
    {
        transform.FindChild("Dialog/Panel (1)/Text").GetComponent<Text>().text = "妖術師が\n棺桶を引き取っていった。\n<color=yellow>" + value.ToString() + "Ｇ</color>手に入れた";
    }
}
