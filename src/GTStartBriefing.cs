/*
 * Returns to the castle briefing: music starts, the target icon is reset with zeros, the phase
 * becomes Briefing, army and opening are reinitialised and castle view 0 is shown.
 */
using UnityEngine;

[System.Serializable]
public class GTStartBriefing : AbstractGameTask
{
	public GTStartBriefing(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTStartBriefing());
	}
	public override void Execute(GameManager gm)
	{
        BGM.Play(BGM.IDs.BGM_04);
        GTSetTargetIcon.Send(0 , 0 , 0);
		gm.State.SetGamePhases(GameState.GamePhases.Briefing);
		gm.ArmyM.InitBattle();
		gm.OPM.Init();
        gm.FIM.TransitionCastle(0);
    }
}
