/*
 * Marks the achievement cleared once the money record reaches or exceeds the target Val.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ARecord_Money : AbstractAchievementRecord
{
    public override void UpdateAchievement(GameManager gm)
    {
        if (Val <= gm.MoneyM.Money.MoneyRecord)
            Clear();
    }
}
