/*
 * Shows a video ad through the ad manager, then unpauses the game and restarts auto chat with no
 * wait.
 */
using UnityEngine;

[System.Serializable]
public class GTStartMovie : AbstractGameTask
{
	public GTStartMovie(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTStartMovie());
	}
	public override void Execute(GameManager gm)
	{
		gm.ADM.UnityAds();
		gm.Pause = false;
		gm.ChatM.IsAuto = true;
		gm.ChatM.AutoChatRemaining = 0;
	}
}
