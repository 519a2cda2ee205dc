/*
 * Fills the completion dialog from one data object: the princess portrait by its id, plus the
 * main, princess, coffin and boss texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompleteDialog : DialogBase
{
    public void Init(UICompleteData uiData)
    {
        transform.FindChild("Dialog/Princess").GetComponent<UICharacter>().SetCharacter(uiData.id);

        transform.FindChild("Dialog/Text").GetComponent<Text>().text = uiData.mainText;
        transform.FindChild("Dialog/PrincessText").GetComponent<Text>().text = uiData.princessText;
        transform.FindChild("Dialog/CoffinLine/CoffinText").GetComponent<Text>().text = uiData.coffinText;
        transform.FindChild("Dialog/BossText").GetComponent<Text>().text = uiData.bossText;
    }
}
