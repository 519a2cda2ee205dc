/*
 * Bundles the game, enemy, army, money and achievement states with save timestamps into one
 * serializable record. Init fills it with freshly initialized parts and stamps the current
 * unbiased time.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class SaveData
{
    public GameState GameData;
    public EnemyState EnemyData;
    public ArmyState ArmyData;
    public MoneyState MoneyData;
    public AchievementState AchievementData;

    public long SavedTime;  //セーブ時間
    public long ElapsedTime;  //経過した時間（秒）

    public SaveData()
    {
    }


    public void Init()
    {
        GameData = new GameState();
        GameData.Init();
        EnemyData = new EnemyState();
        EnemyData.Init();
        ArmyData = new ArmyState();
        ArmyData.Init();
        MoneyData = new MoneyState();
        MoneyData.Init();

        AchievementData = new AchievementState();
        AchievementData.Init();

        SavedTime = UnbiasedTime.Instance.Now().Ticks;
        ElapsedTime = 0;
    }


    public bool IsCrash()
    {
        // A record with fewer than five army unit states is treated as broken, so the loader
        // replaces it.
        if (ArmyData.UnitStates.Length < 5)
        {
            return true;
        }

        return false;
    }
}//SaveData
