/*
 * Tries to buy a money capacity upgrade through MoneyManager.MaxUp; effect 0 shows only on
 * success, and GTSetHomeCastle is requested either way.
 */
using UnityEngine;
[System.Serializable]
public class GTItemUseMoneyMaxUp : AbstractGameTask
{
	public GTItemUseMoneyMaxUp(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTItemUseMoneyMaxUp());
	}
	public override void Execute(GameManager gm)
	{
		if(gm.MoneyM.MaxUp()){
			gm.OLC.MoneyLevelUpEffect(0);
		}
		GTSetHomeCastle.Send();
	}
}
