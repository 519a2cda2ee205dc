/*
 * Describes one treasure item: its effect type, whether it is set or open, and its ID, value, set
 * position and text.
 */
using UnityEngine;

public class TreasureState
{
    public enum Types
    {
        Money = 0,
        Damage = 1,
        EnemyRecovery = 2,  //敵回復
        PowerUp = 3,    //パワーアップ
        MoneyUp = 4,    //所持金アップ
    }

    public enum Phases
    {
        None = 0,

        Set = 1,    //（論理）セット中
        Open = 2, //オープン中
    }


    public Types Type;
    public Phases Phase;
    public int ID;
    public long Value;
    public Vector2 SetPos;
    public string InText;
}
