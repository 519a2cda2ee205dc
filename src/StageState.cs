/*
 * Keeps one island's progress: its name and start cost from row id of the stage table, a lock
 * flag, the order in which its princesses are rescued, and its win count. Init must run before
 * AddPrincess because Init creates the list. ShufflePrincess sets the order that StageClear then
 * walks.
 */
using System;
using System.Collections.Generic;

//島のステート
[Serializable]
public class StageState
{
    public const int UnlockNum = 4; //次の島が開くまでに助ける姫の数

    public int ID;
    public string Name;
    public long StartCost;
    public bool Islock;
    public List<int> PrincessIDs; //助ける順番
    public int ClearNum;

    //Stage.csvから島の名前と出撃コストを読む
    public void Init(int id)
    {
        var data = CSVManager.Instance().StageData.data[id];
        ID = id;
        Name = data[1];
        StartCost = long.Parse(data[2]);
        Islock = true;
        PrincessIDs = new List<int>();
        ClearNum = 0;
    }

    public void AddPrincess(int uniqueid, int logo)
    {
        PrincessIDs.Add(uniqueid);
    }

    //助ける順番をランダムにする
    public void ShufflePrincess()
    {
        var rnd = new Random();
        for (int n = PrincessIDs.Count - 1; n > 0; n--)
        {
            // Fisher–Yates: each slot n, going down from the end, swaps with a random slot from 0
            // to n, so every order is equally likely.
            int k = rnd.Next(n + 1);
            int id = PrincessIDs[k];
            PrincessIDs[k] = PrincessIDs[n];
            PrincessIDs[n] = id;
        }
    }

    //勝利で助ける姫のID (一巡したら最初から)
    public int StageClear()
    {
        // With three princesses, the fourth win reads index 3 % 3 = 0, which is the first princess
        // again.
        int id = PrincessIDs[ClearNum % PrincessIDs.Count];
        ClearNum++;
        return id;
    }

    public bool IsNextLock()
    {
        return ClearNum < UnlockNum;
    }
}
