/*
 * Closes the result screen with a sound, then goes to the ending when the clear state reports
 * AllClear, otherwise back to the briefing.
 */
using UnityEngine;

[System.Serializable]
public class GTResultEnd : AbstractGameTask
{

    public GTResultEnd()
    {

    }
    public static void Send()
    {
        GameManager.OnRequestTask(new GTResultEnd());
    }

    public override void Execute(GameManager gm)
    {
        SE.Play(SE.IDs.SE_01);
        if (gm.State.Clear.IsAllClear() == ClearState.ClearStates.AllClear)
        {
            GTStartEnding.Send();
        }
        else
        {
            GTStartBriefing.Send();
        }
    }
}
