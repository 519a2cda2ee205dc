/*
 * Drives the player's army between turns. UpdateTurn rolls a random castle death every third turn,
 * ticks each unit's timers, refreshes the attack-button balloon and sends auto-create tasks, then
 * rechecks the boss battle state and picks the background music. Update, once per frame, drains
 * the power-up timer in seconds. Attack power sums each unit's attack times its invaders and
 * doubles during power-up, and deaths go through UnitState counters before sending a unit-death
 * task and a sound.
 */
using UnityEngine;
using System;

public class ArmyManager : MonoBehaviour , ITurn
{

    public ArmyState Army;
    /// <summary>
    /// Turns left before the next random-death roll; SetState and each roll reset it to 3.
    /// </summary>
    public int       DeathRemaining;

    public bool IsBattleBoss;

    /// <summary>
    /// Reads through to Army.UnitStates, so SetState must run before any method here that touches
    /// the units.
    /// </summary>
    public UnitState[] UnitStates { get { return Army.UnitStates; } set { } }

    private void Update()
    {
        UpdatePowerUp();
    }

    //バトル準備
    public void InitBattle()
    {
        // Resets every unit's battle counters and reloads its stats, and clears the boss flag so
        // UpdateIsBattleBoss can announce the boss again in the new battle.
        for (int i = 0; i < UnitStates.Length; i++)
        {
            UnitStates[i].InitBattle();
        }
        IsBattleBoss = false;
        Army.CreateNum = 0;

    }
    //バトルやり直し
    public void RestartBattle()
    {
        // Restores each unit's field count to the number that had invaded.
        for (int i = 0; i < UnitStates.Length; i++)
        {
            UnitStates[i].CreateNum = UnitStates[i].InvasionNum;
        }
    }


    //ステートをセット
    public void SetState(ArmyState army)
    {
        Army = army;
        DeathRemaining = 3;
    }

    #region ターン通知
    //ターン更新
    public void UpdateTurn(int turnnum = 1)
    {
        // Each pass is one turn, so turnnum 2 decrements DeathRemaining twice; starting from 1,
        // the first pass rolls and resets to 3 and the second leaves 2. The boss check and music
        // run once after all passes.
        for (int i = 0; i < turnnum; i++)
        {
            DeathRemaining--;
            //ランダムで死亡処理
            if (DeathRemaining <= 0)
            {
                DeathRemaining = 3;
                RandomDeath();
            }

            foreach (UnitState unit in UnitStates)
            {
                unit.UpdateTurn();
            }

            //攻撃ボタンに表示するマーク判定
            UpdateTapIcon();

            //オートで作成
            AutoCreate();

        }
        UpdateIsBattleBoss();
        UpdateBGM();
    }

    //オートで作成する
    public void AutoCreate()
    {
        for (int i = 0; i < UnitStates.Length; i++)
        {
            // A unit auto-creates only on a turn where its countdown sits at exactly 0 after
            // UnitState.UpdateTurn has decremented it.
            if (UnitStates[i].AutoCreateWaitRemaining == 0 && UnitStates[i].IsAutoUnit == true)
            {
                GTCreateUnit.Send(i);
            }
        }
    }

    //残金更新
    public void UpdateMoney(long money)
    {
        // Lets each unit recheck whether the given money covers its level-up cost.
        for (int i = 0; i < UnitStates.Length; i++)
        {
            UnitState unit = UnitStates[i];
            unit.UpdateCost(money);
        }
    }

    //パワーアップ状態を経過させる
    public void UpdatePowerUp()
    {
        if (Army.IsPowerUp == true)
        {
            //二倍の効果を減らす
            Army.PowerUpRemaining -= Time.deltaTime;
            if (Army.PowerUpRemaining <= 0)
            {
                //戻す
                Army.IsPowerUp = false;
            }

            //表示テキストを更新
            Army.UpdatePowerUpText();
        }
        //効果が切れていた場合
        else
        {
            //テキストを終わらせる
            Army.PowerUpRemainingText = string.Empty;
        }
    }

    //城門突破BGMにするか調査
    public void UpdateIsBattleBoss()
    {
        // Keeping the old value lets the boss task fire only on the change from false to true, not
        // on every turn of a boss fight.
        bool isOldBattleBoss = IsBattleBoss;

        //今、魔王と戦っているかどうか
        if (GameManager.Instance().EnemyM.Enemy.CurrentEnemy.Type == EnemyUnitState.Types.Boss)
        {
            //ボス戦中
            IsBattleBoss = IsInvasion();
        }
        //魔王と戦っていない
        else
        {
            // Against any enemy that is not the boss, the flag is off whether or not units have
            // invaded.
            IsBattleBoss = false;
        }

        //もし変わってたら
        if (IsBattleBoss == true && isOldBattleBoss != IsBattleBoss)
        {
            GTFindBoss.Send();
        }
    }

    //状態でBGMを変える
    public void UpdateBGM()
    {
        //パワーアップ中
        if (Army.IsPowerUp == true)
        {
            // Power-up music takes priority over both the boss and the normal battle tracks.
            BGM.Play(BGM.IDs.BGM_06);
        }
        //通常バトル中
        else
        {
            //ボス戦中
            if(IsBattleBoss == true)
            {
                BGM.Play(BGM.IDs.BGM_05_2);
            }
            //戦う
            else
            {
                BGM.Play(BGM.IDs.BGM_05_1);
            }
        }
    }

