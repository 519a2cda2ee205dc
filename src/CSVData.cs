/*
 * Reads a text asset from Resources into rows of comma-split cells, one list per line; Load must
 * be called before data is read. No quoting is handled, so a comma inside a cell splits it into
 * two cells.
 */
using System.Collections.Generic;
using UnityEngine;

//CSVの共通処理 (一行一データ、カンマ区切り)
public class CSVData
{
    public List<List<string>> data;

    //ResourcesのTextAssetを読み込む
    public void Load(string path)
    {
        data = new List<List<string>>();
        TextAsset csv = Resources.Load(path) as TextAsset;
        foreach (string line in csv.text.Split('\n'))
        {
            // Trimming '\r' lets files with CRLF line ends parse like LF ones; empty rows, such as
            // the one after a final newline, are dropped.
            string row = line.TrimEnd('\r');
            if (row.Length > 0)
            {
                data.Add(new List<string>(row.Split(',')));
            }
        }
    }
}
