/*
 * Grants a long money power-up with a shop thank-you line: 1800 seconds go onto the timer that
 * MoneyManager.UpdatePowerUp counts down by frame time, then the game is saved.
 */
using UnityEngine;

[System.Serializable]
public class GTItemUseMoneySUp : AbstractGameTask
{
	public GTItemUseMoneySUp(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTItemUseMoneySUp());
	}
	public override void Execute(GameManager gm)
	{
		gm.OLC.SetShopChat("王様、お買い上げ\nありがとうございました！");
		// Adding instead of assigning lets purchases stack, so 100 seconds left becomes 1900.
		gm.MoneyM.Money.PowerUpRemaining += 1800;
		gm.MoneyM.Money.IsPowerUp = true;
		gm.SaveM.Save();
	}
}
