/*
 * Opens a yes/no dialog whose answers call the ending manager's OnYes and OnNo handlers, using
 * button IDs 12 and 11.
 */
using UnityEngine;

[System.Serializable]
public class GTPrincessQ : AbstractGameTask
{
    public GTPrincessQ()
    {

    }
    public static void Send()
    {
        GameManager.OnRequestTask(new GTPrincessQ());
    }
    public override void Execute(GameManager gm)
    {
        gm.OLC.ShowSelectDialog(gm.EDM.OnYes, gm.EDM.OnNo, 12, 11);
    }
}
