/*
 * Grants a short money power-up: 180 seconds are added to any time already left, doubled income is
 * switched on, and the game is saved, with no shop line.
 */
using UnityEngine;

[System.Serializable]
public class GTItemUseMoneyUp : AbstractGameTask
{
	public GTItemUseMoneyUp(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTItemUseMoneyUp());
	}
	public override void Execute(GameManager gm)
	{
		gm.MoneyM.Money.PowerUpRemaining += 180;
		gm.MoneyM.Money.IsPowerUp = true;
		gm.SaveM.Save();
	}
}
