/*
 * A two-choice dialog. Init replaces each button's listeners with the given callback followed by
 * Close, and picks each button's sprite by id from the loaded button sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectDialog : DialogBase
{
    public delegate void UIEvent();

    public void Init(UIEvent yesEvent, UIEvent noEvent, int yesButtonId, int noButtonId)
    {
        transform.FindChild("Dialog/Yes").GetComponent<Button>().onClick.RemoveAllListeners();
        // The callback runs before Close, while the dialog is still open.
        transform.FindChild("Dialog/Yes").GetComponent<Button>().onClick.AddListener(() => yesEvent());
        transform.FindChild("Dialog/Yes").GetComponent<Button>().onClick.AddListener(() => Close());

        transform.FindChild("Dialog/No").GetComponent<Button>().onClick.RemoveAllListeners();
        transform.FindChild("Dialog/No").GetComponent<Button>().onClick.AddListener(() => noEvent());
        transform.FindChild("Dialog/No").GetComponent<Button>().onClick.AddListener(() => Close());

        Sprite[] sprites = Resources.LoadAll<Sprite>("Sprite/Button");

        // The sprite is found by the name "btn" plus the id, so id 3 looks for "btn3". If no
        // sprite matches, Array.Find returns null and the image has no sprite.
        transform.FindChild("Dialog/Yes").GetComponent<Image>().sprite = System.Array.Find(sprites, sprite => sprite.name.Equals("btn" + yesButtonId));

        transform.FindChild("Dialog/No").GetComponent<Image>().sprite = System.Array.Find(sprites, sprite => sprite.name.Equals("btn" + noButtonId));
    }
}
