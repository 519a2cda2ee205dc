/*
 * Marks the achievement cleared once the game state's clear count reaches Val.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ARecord_ClearCount : AbstractAchievementRecord
{
    public override void UpdateAchievement(GameManager gm)
    {
        if (Val <= gm.State.ClearCount)
            Clear();
    }
}
