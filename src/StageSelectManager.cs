/*
 * Sends the given chats one after another every five seconds, wrapping from the last back to the
 * first, while IsStageSelect stays true; Init stops any earlier cycle and restarts from the first
 * chat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//島選択中の王様のチャットを順番に出す
public class StageSelectManager : MonoBehaviour
{
    public const float ChatInterval = 5.0f;

    public bool IsStageSelect;
    List<UIChatData> chats;

    public void Init(List<UIChatData> chats)
    {
        this.chats = chats;
        IsStageSelect = true;
        StopAllCoroutines();
        StartCoroutine(IEChat());
    }

    IEnumerator IEChat()
    {
        int index = 0;
        while (IsStageSelect)
        {
            GTSetChat.Send(chats[index]);
            index = (index + 1) % chats.Count;
            yield return new WaitForSeconds(ChatInterval);
        }
    }
}
