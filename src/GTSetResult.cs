/*
 * Ends a cleared battle: marks the stage cleared, builds the completion dialog with princess text,
 * hero count, timestamp, coffin payout and a random boss line, then clears the current stage,
 * plays the jingle, shows an interstitial and saves. The dialog's button sends GTResultEnd.
 * GTEndingAnm, also here, starts a numbered castle event.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

[System.Serializable]
public class GTSetResult : AbstractGameTask
{

    public GTSetResult()
    {

    }
    public static void Send()
    {
        GameManager.OnRequestTask(new GTSetResult());
    }
    public override void Execute(GameManager gm)
    {
        gm.State.SetGamePhases(GameState.GamePhases.EndOfWar);
        gm.ChatM.IsAuto = false;
        CSVManager csvm = CSVManager.Instance();
        // StageClear returns the index used both for the princess row and for the clear time slot.
        int stageid = gm.State.StageClear();
        List<string> cdata = csvm.ChatEnemyEndData.data[Random.Range(0, csvm.ChatEnemyEndData.data.Count)];
        List<string> data = csvm.PrincessData.data[stageid];
        UICompleteData uicd = new UICompleteData();
        uicd.id = int.Parse(data[1]);
        // Only a first rescue stores the timestamp, so later clears keep the earlier time; the
        // princess line comes from column 6 on a first rescue and column 7 otherwise.
        bool isFirst = gm.State.IsFirst(stageid);
        // Hour and minute are padded to two digits, while year, month and day are not.
        string date = System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/" + System.DateTime.Now.Day + " " + string.Format("{0:00}", System.DateTime.Now.Hour) + ":" + string.Format("{0:00}", System.DateTime.Now.Minute);
        if (isFirst)
        {
            gm.State.Clear.ClearTime[stageid] = date;
        }
        uicd.princessText = isFirst ? data[6].Replace("@", "\n") : data[7].Replace("@", "\n");
        uicd.mainText = "出撃した勇者たちの人数 " + gm.ArmyM.Army.CreateNum + "人\n撃破日時 " + date;
        uicd.onTouchButton = delegate()
        {
            GTResultEnd.Send();
        };
        // The death count is read and zeroed before paying, so a later result does not sell the
        // same coffins again. Each coffin pays 100 and the text shows the full sum even if Income
        // caps the balance: 3 coffins show x3 and 300Ｇ, 0 shows no amount.
        int deadNum = gm.ArmyM.Army.DeadNum;
        gm.ArmyM.Army.DeadNum = 0;
        int money = gm.MoneyM.SellCoffin(deadNum);
        uicd.coffinText = "x" + deadNum + "  " + (money > 0 ? money + "Ｇ手に入れた" : string.Empty);

        uicd.bossText = cdata[0].Replace("@", "\n");
        gm.OLC.ShowCompleteDialog(uicd);
        gm.OLC.SetButtonActive(false);
        // With no current stage, GetHomeCastleLevel returns 0 until a departure sets one.
        gm.State.CurrentStageID = -1;
        BGM.Play(BGM.IDs.JIN_16);

        gm.ADM.Interstitial();

        // Save runs last, so the clear, timestamp, payout and reset stage ID are stored together.
        gm.State.Clear.GetClearNum();
        gm.SaveM.Save();
        
    }
}

/// <summary>
/// Task that forwards its animation ID to FIM.StartCastleEvent.
/// </summary>
[System.Serializable]
public class GTEndingAnm : AbstractGameTask
{
    public int AnmID;
    public GTEndingAnm(int id)
    {
        AnmID = id;
    }
    public static void Send(int id)
    {
        GameManager.OnRequestTask(new GTEndingAnm(id));
    }
    public override void Execute(GameManager gm)
    {
        gm.FIM.StartCastleEvent(AnmID);
    }
}
