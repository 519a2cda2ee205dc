using UnityEngine;

[System.Serializable]
public class GTTutorialNext : AbstractGameTask
{
	public GTTutorialNext(){
		
	}
	public static void Send(){
		GameManager.OnRequestTask(new GTTutorialNext());
	}
	public override void Execute(GameManager gm)
	{
		int phaseid = 0;
        // Phases before FighterUnLock advance by one; from FighterUnLock on, the text row uses
        // phase plus one and the state is set to End.
        if (gm.State.TutorialPhase < GameState.TutorialPhases.FighterUnLock)
        {
            gm.State.TutorialPhase = gm.State.TutorialPhase + 1;
            phaseid = (int)gm.State.TutorialPhase;
        }
        else
        {
            phaseid = (int)gm.State.TutorialPhase + 1;
            gm.State.TutorialPhase = GameState.TutorialPhases.End;
        }
        CSVManager csvm = CSVManager.Instance();
        // Each phase uses row phase times two in column 2, so phase 3 reads row 6.
        string data = csvm.ChatKingTutorialData.data[phaseid*2][2];
        // A full auto chat interval follows the tutorial message.
        gm.ChatM.AutoChatRemaining = ChatManager.AutoChatInterval;
        UIChatData uid = new UIChatData();
        uid.graphicId = 0;
        uid.isNextIcon = false;
        uid.mapId = 0;
        uid.text = data.Replace("@", "\n");

		uid.seid = -1;
        // Tapping the tutorial chat queues the start of battle.
        GameManager.OnRequestTask(new GTSetChat(uid, GTStartBattle.Send));
    }
}
