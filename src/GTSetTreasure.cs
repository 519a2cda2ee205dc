/*
 * Shows a treasure box built from the given state on the field and plays its sound; there is no
 * Send helper, so callers build the task themselves.
 */
using UnityEngine;

[System.Serializable]
public class GTSetTreasure : AbstractGameTask
{
    private TreasureState Treasure;
    public GTSetTreasure(TreasureState treasure)
    {
        Treasure = treasure;
    }
    public override void Execute(GameManager gm)
    {
        gm.FIM.setTreasureBox(Treasure);
        SE.Play(SE.IDs.SE_08);
    }
}
