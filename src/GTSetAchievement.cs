/*
 * Opens the achievement dialog after a sound, turning each record into its UI data in list order;
 * an empty record list gives an empty array.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GTSetAchievement : AbstractGameTask
{
    public GTSetAchievement()
    {

    }
    public static void Send()
    {
        GameManager.OnRequestTask(new GTSetAchievement());
    }
    public override void Execute(GameManager gm)
    {
        SE.Play(SE.IDs.SE_01);
        List<AbstractAchievementRecord> list = gm.AchievementM.Achievement.Records;
        UIAchievementData[] data = new UIAchievementData[list.Count];
        for (int i = 0; i < data.Length; i++)
        {
            data[i] = list[i].GetUIData();
        }
        gm.OLC.ShowAchievementDialog(data);
    }
}
