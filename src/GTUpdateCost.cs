/*
 * Refreshes upgrade affordability: the army compares its costs with current money, then the money
 * state recalculates its level-up flags. Income and Spending send it after every change.
 */
using UnityEngine;

[System.Serializable]
public class GTUpdateCost : AbstractGameTask
{
	public GTUpdateCost(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTUpdateCost());
	}
	public override void Execute(GameManager gm)
	{
		gm.ArmyM.UpdateCost(gm.MoneyM.Money.Val);
		gm.MoneyM.UpdateCost();
	}
}
