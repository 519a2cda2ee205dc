/*
 * Pays out idle income: the save manager's elapsed time is cast to int and used as a turn count,
 * and with IncreasesInterval at 1 each turn pays once, so 60 gives 60 payments.
 */
using UnityEngine;

[System.Serializable]
public class GTResume : AbstractGameTask
{

    public GTResume()
    {

    }
    public static void Send()
    {
        GameManager.OnRequestTask(new GTResume());
    }
    public override void Execute(GameManager gm)
    {
        long elapsedTimeSec = gm.SaveM.GetElapsedTime();
        gm.MoneyM.UpdateTurn((int)elapsedTimeSec);
    }
}
