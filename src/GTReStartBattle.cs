/*
 * Puts a battle back on screen for the current stage: field, boss, enemy UI and army are rebuilt,
 * auto chat restarts with no wait, and the phase becomes War before saving. Unlike GTStartBattle
 * it runs whatever the current phase is.
 */
using UnityEngine;

[System.Serializable]
public class GTReStartBattle : AbstractGameTask
{
	public GTReStartBattle(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTReStartBattle());
	}
	public override void Execute(GameManager gm)
	{
		// The castle level comes from ValMax and is 0 when no stage is current.
		gm.FIM.TransitionBattle(gm.State.CurrentStageID , gm.MoneyM.GetHomeCastleLevel());
        gm.FIM.setBossState(gm.EnemyM.Enemy);
		gm.EnemyM.InitField();
		gm.EnemyM.Enemy.SetUI(gm.EnemyM.Enemy.Phase);
		gm.ArmyM.RestartBattle();
		gm.ChatM.IsAuto = true;
		gm.ChatM.AutoChatRemaining = 0;
		gm.OPM.IsOpening = false;
		gm.State.SetGamePhases(GameState.GamePhases.War);
		gm.OLC.SetButtonActive(true);
		gm.SaveM.Save();
	}
}
