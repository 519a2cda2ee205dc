/*
 * Sends the army to the chosen island: if the stage is open and affordable, it pays the start
 * cost, makes the stage current, prepares treasure, field and enemies, and queues a random enemy
 * line whose tap starts the battle, then closes the island dialog and any open dialogs.
 */
using UnityEngine;

[System.Serializable]
public class GTStartDeparture : AbstractGameTask
{
    public int StageID;
    public GTStartDeparture(int id)
    {
        StageID = id;
    }
    public static void Send(int id)
    {
        GameManager.OnRequestTask(new GTStartDeparture(id));
    }
    public override void Execute(GameManager gm)
    {
        // Ignored while already departing, so a second request pays the cost only once.
        if (gm.State.Phase != GameState.GamePhases.Departure)
        {
            StageState ss = gm.State.Stages[StageID];
            // Locked or unaffordable stages return before any state changes, leaving the island
            // dialog open.
            if (ss.Islock)
            {
                return;
            }
            if (gm.MoneyM.Money.Val < ss.StartCost)
            {
                return;
            }
            gm.SSM.IsStageSelect = false;
            gm.State.SetGamePhases(GameState.GamePhases.Departure);
            gm.ChatM.Init();
            SE.Play(SE.IDs.SE_01);
            BGM.Stop();
            gm.MoneyM.Spending(ss.StartCost);

            // CurrentStageID must be set before TransitionBattle, because GetHomeCastleLevel reads
            // it and returns 0 while it is negative.
            gm.State.CurrentStageID = StageID;

            gm.TreasurC.Init(StageID);

            gm.FIM.TransitionBattle(gm.State.CurrentStageID, gm.MoneyM.GetHomeCastleLevel());
            gm.EnemyM.InitBattle(gm.State.CurrentStageID, gm.State.ClearCount);

            gm.State.SetGamePhases(GameState.GamePhases.Departure);
            CSVManager csvm = CSVManager.Instance();
            int max = csvm.ChatEnemyStartData.data.Count;
            // Picks a random start line from the enemy chat data, with @ turned into line breaks.
            string text = csvm.ChatEnemyStartData.data[Random.Range(0, max)][0].Replace("@", "\n");
            GameManager.OnRequestTask(new GTSetChat(new UIChatData
            {
                graphicId = 6,
                isNextIcon = true,
                mapId = 1,
                text = text,
				seid = 2
            }, GTStartBattle.Send));
            gm.OLC.CloseIslandDialog();
            GTSetHomeCastle.Send();
            DialogBase.CloseDialogList();
        }
    }
}
