/*
 * Marks the achievement cleared once the opened-treasure count reaches or exceeds Val.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ARecord_TreasureOpen : AbstractAchievementRecord
{
    public override void UpdateAchievement(GameManager gm)
    {
        if (Val <= gm.State.OpenTreasureCount)
            Clear();
    }
}
