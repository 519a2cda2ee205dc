/*
 * Holds one unit's stats and counters. SetStatus reloads stats from the unit's CSV row for its
 * level, TestCreate counts invaders up to NumMax, SetField counts units on the field, and
 * CastleDeath and Death count them back down. UpdateTurn ticks the attack and auto-create
 * countdowns, UpdateCost sets level-up availability from money and tutorial phase, and LvelUp
 * raises the level up to 10, advancing the tutorial for unit 0 and unit 1 in set phases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//キャラのステート(生成時のコストや攻撃力)
[Serializable]
public class UnitState
{

    //各ゲームステート定数
    public const float CreateInterval = 3;  //生成のインターバル

    //データ
    public int ID;                 //IDを元にCSVから
    public int CharID;             //キャラの見た目に使われるID
    public string UnitName;        //名前UI表示用
    public int Level;              //unitのレベル
    public int NextLevel;          //AS表示用
    public long CreateCost;         //購入時のコスト
    public long LevelUpCost;        //レベルアップ時のコスト
    public int AttackPower;        //攻撃力
    public int MagicPower;        //魔法の攻撃力
    public int Critical;          //クリティカル
    public int AttackWaitMax;      //攻撃してから次回の襲撃までの時間
    public int AttackWaitRemaining;//攻撃までの時間
    public int AutoCreateWaitMax;  //自動生成を始めてから次回の襲撃までの時間
    public int AutoCreateWaitRemaining;//自動生成までの時間

    public int InvasionNum;        //生成数一日記録"侵攻"する回数に使う
    public int CreateNum;          //生成数
    public int NumMax;             //生成可能数
    public long TotalNum;          //総計
    public bool IsAutoUnit;        //AUTOでユニット購入可能か

    UnitParam Param;          //パラメーター
    public float CreateRemainingTime; //フィールド上で生成する時間
    public float CreateRemaining;     //生成できるまでの時間

    public bool IsCanCreate;   //AS表示用
    public bool IsCanLevelUp;   //AS表示用

    //初期化
    public void Init(int id, int charid, string name, int level, long cc, long luc, int at, int num)
    {
        ID = id; //種族ID(Unit"番号"csvに対応)
        CharID = charid;//キャラの見た目に使うID
        UnitName = name; //名前(UnitStatus表示用)
        Level = level;//ステータス用レベル
        // GetNextLevel reads Level, so Level must be assigned before this line.
        NextLevel = GetNextLevel();
        CreateCost = cc; ////生成コスト
        LevelUpCost = luc;//レベルアップコスト
        AttackPower = at;//攻撃力

        InvasionNum = num;//襲撃数(生成数)
        TotalNum = 0;
    }

    //城を襲われる
    public bool CastleDeath()
    {
        // Invaders drop only while positive, but Death still runs, so the result reports only
        // whether a field unit was removed.
        if(InvasionNum > 0)
        {
            InvasionNum--;
        }
        return Death();
    }
    //倒された
    public bool Death()
    {
        //生存数がいたら
        if(CreateNum > 0)
        {
            CreateNum--;
            return true;
        }
        else
        {
            return false;
        }
    }

    //バトル初期化
    public void InitBattle()
    {
        InvasionNum = 0;
        CreateNum = 0;
        CreateRemaining = 1;
        // SetStatus also resets the attack and auto-create countdowns to their maxima.
        SetStatus();
    }

    //ターン経過
    public void UpdateTurn()
    {
        //攻撃までの時間
        AttackWaitRemaining--;

        // The countdown goes below zero before resetting: with max 2 it reads 1, 0, then -1 resets
        // to 2, so each cycle spans max+1 turns and sits at 0 for exactly one turn.
        if (AttackWaitRemaining < 0)
        {
            AttackWaitRemaining = AttackWaitMax;
        }

        //自動購入
        AutoCreateWaitRemaining--;
        // Same cycle as the attack countdown; ArmyManager.AutoCreate fires on the turn this reads
        // 0, and a max of 0 leaves it at 0 after every turn, so auto-create fires each turn.
        if (AutoCreateWaitRemaining < 0)
        {
            AutoCreateWaitRemaining = AutoCreateWaitMax;
        }
    }

    //レベルアップする
    public virtual bool LevelUp()
    {
        // Routes to the virtual LvelUp, which RaverUnitState overrides.
        return LvelUp();
    }

    //成功したらTrue & 数増やす
    public bool SetField()
    {
        // The field timer restarts even when the unit is already full and the call fails.
        CreateRemainingTime = CreateInterval;
        //最大を超えてない、生成できる場合
        if (CreateNum < NumMax)
        {
            CreateNum++;
            //上限まで加算
            if (TotalNum < 9999999999)
            {
                // TotalNum stops growing once it reaches 9999999999.
                TotalNum++;
            }
            return true;
        }

        //空いてなくて失敗したら
        return false;
    }

    //作成する
    public bool Create()
    {
        // Creation counts invaders against NumMax, not units on the field.
        return TestCreate();
    }

    /// <summary>
    /// レベルアップできるか判定
    /// </summary>
    /// <param name="money"></param>
    public void UpdateCost(long money)
    {
        //お金が足りるか
        IsCanLevelUp = (LevelUpCost <= money);
        // The hero's level-up is blocked in the listed tutorial phases, while every other unit is
        // blocked in every phase before FighterUnLock.
        if (ID == 0)
        {
            //lvupチュートリアル中は使わない
            switch (GameManager.Instance().State.TutorialPhase)
            {
                case GameState.TutorialPhases.Init:
                case GameState.TutorialPhases.MaxUp1:
                case GameState.TutorialPhases.IncreasesUp1:
                case GameState.TutorialPhases.MaxUp2:
                case GameState.TutorialPhases.MaxUp3:
                case GameState.TutorialPhases.IncreasesUp2:
                case GameState.TutorialPhases.MaxUp4:
                case GameState.TutorialPhases.FighterUnLock:
                    IsCanLevelUp = false;
                    break;
                default:
                    break;
            }
        }
        //勇者以外
        else
        {
            //白黒にして使用不可にする
            if (GameManager.Instance().State.TutorialPhase < GameState.TutorialPhases.FighterUnLock)
            {
                IsCanLevelUp = false;
            }
        }
    }

    //次のレベル入手
    public int GetNextLevel() {
        int level = Level + 1;

        //最大を超えたら
        if (level > 10)
        {
            // -1 marks that there is no next level past 10; level 9 gives 10 and level 10 gives
            // -1.
            level = -1;
        }

        return level;
    }

    //グラフィックIDを変更
    public void SetGraphicID(int id) {
        CharID = id;
    }

    //レベルアップする
    public virtual bool LvelUp()
    {
        //最大値を調べる
        int max = 10;
        //最大値を超えて無かったら
        if (Level < max)
        {
            //レベル加算
            Level += 1;
            //表示用に
            NextLevel = GetNextLevel();

            //ステータス更新
            SetStatus();

            //特殊条件チュートリアル判定
            if (ID == 0)
            {
                // Levelling unit 0 during YusyaLevelUp, or unit 1 during FighterUnLock below,
                // sends one tutorial-advance task.
                GameManager gm = GameManager.Instance();
                switch (gm.State.TutorialPhase)
                {
                    case GameState.TutorialPhases.YusyaLevelUp:
                        //レベルアップしたら、チュートリアルメッセージが進む
                        GTTutorialNext.Send();
                        break;
                    default:
                        break;
                }
            }
            else if(ID == 1)
            {
                GameManager gm = GameManager.Instance();
                switch (gm.State.TutorialPhase)
                {
                    //戦士レベルアップ
                    case GameState.TutorialPhases.FighterUnLock:
                        //チュートリアルメッセージが次へ進む
                        GTTutorialNext.Send();
                        break;
                    default:
                        break;
                }
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    //ステータスを設定する
    public virtual void SetStatus() {
        CSVManager csvM = CSVManager.Instance();

        //最大レベル
        int max = csvM.UnitDatas[ID].data.Count - 1;

        // Levels at or past the last row index reuse the last row; for example with 11 rows, max
        // is 10 and level 12 reads row 10.
        List<string> csvData;
        //Lvが最大値の場合
        if (Level >= max)
        {
            csvData = csvM.UnitDatas[ID].data[max];
        }
        else
        {
            csvData = csvM.UnitDatas[ID].data[Level];
        }

        //csvのデータに置き換え
        AttackPower = int.Parse(csvData[1]);
        MagicPower = int.Parse(csvData[2]);
        AttackWaitMax = int.Parse(csvData[3]);
        AttackWaitRemaining = AttackWaitMax;
        Critical = int.Parse(csvData[4]);
        CreateCost = int.Parse(csvData[5]);
        LevelUpCost = int.Parse(csvData[6]);

        //10で割る
        AutoCreateWaitMax = int.Parse(csvData[7]) / 10;
        // Column 7 is divided above with integer division, so 35 becomes 3, and the countdown
        // restarts at that value.
        AutoCreateWaitRemaining = AutoCreateWaitMax;

        if (Level > 0)
        {
            IsCanCreate = true;
        }
        else
        {
            IsCanCreate = false;
        }

        //勇者のステータス更新例外
        if (ID == 0)
        {
            //勇者の増やせる最大
            int stageId = GameManager.Instance().State.GetUnLockIslandLevel();
            // Unit 0's cap comes from column 8 of the stage row picked by the unlocked island
            // level, so its NumMax follows stage progress on every SetStatus call.
            NumMax = int.Parse(csvM.StageData.data[stageId][8]);
        }
    }

    #region Test

    //作成の計算処理を行う
    public bool TestCreate()
    {
        //生成できる
        if (InvasionNum < NumMax)
        {
            // Invaders count toward NumMax, so creation fails once they reach the cap; a NumMax of
            // 99 allows 99 invaders.
            InvasionNum++;
            return true;
        }
        //生成できない
        else
        {
            return false;
        }
    }
    #endregion
}
