/*
 * The fifth army unit, which after maxing its first form turns into a sage. LvelUp climbs levels
 * up to 9, then sets IsSage, resets to level 1 and changes name and graphic; the sage form then
 * climbs to 10. SetStatus reads unit table 4 or table 5 depending on the form.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class RaverUnitState : UnitState
{
    public bool IsSage;

    /// <summary>
    /// Graphic ID assigned when the unit becomes a sage.
    /// </summary>
    public const int WiseID = 9;

    /// <summary>
    /// Overrides the base LvelUp, so UnitState.LevelUp lands here; unlike the base version it sends
    /// no tutorial tasks.
    /// </summary>
    public override bool LvelUp()
    {
        // Example: the first form at level 9 does not go to 10; the next call makes it a sage at
        // level 1.
        if (IsSage == false)
        {
            //完全体まで
            if (Level < 9)
            {
                Level += 1;
                NextLevel = GetNextLevel();
                SetStatus();
                return true;
            }
            else
            {
                IsSage = true;
                Level = 1;
                UnitName = "賢者";
                SetGraphicID(WiseID);
                NextLevel = GetNextLevel();
                SetStatus();
                return true;
            }
        }
        else
        {
            //賢者最大まで
            if (Level < 10)
            {
                Level += 1;
                NextLevel = GetNextLevel();
                SetStatus();
                return true;
            }
            else
            {
                // A sage at level 10 cannot go further, so the call reports failure.
                return false;
            }

        }
    }

    //ステータスを設定する
    public override void SetStatus()
    {
        CSVManager csvM = CSVManager.Instance();

        //最大レベル
        int max = csvM.UnitDatas[IsSage ? 5 : 4].data.Count - 1;

        List<string> csvData;

        //遊び人の場合
        if (IsSage == false)
        {
            //Lvが最大値の場合
            if (Level >= max)
            {
                csvData = csvM.UnitDatas[4].data[max];
            }
            else
            {
                csvData = csvM.UnitDatas[4].data[Level];
            }
        }
        else
        {
            //Lvが最大値の場合
            if (Level >= max)
            {
                csvData = csvM.UnitDatas[5].data[max];
            }
            else
            {
                csvData = csvM.UnitDatas[5].data[Level];
            }
        }

        //csvのデータに置き換え
        AttackPower         = int.Parse(csvData[1]);
        MagicPower          = int.Parse(csvData[2]);
        AttackWaitMax       = int.Parse(csvData[3]);
        AttackWaitRemaining = AttackWaitMax;
        Critical            = int.Parse(csvData[4]);
        CreateCost          = int.Parse(csvData[5]);
        LevelUpCost         = int.Parse(csvData[6]);

        //10で割る
        AutoCreateWaitMax       = int.Parse(csvData[7]) / 10;
        AutoCreateWaitRemaining = AutoCreateWaitMax;

        // Level 0 means the unit is not unlocked yet, so creation stays blocked.
        if (Level > 0)
        {
            IsCanCreate = true;
        }
        else
        {
            IsCanCreate = false;
        }
    }
}
