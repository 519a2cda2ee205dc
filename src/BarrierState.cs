/*
 * Holds a barrier's kind and the animation order to show, and nothing here acts on them;
 * FieldManager writes both. Kind values are cast straight from EnemyUnitState.Types, so Physical =
 * 1 and Magic = 2 must stay aligned with that enum.
 */
using UnityEngine;

//結界の表示
public class BarrierState : MonoBehaviour
{
    public enum BarrierOrder
    {
        Appear = 0,
        Break = 1,
        Hit = 2
    }

    public enum BarrierType
    {
        None = 0,
        Physical = 1,
        Magic = 2
    }

    public BarrierType Type;
    public BarrierOrder Order;
}
