/*
 * Only switches the game phase to EndOfWar.
 */
using UnityEngine;

[System.Serializable]
public class GTWin : AbstractGameTask
{
    public GTWin()
    {

    }
    public static void Send()
    {
        GameManager.OnRequestTask(new GTWin());
    }
    public override void Execute(GameManager gm)
    {
        gm.State.SetGamePhases(GameState.GamePhases.EndOfWar);
    }
}
