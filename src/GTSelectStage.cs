/*
 * Builds the island selection screen: it refreshes each stage's lock from the stage before it,
 * fills eight UI entries with names, start costs and locks, and prepares the chat lines, which go
 * to the stage select manager before the island dialog opens.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GTSelectStage : AbstractGameTask
{

    public GTSelectStage()
    {

    }
    public static void Send()
    {
        GameManager.OnRequestTask(new GTSelectStage());
    }
    public override void Execute(GameManager gm)
    {
        gm.State.SetGamePhases(GameState.GamePhases.SelectStage);
        UIChatData chat = new UIChatData();
        chat.graphicId = 0;
        chat.isNextIcon = false;
        chat.mapId = 0;
        chat.text = "勇者よ！\n助けに行く島を選ぶのじゃ！";
		chat.seid = 2;
        StageState[] ss = gm.State.Stages;
        UIIslandData[] uiis = new UIIslandData[8];
        // Index of the highest unlocked entry; it picks which stage the hint lines talk about.
        int lastOpenIndex = 0;
        for (int j = 0; j < uiis.Length; j++)
        {
            uiis[j] = new UIIslandData();
        }
        for (int i = 0; i < ss.Length; i++)
        {
            uiis[i].name = ss[i].Name;
            uiis[i].value = ss[i].StartCost;
            // Stage i decides whether stage i+1 is locked, and the result is written back into the
            // game state, not only into the UI. Because this runs one step ahead, the lock test
            // for entry i+1 on the next pass sees the fresh value.
            if (i < ss.Length - 1)
            {
                bool oldNextIsLock = ss[i + 1].Islock;
                ss[i + 1].Islock = ss[i].IsNextLock();
                uiis[i + 1].isLock = ss[i + 1].Islock;
                // A lock that flips during this pass replaces the greeting with an announcement
                // naming that stage; if several flip, the last one wins.
                if (oldNextIsLock != ss[i + 1].Islock)
                {
                    chat.text = "勇者よ！\n" + ss[i + 1].Name + "に\n行けるようになったぞ！";
                }
            }
            if (!uiis[i].isLock && i >= lastOpenIndex)
            {
                lastOpenIndex = i;
            }
        }
        // Entry 0 has no stage before it to set its lock, so it is forced open after the loop.
        uiis[0].isLock = false;
        List<UIChatData> chats = new List<UIChatData>();
        chats.Add(chat);
        // Hints appear only while the last of the eight entries, index 7, is not the highest open
        // one.
        if (lastOpenIndex < 7)
        {
            UIChatData hint = new UIChatData();
            hint.graphicId = 0;
            hint.isNextIcon = false;
            hint.mapId = 0;
            hint.seid = 2;
            CSVManager csvm = CSVManager.Instance();
            // The hint names the highest open stage from column 1 of its StageData row, and the
            // next line reads the hero count from column 8 of the following row; with stages 0 to
            // 2 open, rows 2 and 3 are used.
            string stageName = csvm.StageData.data[lastOpenIndex][1];
            hint.text = stageName + "で\n4人の姫を助けると\n次の島に行けるようになるぞ";
            chats.Add(hint);
            UIChatData nextInfo = new UIChatData();
            nextInfo.graphicId = 0;
            nextInfo.isNextIcon = false;
            nextInfo.mapId = 0;
            nextInfo.seid = 2;
            int unitNum = int.Parse(csvm.StageData.data[lastOpenIndex + 1][8]);
            nextInfo.text = "次の島に行くと\n" + unitNum.ToString() + "人の勇者が\n出撃できるようになるぞ";
            chats.Add(nextInfo);
        }
        gm.SSM.Init(chats);
        gm.OLC.ShowIslandDialog(uiis);
    }
}
