/*
 * Loads the king's war chat table by passing its path to the inherited CSVData Load.
 */
using UnityEngine;

public class CSVChat_KingWar : CSVData
{
    public const string FilePath = "CSVs/Chat_KingWar";

    //ファイルを読み込む処理
    public static CSVChat_KingWar Load()
    {
        CSVChat_KingWar csv = new CSVChat_KingWar();

        //実体を開く
        csv.Load(CSVChat_KingWar.FilePath);

        return csv;
    }
}
