/*
 * Handles taps on the chat box. While the current chat allows advancing, a tap during the text
 * animation skips it. Otherwise the tap plays a sound and asks the overlay to advance, but only if
 * SetButton enabled button events.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatButton : MonoBehaviour
{
    UIChatData chatData;

    public ChatWindow chatWindow;
    public Image BtnImage;
    public OverlayController ovct;
    bool buttonEvent;

    void Start()
    {
    }

    void Update()
    {
        if (chatData != null)
        {
            // The image takes taps only on frames where isNextIcon is true.
            BtnImage.raycastTarget = chatData.isNextIcon;
        }
    }

    public void SetButton(UIChatData cd, bool uie)
    {
        chatData = cd;
        buttonEvent = uie;
    }

    /// <summary>
    /// SetButton must have set chatData before a tap arrives.
    /// </summary>
    public void OnTapButton()
    {
        if (chatData.isNextIcon)
        {
            if (!chatWindow.playAnimation)
            {
                if (buttonEvent)
                {
                    SE.Play(SE.IDs.SE_01);
                    ovct.PlayChatDel();
                }
            }else
            {
                chatWindow.SkipAnimation();
            }
        }
    }
}
