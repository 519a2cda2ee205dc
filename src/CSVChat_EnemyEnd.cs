/*
 * Loads the enemy-end chat table by passing its path to the inherited CSVData Load.
 */
using UnityEngine;

public class CSVChat_EnemyEnd : CSVData
{
    public const string FilePath = "CSVs/Chat_EnemyEnd";

    //ファイルを読み込む処理
    public static CSVChat_EnemyEnd Load()
    {
        CSVChat_EnemyEnd csv = new CSVChat_EnemyEnd();

        //実体を開く
        csv.Load(CSVChat_EnemyEnd.FilePath);

        return csv;
    }
}
