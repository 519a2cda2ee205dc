/*
 * During War only, handles a unit's arrival: the first arrival of a battle gets a sound, then the
 * army records the invasion and a field animation is queued.
 */
using UnityEngine;

[System.Serializable]
public class GTUnitArrival : AbstractGameTask
{
	public int UnitID;
	public GTUnitArrival(int unitid){
		UnitID = unitid;
	}
	public override void Execute(GameManager gm)
	{
		if(gm.State.Phase == GameState.GamePhases.War){
			bool isFirst=true;
			ArmyManager am = gm.ArmyM;
			// Checks the first five units; if none has invaded yet, this arrival is the first.
			for(int i=0;i<5;i++){
				if(gm.ArmyM.Army.UnitStates[i].InvasionNum > 0){
					isFirst = false;
					break;
				}
			}
			if(isFirst){
				SE.Play(SE.IDs.SE_07);
			}
			am.Invasion(UnitID);
            GTFieldAnimation.Send(0, 2, -1);
		}
	}
}
