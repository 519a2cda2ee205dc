/*
 * Holds the serializable money state of a save: the current amount and cap, income per step, a
 * power-up timer, and the costs of two level-ups with flags saying whether each is allowed. Init
 * applies fixed starting values. UpdateCanLevelUp recomputes both flags and then clears them
 * during chosen tutorial phases. UpdatePowerUpText formats the remaining power-up seconds as
 * minutes and seconds.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class MoneyState
{
    public long Val = 0;

    public int Level = 0; //ご褒美レベル
    public long ValMax;
    public long MoneyRecord;

    //マネーアップ
    public long IncreasesValueOrg;
    public long IncreasesValue = 0;
    public bool IsPowerUp = false;
    public float PowerUpRemaining = 0; //秒
    public string PowerUpRemainingText;
    public long LevelUpMaxCost;
    public bool IsCanLevelUpMax;
    public long LevelUpIncreasesCost;
    public bool IsCanLevelUpIncreases;


    public MoneyState()
    {
    }


    public void Init()
    {
        TestInit();
    }


    public void UpdateCanLevelUp()
    {
        // Affordability is set first; the switches below can only turn a flag off, never on.
        IsCanLevelUpMax = (Val >= LevelUpMaxCost);
        IsCanLevelUpIncreases = (Val >= LevelUpIncreasesCost);

        var gm = GameManager.Instance();

        switch (gm.State.TutorialPhase)
        {
            case GameState.TutorialPhases.Init:
            case GameState.TutorialPhases.MaxUp1:
            case GameState.TutorialPhases.MaxUp2:
            case GameState.TutorialPhases.MaxUp3:
            case GameState.TutorialPhases.YusyaLevelUp:
            case GameState.TutorialPhases.FighterUnLock:
            case GameState.TutorialPhases.MaxUp4:
                // Init, YusyaLevelUp and FighterUnLock appear in both switches, so in those phases
                // both flags end up false.
                IsCanLevelUpIncreases = false;
                break;
        }

        switch (gm.State.TutorialPhase)
        {
            case GameState.TutorialPhases.Init:
            case GameState.TutorialPhases.IncreasesUp1:
            case GameState.TutorialPhases.YusyaLevelUp:
            case GameState.TutorialPhases.IncreasesUp2:
            case GameState.TutorialPhases.FighterUnLock:
                IsCanLevelUpMax = false;
                break;
        }
    }


    public void UpdatePowerUpText()
    {
        var p = (int)PowerUpRemaining;
        // The cap keeps both fields at two digits: 6000 s becomes 5940 s, shown as 99:00, while
        // 125.7 s truncates to 125 and shows as 02:05.
        if (p > 99 * 60) p = 99 * 60;
        int min = p / 60;
        int sec = p % 60;
        PowerUpRemainingText = string.Format("{0:00}", min) + ":" + string.Format("{0:00}", sec);
    }


    public void TestInit()
    {
        Level = 1;
        Val = 0;
        ValMax = 1000;
        IncreasesValueOrg = 100;
        IncreasesValue = IncreasesValueOrg;
        LevelUpMaxCost = 1000;
        LevelUpIncreasesCost = 1000;
    }
}
