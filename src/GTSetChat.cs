/*
 * Carries one chat message and an optional tap callback to OverlayController.SetChat; departure
 * and tutorial tasks pass GTStartBattle.Send as the callback, so tapping the message starts the
 * battle.
 */
using UnityEngine;

[System.Serializable]
public class GTSetChat : AbstractGameTask
{
	public UIChatData ChatData;
	public OverlayController.UIEvent OnTapChat;
	public GTSetChat(UIChatData chatdata, OverlayController.UIEvent ontap = null){
		ChatData = chatdata;
		OnTapChat = ontap;
	}
	public static void Send(UIChatData chatdata , OverlayController.UIEvent ontap = null){
		GameManager.OnRequestTask(new GTSetChat(chatdata , ontap));
	}
	public override void Execute(GameManager gm)
	{
		gm.OLC.SetChat(ChatData,OnTapChat);
	}
}
