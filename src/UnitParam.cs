/*
 * Holds a unit's physical attack, magic attack, speed and critical values, all set through its
 * constructor.
 */
using UnityEngine;


[System.Serializable]
public class UnitParam
{
    public float PhysicalAttack;     //物理攻撃
    public float MagicAttack;    //魔法攻撃
    public int Speed;     //素早さ
    public float Critical;    //クリティカルダメージ

    public UnitParam(float pa, float ma, int sp, float cr)
    {
        PhysicalAttack  = pa;
        MagicAttack = ma;
        Speed = sp;
        Critical = cr;
    }
}
