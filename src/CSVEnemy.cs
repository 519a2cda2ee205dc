/*
 * Loads the enemy table through the inherited CSVData Load with its path.
 */
using UnityEngine;

public class CSVEnemy : CSVData
{
    public const string FilePath = "CSVs/Enemy";

    //ファイルを読み込む処理
    public static CSVEnemy Load()
    {
        CSVEnemy csv = new CSVEnemy();

        //実体を開く
        csv.Load(CSVEnemy.FilePath);

        return csv;
    }
}
