/*
 * Marks the achievement cleared once the level of the army unit at index UnitID reaches Val.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ARecord_UnitLevel : AbstractAchievementRecord
{
    public int UnitID;

    public ARecord_UnitLevel(int id)
    {
        UnitID = id;
    }

    public override void UpdateAchievement(GameManager gm)
    {
        if (Val <= gm.ArmyM.Army.UnitStates[UnitID].Level)
            Clear();
    }
}
