/*
 * Loads the king's briefing chat table by passing its path to the inherited CSVData Load.
 */
using UnityEngine;

public class CSVChat_KingBriefing : CSVData
{
    public const string FilePath = "CSVs/Chat_KingBriefing";

    //ファイルを読み込む処理
    public static CSVChat_KingBriefing Load()
    {
        CSVChat_KingBriefing csv = new CSVChat_KingBriefing();

        //実体を開く
        csv.Load(CSVChat_KingBriefing.FilePath);

        return csv;
    }
}
