/*
 * Tries to buy an income upgrade through MoneyManager.IncreasesUp, shows effect 1 only when that
 * call reports success, and requests GTSetHomeCastle either way.
 */
using UnityEngine;

[System.Serializable]
public class GTItemUseMoneyLevelUp : AbstractGameTask
{
	public GTItemUseMoneyLevelUp(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTItemUseMoneyLevelUp());
	}
	public override void Execute(GameManager gm)
	{
		if(gm.MoneyM.IncreasesUp()){
			gm.OLC.MoneyLevelUpEffect(1);
		}
		GTSetHomeCastle.Send();
	}
}