    //攻撃ボタンのマーク更新
    public void UpdateTapIcon()
    {
        //Nmax個
        if (UnitStates[0].CreateNum >= UnitStates[0].NumMax)
        {
            // Only unit 0 decides the balloon: it is hidden once that unit's field count reaches
            // its NumMax and shown otherwise.
            GameManager.Instance().FIM.SetFightBalloon(false);
        }
        //戦える場合
        else
        {
            GameManager.Instance().FIM.SetFightBalloon(true);
        }
    }

    //侵攻する
    public void Invasion(int unitid)
    {
        //対象のユニットのInvasionを増やす
        UnitStates[unitid].Create();
        //侵攻した演出を要求する
        GTFieldAnimation.Send(0, 2, -1);
    }
    #endregion

    #region Getter
    //攻撃力を取得する
    public long GetAttackPower()
    {
        // Example: attack 10 with 3 invaders plus attack 5 with 2 invaders gives 40, or 80 during
        // power-up.
        long power = 0;
        for (int i = 0; i < UnitStates.Length; i++)
        {
            UnitState unit = UnitStates[i];
            power += unit.AttackPower * unit.InvasionNum;
        }

        //パワーアップ中なら二倍の効果
        if (Army.IsPowerUp == true)
        {
            power *= 2;
        }

        return power;
    }
    #endregion

    #region Setter

    //作成コストを設定
    public void UpdateCost(long money)
    {
        // Passes the money to every unit so each one recomputes its level-up flag.
        for (int i = 0; i < UnitStates.Length; i++)
        {
            UnitState unit = UnitStates[i];
            unit.UpdateCost(money);
        }
    }

    //ランダムで死ぬ
    public void RandomDeath()
    {
        //確率計算
        float percent = UnityEngine.Random.value;
        //80%確率で発生
        if (percent <= 0.8f)
        {
            //死ねるキャラを探す
            System.Collections.Generic.List<int> deathIds = new System.Collections.Generic.List<int>();
            // Only units with at least one invader are candidates; Random.Range with an int upper
            // bound excludes it, so each candidate index is equally likely.
            for (int i = 0; i < UnitStates.Length; i++)
            {
                //侵攻しているキャラを記録
                if (UnitStates[i].InvasionNum > 0)
                {
                    deathIds.Add(i);
                }
            }

            if (deathIds.Count > 0)
            {
                //一人の場合は決定する
                if (deathIds.Count == 1)
                {
                    CastleDeath(deathIds[0]);
                }
                //複数の場合は抽選する
                else if (deathIds.Count > 1)
                {
                    //抽選する
                    int random = UnityEngine.Random.Range(0, deathIds.Count);
                    CastleDeath(deathIds[random]);
                }
            }           
        }
    }

    //モンスターが死ぬ
    public void DeathMore(int deathnum)
    {
        //侵攻しているキャラすべてを走査する
        int remaining = deathnum;

        // Passes over the units repeatedly, taking one invader from each unit that still has any,
        // until deathnum removals are done or no invaders remain. Example: deathnum 3 with
        // invaders 2, 0 and 1 removes from unit 0, unit 2, then unit 0 again. Each removal counts
        // even when CastleDeath finds no unit on the field.
        bool loop = true;

        while (loop == true)
        {
            for (int i = 0; i < UnitStates.Length; i++)
            {
                //侵攻しているキャラを記録
                if (UnitStates[i].InvasionNum > 0)
                {
                    CastleDeath(i);

                    //一人消えていたら残りを減らす
                    remaining--;
                    if (remaining <= 0)
                    {
                        // This leaves only the inner for; remaining is then 0, so the check below
                        // leaves loop false and the while ends as well.
                        break;
                    }
                }
            }
            loop = false;
            //ループで調べる
            if (remaining > 0)
            {
                for (int i = 0; i < UnitStates.Length; i++)
                {
                    if (UnitStates[i].InvasionNum > 0)
                    {
                        loop = true;
                    }
                }
            }
        }
    }

    //城から
    public void CastleDeath(int id)
    {
        //居たら
        if (UnitStates[id].CastleDeath() == true)
        {
            //生存数記録用のターンタスク
            GTUnitDeath.Send(0);
            //死ぬ音
            SE.Play(SE.IDs.SE_14);
            //倒れた数を変更
            Army.DeadNum++;
        }
    }
    //何かを倒す
    public void MiddleDeath(int id)
    {
        //居たら
        if (UnitStates[id].Death() == true)
        {
            //生存数記録用のターンタスク
            GTUnitDeath.Send(1);
            //死ぬ音
            SE.Play(SE.IDs.SE_19);
            //倒れた数を変更
            Army.DeadNum++;
        }
    }
    #endregion

    #region Test

    //誰か戦えるかを確認
    public bool IsInvasion()
    {
        // Returns true as soon as any unit has at least one invader, and false for an army with
        // none.
        for (int i = 0; i < UnitStates.Length; i++)
        {
            if(UnitStates[i].InvasionNum > 0)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}
