/*
 * Base for dialogs that shows and hides dialogObject and wires an optional close button. A static
 * list tracks the dialogs opened by Show, and Show closes all of them first, so only one listed
 * dialog is open at a time. The close button runs an optional callback, hides the dialog, plays a
 * sound and, when IsShowAdd is set, requests an interstitial from the ad manager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public abstract class DialogBase : MonoBehaviour
{
    public delegate void ButtonEvent();
    private ButtonEvent buttonEvent;

    public static List<DialogBase> DialogList;
    public GameObject dialogObject;
    public bool IsShowAdd = false;

    Button button;

    void Start()
    {
        // Dialogs without a Dialog/Button child get null here, and SetButtonEvent then ignores
        // them.
        button = transform.FindChild("Dialog/Button") != null ? transform.FindChild("Dialog/Button").GetComponent<Button>() : null;
    }

    /// <summary>
    /// Must be called after Start has found the button, or the callback is dropped. Listeners are
    /// replaced, so repeated calls do not stack.
    /// </summary>
    public void SetButtonEvent(ButtonEvent buttonEvent)
    {
        if(button != null)
        {
            this.buttonEvent = buttonEvent;
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => OnTouchBack());
        }
    }

    public void OnTouchBack()
    {
        if (buttonEvent != null)
            buttonEvent();

        // Only hides the object; the dialog stays in DialogList until the next CloseDialogList.
        dialogObject.SetActive(false);

        SE.Play(SE.IDs.SE_01);

        if(IsShowAdd)
            GameManager.Instance().ADM.Interstitial();
    }

    public void Show()
    {
        CloseDialogList();
        dialogObject.SetActive(true);
        AddDialogList(this);
    }

    public virtual void Close()
    {
        dialogObject.SetActive(false);
    }

    public static void AddDialogList(DialogBase dialog)
    {
        if (DialogList == null)
        {
            DialogList = new List<DialogBase>();
        }
        DialogList.Add(dialog);
    }

    public static void CloseDialogList()
    {
        if (DialogList == null)
        {
            DialogList = new List<DialogBase>();
        }

        // Close is virtual, so subclasses can add their own closing steps; the list is cleared
        // afterward, so each dialog is closed once per call.
        for(int i = 0; i < DialogList.Count; i++)
        {
            DialogList[i].Close();
        }

        DialogList.Clear();
    }
}
