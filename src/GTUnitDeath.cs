/*
 * Places a coffin on the field at the stored position; Send defaults the position to 0.
 */
using UnityEngine;

[System.Serializable]
public class GTUnitDeath : AbstractGameTask
{
    public int DeathPos;
    public GTUnitDeath(int pos)
    {
        DeathPos = pos;
    }
    public static void Send(int pos = 0)
    {
        GameManager.OnRequestTask(new GTUnitDeath(pos));
    }
    public override void Execute(GameManager gm)
    {
        gm.FIM.CreateCoffin(DeathPos);
    }
}
