/*
 * Loads one unit table by appending the id to the path prefix, so id 3 reads "CSVs/Unit_3".
 */
using UnityEngine;

public class CSVUnit : CSVData
{
    public const string FilePath = "CSVs/Unit_";

    //ファイルを読み込む処理
    public static CSVUnit Load(int id)
    {
        CSVUnit csv = new CSVUnit();

        //実体を開く
        csv.Load(CSVUnit.FilePath + id);

        return csv;
    }


}
