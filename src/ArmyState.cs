/*
 * Holds the army's five units with the death count and power-up timer. Init builds the units, the
 * fifth one as a RaverUnitState, and UpdatePowerUpText turns the remaining power-up seconds into
 * mm:ss text.
 */
using UnityEngine;
using System;

//戦力のステート
[Serializable]
public class ArmyState {
    //キャラステータス
    public UnitState[] UnitStates;

    public int DeadNum;

    public int CreateNum;
    public bool IsPowerUp;
    public float PowerUpRemaining;

    public string PowerUpRemainingText;

    public void Init()
    {
        const int max = 5;
        string[] names = {"勇者", "戦士", "魔法使い", "武闘家", "遊び人"};

        UnitStates = new UnitState[max];

        for (int i = 0; i < UnitStates.Length; i++)
        {
            if (i == 4)
            {
                UnitStates[i] = new RaverUnitState();
            }
            else
            {
                UnitStates[i] = new UnitState();
            }


            // Init zeroes costs and counts, then Level and NumMax are set before SetStatus reloads
            // stats from CSV, so this order matters.
            UnitStates[i].Init(i, i+1, names[i], 0, 0, 0, 0, 0);

            if (i == 0)
            {
                // Only unit 0 starts at level 1 and is left out of auto-creation; its NumMax comes
                // from stage data inside SetStatus, while the others get 99.
                UnitStates[i].IsAutoUnit = false;
                UnitStates[i].Level = 1;
            }
            else
            {
                UnitStates[i].IsAutoUnit = true;
                UnitStates[i].Level = 0;
                UnitStates[i].NumMax = 99;
            }
            UnitStates[i].SetStatus();
        }
    }

    //時間表示を作成する
    public void UpdatePowerUpText()
    {
        //秒を整数にする
        int time = (int)PowerUpRemaining;

        //99分より上だったら
        if(time > (99*60))
        {
            // Capped at 99 minutes so the minutes stay two digits; for example 125.7 seconds
            // truncates to 125 and shows as 02:05.
            time = (99*60);
        }

        //分と秒計算
        int min = time / 60;
        int sec = time % 60;

        PowerUpRemainingText = string.Format("{0:00}", min) + ":" + string.Format("{0:00}", sec);
    }
}
