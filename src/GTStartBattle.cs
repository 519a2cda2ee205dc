/*
 * Starts the battle: army, boss and enemy field are set up, auto chat restarts, and the phase
 * switches to War before the home castle is refreshed and the game saved.
 */
using UnityEngine;

[System.Serializable]
public class GTStartBattle : AbstractGameTask
{
	public GTStartBattle(){
		
	}
	public static void Send(int id = 0){
		GameManager.OnRequestTask(new GTStartBattle());
	}
	public override void Execute(GameManager gm)
	{
		// While already in War the task does nothing, so a repeat request does not set the battle
		// up again.
		if(gm.State.Phase != GameState.GamePhases.War){
			gm.ArmyM.InitBattle();
			gm.FIM.setBossState(gm.EnemyM.Enemy);
			gm.EnemyM.InitField();
			gm.ChatM.IsAuto =true;
			gm.ChatM.AutoChatRemaining = 0;
			// At the first tutorial phase an empty chat with graphic 0 is queued.
			if(gm.State.TutorialPhase == GameState.TutorialPhases.Init){
				UIChatData uicd = new UIChatData();
				uicd.graphicId = 0;
				uicd.text = string.Empty;
				GTSetChat.Send(uicd);
			}
			gm.OPM.IsOpening = false;
			gm.State.SetGamePhases(GameState.GamePhases.War);
			gm.OLC.SetButtonActive(true);
			GTSetHomeCastle.Send();
			gm.SaveM.Save();
		}
	}
}
