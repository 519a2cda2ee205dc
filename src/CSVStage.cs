/*
 * Loads the stage table through the inherited CSVData Load with its path.
 */
using UnityEngine;

public class CSVStage : CSVData
{
    public const string FilePath = "CSVs/Stage";

    //ファイルを読み込む処理
    public static CSVStage Load()
    {
        CSVStage csv = new CSVStage();

        //実体を開く
        csv.Load(CSVStage.FilePath);

        return csv;
    }
}
