/*
 * Marks the achievement cleared once the total created count of the army unit at index UnitID
 * reaches Val.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ARecord_UnitCreate : AbstractAchievementRecord
{
    public int UnitID;

    public ARecord_UnitCreate(int id)
    {
        UnitID = id;
    }

    public override void UpdateAchievement(GameManager gm)
    {
        if (Val <= gm.ArmyM.Army.UnitStates[UnitID].TotalNum)
            Clear();
    }
}
