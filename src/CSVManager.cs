/*
 * Keeps one persistent instance that loads every CSV table in Awake and hands them out through
 * Instance(). Other classes read their tables from it, so it must have woken before they call
 * Instance(), and a later duplicate destroys its own GameObject instead of reloading.
 */
using UnityEngine;

public class CSVManager : MonoBehaviour
{
    //インスタンス
    private static CSVManager singleton;
    ////各csvデータ

    //チャットのセリフ
    public CSVChat_EnemyEnd       ChatEnemyEndData;
    public CSVChat_EnemyStart     ChatEnemyStartData;
    public CSVChat_KingBriefing     ChatKingBriefingData;
    public CSVChat_KingWar        ChatKingWarData;
    public CSVChat_KingTutorial   ChatKingTutorialData;

    //エンディング
    public CSVEnding       EndingData;
    //エネミー
    public CSVEnemy        EnemyData;
    //姫
    public CSVPrincess       PrincessData;
    //ユニットデータ[攻撃力]
    public CSVUnit[]         UnitDatas;
    //ステージ情報
    public CSVStage          StageData;  
    //実績データ
    public CSVAchievement    AchievementData;

    /// <summary>
    /// The first instance survives scene loads; a copy met in a later scene is destroyed, so the
    /// tables load only once.
    /// </summary>
    private void Awake()
    {
        //singletonメソッド
        if (singleton != null)
        {
            //消す
            Destroy(gameObject);
        }
        else
        {
            //初期化
            singleton = this;
            DontDestroyOnLoad(gameObject);
            Init();
        }

    }

    //一括更新
    public void Init()
    {
        ChatEnemyEndData = CSVChat_EnemyEnd.Load();
        ChatEnemyStartData = CSVChat_EnemyStart.Load();
        ChatKingBriefingData = CSVChat_KingBriefing.Load();
        ChatKingWarData = CSVChat_KingWar.Load();
        ChatKingTutorialData = CSVChat_KingTutorial.Load();

        EndingData = CSVEnding.Load();
        EnemyData = CSVEnemy.Load();
        PrincessData = CSVPrincess.Load();

        // Six unit tables: indexes 0 to 4 serve the five army units and index 5 the sage form read
        // by RaverUnitState.
        UnitDatas = new CSVUnit[6];
        for (int i = 0; i < UnitDatas.Length; i++)
        {
            UnitDatas[i] = CSVUnit.Load(i);
        }

        StageData = CSVStage.Load();

        AchievementData = CSVAchievement.Load();
    }

    #region Singleton

    //取得メソッド
    public static CSVManager Instance()
    {
        // Returns null until some instance has woken.
        return singleton;
    }
    #endregion
}
