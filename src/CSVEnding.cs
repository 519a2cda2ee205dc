/*
 * Loads the ending table through the inherited CSVData Load with its path.
 */
using UnityEngine;

public class CSVEnding : CSVData
{
    public const string FilePath = "CSVs/Ending";

    //ファイルを読み込む処理
    public static CSVEnding Load()
    {
        CSVEnding csv = new CSVEnding();

        //実体を開く
        csv.Load(CSVEnding.FilePath);

        return csv;
    }
}
