using UnityEngine;

//魔王城 (階と魔王) の表示
public class BossState : MonoBehaviour
{
    public enum BossOrder
    {
        Stay = 0,     //勇者がいない
        Damage = 1,   //ダメージを受けている
        Invasion = 2, //勇者が侵入した
        Defeat = 3    //倒された
    }

    /// <summary>
    /// FieldManager copies the enemy type here without conversion.
    /// </summary>
    public EnemyUnitState.Types Type;
    public BossOrder Order;
}
