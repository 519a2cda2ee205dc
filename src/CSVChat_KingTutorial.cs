/*
 * Loads the king's tutorial chat table. GetLines scans every row in file order and queues column 2
 * of each row whose column 1 parses to the given id, so lines come out in file order and an id
 * with no rows gives an empty queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//チュートリアル用
public class CSVChat_KingTutorial : CSVData
{
    public const string FilePath = "CSVs/Chat_KingTutorial";

    //ファイルを読み込む処理
    public static CSVChat_KingTutorial Load()
    {
        CSVChat_KingTutorial csv = new CSVChat_KingTutorial();

        //実体を開く
        csv.Load(CSVChat_KingTutorial.FilePath);

        return csv;
    }

    public Queue<string> GetLines(int id)
    {
        //IDに一致する行を集める
        Queue<string> strs = new Queue<string>();
        for (int i = 0; i < data.Count; i++)
        {
            if (int.Parse(data[i][1]) == id)
            {
                strs.Enqueue(data[i][2]);
            }
        }

        return strs;
    }
}
