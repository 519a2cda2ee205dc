/*
 * Holds one achievement's state and builds records from CSV rows. CreateRecordData picks a
 * subclass by the row's type code, each subclass's UpdateAchievement compares Val with one game
 * counter and calls Clear, and Clear stamps the time of the first clear. GetUIData then turns the
 * record into display data for the achievement list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//実績一個分のデータを格納するクラス
[System.Serializable]
public abstract class AbstractAchievementRecord {

    /// <summary>
    /// These values follow the CSV type codes; codes 1 to 4 and 6 to 9 are unnamed but fall in the
    /// unit create and unit level ranges used by CreateRecordData.
    /// </summary>
    public enum Types
    {
        UnitCreate      = 0,
        UnitLevel       = 5,
        PrincessRescue  = 10,
        MoneyRecord     = 11,
        TreasureOpen    = 12,
        ClearCount      = 13,
    }

    public Types Type;
    public bool IsClear;     //クリアしたかどうか
    public string ClearText; //クリアした日時
    public string TitleText; //タイトル
    public int Val;          //クリア条件の値

    public abstract void UpdateAchievement(GameManager gm);

    public UIAchievementData GetUIData()
    {
        return new UIAchievementData()
        {
            isOpen = IsClear,
            openTime = (IsClear == true) ? "達成日時 " + ClearText : string.Empty,
            title = TitleText
        };
    }

    /// <summary>
    /// Column 1 is the type code, column 2 the title and column 3 the target value; a code outside
    /// 0 to 13 yields null, which AchievementState skips. For example, code 7 becomes a unit level
    /// record for unit 7 - 5 = 2.
    /// </summary>
    public static AbstractAchievementRecord CreateRecordData(List<string> csv)
    {
        AbstractAchievementRecord data = null;
        //csvから使うデータを格納する
        int type = int.Parse(csv[1]);

        switch (type)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                data = new ARecord_UnitCreate(type);
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                data = new ARecord_UnitLevel(type-5);
                break;
            case 10:
                data = new ARecord_PrincessRescue();
                break;
            case 11:
                data = new ARecord_Money();
                break;
            case 12:
                data = new ARecord_TreasureOpen();
                break;
            case 13:
                data = new ARecord_ClearCount();
                break;
        }

        if (data != null)
        {
            //初期データ
            data.IsClear = false;
            //タイトルデータ
            data.TitleText = csv[2].Replace(".", ",");
            data.Val       = int.Parse(csv[3]);
            //クリアした時間
            data.ClearText  = string.Empty;
        }

        return data;
    }

    //クリアした
    public void Clear()
    {
        // Only the first call records a time, so later calls keep the original clear date. Day and
        // month stay unpadded while hour and minute are padded to two digits, as in 9:05.
        if(IsClear == false)
        { 
            IsClear = true;

            //日時
            string time = DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day + " " +
                string.Format("{0:00}", DateTime.Now.Hour) + ":" + string.Format("{0:00}", DateTime.Now.Minute);

            ClearText = time;
        }
    }
}
