/*
 * Rebuilds the record list from the achievement table held by the CSVManager singleton, one record
 * per row, dropping rows whose type code yields null; CSVManager must therefore have loaded its
 * tables before Init runs.
 */
using UnityEngine;
using System.Collections.Generic;

//実績の状態
[System.Serializable]
public class AchievementState  {

    public List<AbstractAchievementRecord> Records;

    public void Init()
    {
        Records = new List<AbstractAchievementRecord>();

        //実績が入ったCSVを読み込み
        CSVManager csvM = CSVManager.Instance();
        List<List<string>> csvs= csvM.AchievementData.data;

        for (int i = 0; i < csvs.Count; i++)
        {
            AbstractAchievementRecord record = AbstractAchievementRecord.CreateRecordData(csvs[i]);

            if (record != null)
                Records.Add(record);
        }
    }
   
}
