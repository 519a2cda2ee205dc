/*
 * Loads the princess table by passing its path to the inherited CSVData Load.
 */
using UnityEngine;

public class CSVPrincess : CSVData
{
    public const string FilePath = "CSVs/Princess";

    //ファイルを読み込む処理
    public static CSVPrincess Load()
    {
        CSVPrincess csv = new CSVPrincess();

        //実体を開く
        csv.Load(CSVPrincess.FilePath);

        return csv;
    }
}
