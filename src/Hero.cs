/*
 * Moves a spawned unit up its lane each frame. Once its walk time runs out, it reports its unit ID
 * to delBarrier or delBoss, depending on whether the current enemy is a barrier, and destroys
 * itself. Time is scaled by the Animator's speed. Both delegates must be set before the walk ends.
 */
using UnityEngine;

//出撃したユニット。魔王城まで歩いて、着いたら結界か魔王に知らせる
public class Hero : MonoBehaviour
{
    public const float WalkTime = 3.0f;
    public const float WalkSpeed = 100.0f;

    public delegate void ReachingDelegate(int id);
    public delegate void BarrierDelegate(int id);
    public ReachingDelegate delBoss;
    public BarrierDelegate delBarrier;

    public float line;
    public UnitState Unit;
    public float WalkRemaining = WalkTime;

    public void setUnitState(UnitState unit)
    {
        Unit = unit;
    }

    void Update()
    {
        //一時停止中はAnimatorのspeedが0になる
        float step = Time.deltaTime * GetComponent<Animator>().speed;
        WalkRemaining -= step;
        // x is pinned to line, and y rises WalkSpeed × step; at speed 1, three seconds add 300
        // units.
        transform.localPosition = new Vector3(line, transform.localPosition.y + WalkSpeed * step, 0);

        if (WalkRemaining <= 0)
        {
            if (GameManager.Instance().EnemyM.Enemy.IsBarrier)
            {
                delBarrier(Unit.ID);
            }
            else
            {
                delBoss(Unit.ID);
            }
            Destroy(gameObject);
        }
    }
}
