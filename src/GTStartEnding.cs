/*
 * Starts the ending: auto chat stops, castle view 2 is shown, the ending manager is initialised
 * and the overlay buttons are disabled.
 */
using UnityEngine;

[System.Serializable]
public class GTStartEnding : AbstractGameTask
{

    public GTStartEnding()
    {

    }
    public static void Send()
    {
        GameManager.OnRequestTask(new GTStartEnding());
    }
    public override void Execute(GameManager gm)
    {
        gm.ChatM.IsAuto = false;
        gm.FIM.TransitionCastle(2);
        gm.EDM.Init();
        gm.OLC.SetButtonActive(false);
    }
}
