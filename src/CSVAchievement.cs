/*
 * Loads the achievement table by passing its path to the inherited CSVData Load.
 */
using UnityEngine;

public class CSVAchievement : CSVData
{
    public const string FilePath = "CSVs/Achievement";

    //ファイルを読み込む処理
    public static CSVAchievement Load()
    {
        CSVAchievement csv = new CSVAchievement();

        //実体を開く
        csv.Load(CSVAchievement.FilePath);

        return csv;
    }

}
