/*
 * Marks the achievement cleared once the number returned by GetClearNum reaches Val.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ARecord_PrincessRescue : AbstractAchievementRecord
{
    public override void UpdateAchievement(GameManager gm)
    {
        if (Val <= gm.State.Clear.GetClearNum())
            Clear();
    }
}
