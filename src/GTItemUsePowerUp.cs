/*
 * Adds 180 to the army's remaining power-up time and sets its flag before saving; GTItemBuy queues
 * it after a paid purchase of item 0.
 */
using UnityEngine;

[System.Serializable]
public class GTItemUsePowerUp : AbstractGameTask
{
	public GTItemUsePowerUp(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTItemUsePowerUp());
	}
	public override void Execute(GameManager gm)
	{
		gm.ArmyM.Army.PowerUpRemaining += 180;
		gm.ArmyM.Army.IsPowerUp = true;
		gm.SaveM.Save();
	}
}
