/*
 * Loads the enemy-start chat table by passing its path to the inherited CSVData Load method.
 */
using UnityEngine;

public class CSVChat_EnemyStart : CSVData
{
    public const string FilePath = "CSVs/Chat_EnemyStart";

    //ファイルを読み込む処理
    public static CSVChat_EnemyStart Load()
    {
        CSVChat_EnemyStart csv = new CSVChat_EnemyStart();

        //実体を開く
        csv.Load(CSVChat_EnemyStart.FilePath);

        return csv;
    }
}
