/*
 * Adds 1800 to the army's remaining power-up time, sets its power-up flag and saves after the shop
 * thank-you line; repeated uses add up.
 */
using UnityEngine;

[System.Serializable]
public class GTItemUsePowerSUp : AbstractGameTask
{
	public GTItemUsePowerSUp(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTItemUsePowerSUp());
	}
	public override void Execute(GameManager gm)
	{
		gm.OLC.SetShopChat("王様、お買い上げ\nありがとうございました！");
		gm.ArmyM.Army.PowerUpRemaining += 1800;
		gm.ArmyM.Army.IsPowerUp = true;
		gm.SaveM.Save();
	}
}
