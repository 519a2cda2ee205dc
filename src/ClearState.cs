/*
 * Tracks which of the 48 princesses have been rescued, with a parallel array of clear times, and
 * is serializable so it can be saved. Init must run before the other calls, because both arrays
 * start null. IsFirst marks the ID while it answers, so a second call for the same ID returns
 * false.
 */
using System;

//姫の救出状況
[Serializable]
public class ClearState
{
    public enum ClearStates
    {
        NotAllClear,
        AllClear
    }

    public const int PrincessMax = 48;

    public bool[] ClearFlgs;
    public string[] ClearTime;
    public int PrincessNum;

    public void Init()
    {
        ClearFlgs = new bool[PrincessMax];
        ClearTime = new string[PrincessMax];
        PrincessNum = 0;
    }

    //初めて助けたか (助けた印をつける)
    public bool IsFirst(int id)
    {
        bool first = !ClearFlgs[id];
        ClearFlgs[id] = true;
        return first;
    }

    public int GetClearNum()
    {
        // Recounts the true flags on every call and caches the total in PrincessNum, so IsAllClear
        // always compares a fresh count.
        PrincessNum = Array.FindAll(ClearFlgs, flg => flg).Length;
        return PrincessNum;
    }

    public ClearStates IsAllClear()
    {
        return GetClearNum() >= PrincessMax ? ClearStates.AllClear : ClearStates.NotAllClear;
    }
}
