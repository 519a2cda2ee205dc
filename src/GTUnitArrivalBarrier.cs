/*
 * During War only, the unit goes to ArmyManager.MiddleDeath and then its state to
 * EnemyManager.SetDamageOneShot, so that state is read after MiddleDeath has run.
 */
using UnityEngine;

[System.Serializable]
public class GTUnitArrivalBarrier : AbstractGameTask
{
	public int UnitID;
	public GTUnitArrivalBarrier(int unitid){
		UnitID = unitid;
	}
	public override void Execute(GameManager gm)
	{
		if(gm.State.Phase == GameState.GamePhases.War){
			ArmyManager am = gm.ArmyM;
			EnemyManager em = gm.EnemyM;
			am.MiddleDeath(UnitID);
			em.SetDamageOneShot(am.UnitStates[UnitID]);
		}
	}
}
