/*
 * Owns the player's money state and each change to it. Income and Spending clamp the balance
 * between 0 and ValMax and queue GTUpdateCost; UpdateTurn pays income per interval, MaxUp and
 * IncreasesUp buy upgrades, and Update counts the power-up timer down each frame. SetState
 * installs the state object and restarts the income countdown.
 */
using UnityEngine;
public class MoneyManager : MonoBehaviour, ITurn
{
    public const string ObjName = "MoneyManager";
    /// <summary>
    /// Turns per income payment; at 1 every turn pays.
    /// </summary>
    public const int IncreasesInterval = 1;

    public MoneyState Money;
    public int IncreasesRemaining;

    public delegate void MoneyManagerDelegate(long val);
    public MoneyManagerDelegate OnChangeDel;

    #region UnityMethod
    void Update()
    {
        UpdatePowerUp();
    }


    #endregion
    public void SetState(MoneyState money)
    {
        Money = money;
        IncreasesRemaining = IncreasesInterval;
    }
    /// <summary>
    /// Each turn counts down and pays on reaching 0; with an interval of 1, turnnum 5 pays five
    /// times, and 0 or less pays nothing.
    /// </summary>
    public void UpdateTurn(int turnnum = 1)
    {
        for (int i = 0; i < turnnum; i++)
        {
            IncreasesRemaining--;
            if (IncreasesRemaining <= 0)
            {
                IncreasesRemaining = IncreasesInterval;
                Increase();
                UpdateCost();
            }
        }
    }
    public void UpdateCost()
    {
        Money.UpdateCanLevelUp();
    }
    /// <summary>
    /// Each payment is the base value plus 100 per rescued princess, doubled during a power-up;
    /// base 300 with 2 princesses gives 500, or 1000 with the power-up.
    /// </summary>
    public void Increase()
    {
        int princessNum = GameManager.Instance().State.Clear.PrincessNum;
        int p = princessNum * 100;
        if (Money.IsPowerUp)
        {
            Money.IncreasesValue = (Money.IncreasesValueOrg + p) * 2;
        }
        else
        {
            Money.IncreasesValue = Money.IncreasesValueOrg + p;
        }
        Income(Money.IncreasesValue);
    }
    /// <summary>
    /// Pays 100 per coffin and returns that full amount, even if Income then caps the balance.
    /// </summary>
    public int SellCoffin(int num){
        int money = num * 100;
        Income(money);
        return money;
    }
    public bool MaxUp()
    {
        // Capacity rises by 1000 before the cost is spent, and the next upgrade costs 1000 more:
        // cost 2000 and ValMax 5000 become ValMax 6000, 2000 spent, next cost 3000.
        if (Money.Val >= Money.LevelUpMaxCost && Money.IsCanLevelUpMax)
        {
            Money.ValMax += 1000;
            Spending(Money.LevelUpMaxCost);
            Money.LevelUpMaxCost += 1000;
            Money.Level++;
            SE.Play(SE.IDs.JIN_10);
            GameManager gm = GameManager.Instance();
            // The MaxUp tutorial phases advance on a capacity upgrade.
            switch (gm.State.TutorialPhase)
            {
                case GameState.TutorialPhases.MaxUp1:
                case GameState.TutorialPhases.MaxUp2:
                case GameState.TutorialPhases.MaxUp3:
                case GameState.TutorialPhases.MaxUp4:
                    GTTutorialNext.Send();
                    break;
            }
            return true;
        }
        return false;
    }
    public bool IncreasesUp()
    {
        if (Money.Val >= Money.LevelUpIncreasesCost && Money.IsCanLevelUpIncreases)
        {
			// Income rises by 100 and the cost by 1000; the IncreasesUp tutorial phases advance here.
			Money.IncreasesValueOrg += 100;
            Spending(Money.LevelUpIncreasesCost);
            Money.LevelUpIncreasesCost += 1000;
            Money.Level++;
            SE.Play(SE.IDs.JIN_10);
            GameManager gm = GameManager.Instance();
            switch (gm.State.TutorialPhase)
            {
                case GameState.TutorialPhases.IncreasesUp1:
                case GameState.TutorialPhases.IncreasesUp2:
                    GTTutorialNext.Send();
                    break;
            }
            return true;
        }
        return false;
    }
    public void Income(long val)
    {
        Money.Val += val;
        // The balance is capped at ValMax, and MoneyRecord keeps the highest balance reached.
        if (Money.Val > Money.ValMax)
        {
            Money.Val = Money.ValMax;
        }

        if (Money.Val > Money.MoneyRecord)
        {
            Money.MoneyRecord = Money.Val;
        }
        GTUpdateCost.Send();
    }
    public void Spending(long val)
    {
        // Spending more than is held empties the balance instead of going negative.
        Money.Val -= val;
        if (Money.Val < 0)
        {
            Money.Val = 0;
        }
        GTUpdateCost.Send();
    }
    public void UpdatePowerUp()
    {
        if (Money.IsPowerUp)
        {
            // Time.deltaTime makes PowerUpRemaining count seconds; when it runs out the flag
            // clears and the text is updated once more in that frame.
            Money.PowerUpRemaining -= Time.deltaTime;
            if (Money.PowerUpRemaining <= 0)
            {
                Money.IsPowerUp = false;
            }
            Money.UpdatePowerUpText();
        }
        else
        {
            Money.PowerUpRemainingText = string.Empty;
        }
    }
    /// <summary>
    /// Maps ValMax onto the current stage's four thresholds in StageData columns 4 to 7, checked
    /// from the highest; thresholds 1000, 3000, 6000 and 10000 with ValMax 6500 give 3. With no
    /// current stage it returns 0 before reading the table.
    /// </summary>
    public int GetHomeCastleLevel()
    {
        CSVManager csvm = CSVManager.Instance();
        GameManager gm = GameManager.Instance();
        if (gm.State.CurrentStageID < 0)
        {
            return 0;
        }
        long[] table = new long[4];
        for (int i = 0; i < 4; i++)
        {
            table[i] = long.Parse(csvm.StageData.data[gm.State.CurrentStageID][i + 4]);
        }
        long money = Money.ValMax;
        if (money >= table[3])
        {
            return 4;
        }
        if (money >= table[2])
        {
            return 3;
        }
        if (money >= table[1])
        {
            return 2;
        }
        if (money >= table[0])
        {
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// Counts turns of base income needed to fill the gap to ValMax, doubling each turn while
    /// power-up seconds remain and leaving out the princess bonus; a gap of 1 or less gives 0. With
    /// base 300 and 1 second left, turn 1 adds 600 and later turns 300, so a gap of 1000 takes 3
    /// turns.
    /// </summary>
    public long GetRemainingMax()
    {
        long remaining = Money.ValMax - Money.Val;
        if (remaining <= 1)
        {
            return 0;
        }
        long t = 0;
        long pup = (long)Money.PowerUpRemaining;
        while (remaining > 1)
        {
            t++;
            pup--;
            remaining -= Money.IncreasesValueOrg * (pup >= 0 ? 2 : 1);
        }

        return t;
    }
}
