/*
 * Fills the princess gallery with 48 entries, one per PrincessData row by index, showing full
 * details for rescued princesses and only a location hint for the rest.
 */
using UnityEngine;

[System.Serializable]
public class GTSetPrincess : AbstractGameTask
{
    public GTSetPrincess()
    {

    }
    public static void Send()
    {
        GameManager.OnRequestTask(new GTSetPrincess());
    }
    public override void Execute(GameManager gm)
    {
        SE.Play(SE.IDs.SE_01);

        UIPrincessData[] prs = new UIPrincessData[48];
        CSVManager csvm = CSVManager.Instance();
        for (int i = 0; i < prs.Length; i++)
        {
            bool isClear = gm.State.IsClear(i);
            System.Collections.Generic.List<string> data = csvm.PrincessData.data[i];
            if (isClear)
            {
                prs[i] = new UIPrincessData();
                // Rescued entries use graphic 1001 plus the index, so entry 0 gets 1001; column 5
                // holds the detail text with @ as line break and column 2 the name.
                prs[i].graphicId = 1001 + i;
                prs[i].detailText = data[5].Replace("@", "\n");
                prs[i].helpDay = string.Empty;
                prs[i].helpTime = "救出日時 " + gm.State.ClearTime(i);
                prs[i].name = data[2];
            }
            else
            {
                // Column 3 is a 1-based stage number turned into a StageData row index clamped at
                // 0, so 3 reads row 2 and 0 reads row 0.
                int area = int.Parse(data[3]) - 1;
                if (area < 0) area = 0;
                string name = csvm.StageData.data[area][1];
                // A locked stage's name stays hidden, so the hint does not name an island that is
                // still locked.
                if (gm.State.Stages[area].Islock)
                {
                    name = "？？？？";
                }
                prs[i] = new UIPrincessData();
                prs[i].graphicId = 2001;
                prs[i].detailText = string.Empty;
                prs[i].helpDay = string.Empty;
                prs[i].helpTime = "「" + name + "」で救出可能";
                prs[i].name = "？？？？姫";
            }
        }
        gm.OLC.ShowHimeDialog(prs);
    }
}
