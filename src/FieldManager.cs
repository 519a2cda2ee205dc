/*
 * Drives the field view: it switches between the king's castle and the battlefield, and paces both
 * with coroutines. Each transition, castle event or barrier break clears isStandby, waits a fixed
 * time and sets it again. Castle steps then call castleDel with the event id so the caller can
 * continue. Awake wires HeroSpawn's arrival callbacks to queue tasks on GameManager. Boss and
 * barrier display is only state written into BossState and BarrierState; breaking a barrier also
 * sends GTChangeEnemyState after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//フィールド (王様の城と戦場) の演出
public class FieldManager : MonoBehaviour
{
    public const float TransitionTime = 1.0f;
    public const float BreakTime = 0.5f;
    public const float CastleEventTime = 3.0f;

    public delegate void CastleDelegate(int id);
    public CastleDelegate castleDel;
    /// <summary>
    /// False while a transition, castle event or barrier break is still waiting; true again once
    /// that coroutine finishes.
    /// </summary>
    public bool isStandby;

    public GameObject Castle;
    public GameObject CastleHero;
    public GameObject Battle;
    public GameObject HomeCastle;
    public BossState Boss;
    public BarrierState Barrier;
    public HeroSpawn Spawn;
    public TreasureBoxManager TreasureBoxes;
    public GameObject Balloon;
    public GameObject FightBalloon;
    public GameObject CoffinPrefab;

    public int CastleStep;
    public int BalloonID = -1;
    /// <summary>
    /// Coffins created during the current battle; TransitionBattle destroys them all and empties
    /// the list.
    /// </summary>
    List<GameObject> coffins = new List<GameObject>();

    void Awake()
    {
        // Set in Awake so both callbacks exist before any hero arrives; each one turns the
        // arriving unit's ID into a task queued on GameManager.
        Spawn.delBoss = delegate (int id) { GameManager.OnRequestTask(new GTUnitArrival(id)); };
        Spawn.delBarrier = delegate (int id) { GameManager.OnRequestTask(new GTUnitArrivalBarrier(id)); };
    }

    //王様の城へ (終わったらcastleDel(id))
    public void TransitionCastle(int id)
    {
        Castle.SetActive(true);
        Battle.SetActive(false);
        //2はエンディング: 勇者が城に入ってくる
        CastleHero.SetActive(id == 2);
        // Cancels any pending standby, castle event or barrier break on this object, so a stale
        // castleDel cannot fire after the new transition. A pending IEBreak is dropped too,
        // together with its GTChangeEnemyState send.
        StopAllCoroutines();
        // After TransitionTime (1 s), isStandby becomes true and castleDel(id) is called if it is
        // set.
        StartCoroutine(IEStandby(TransitionTime, id));
    }

    //城のイベント (3: 勇者が跳ねる、4: 王様が跳ねる、5: 勇者が去る)
    public void StartCastleEvent(int id)
    {
        StartCoroutine(IECastleEvent(id));
    }

    IEnumerator IECastleEvent(int id)
    {
        isStandby = false;
        if (id == 4)
        {
            Castle.GetComponent<KingCastle>().aa();
        }
        // Event 4 moves the whole Castle object; events 3 and 5 move only the hero inside it.
        Transform actor = id == 4 ? Castle.transform : CastleHero.transform;
        Vector3 start = actor.localPosition;
        // Event 5 shifts the actor 300 units right, while 3 and 4 lift it 50 units. After 3 s the
        // actor is put back at its start position.
        actor.localPosition = start + (id == 5 ? new Vector3(300, 0, 0) : new Vector3(0, 50, 0));
        yield return new WaitForSeconds(CastleEventTime);
        actor.localPosition = start;
        // The hero stays hidden after event 5 and is shown after any other event.
        CastleHero.SetActive(id != 5);
        isStandby = true;
        // Called without a null check, so castleDel must be set before StartCastleEvent is used.
        castleDel(id);
    }

    //戦場へ (前の戦いの勇者・宝箱・棺桶は片付ける)
    public void TransitionBattle(int stage, int castleLevel)
    {
        Castle.SetActive(false);
        Battle.SetActive(true);
        // Clears the previous battle's heroes, treasure boxes and coffins before the new one
        // starts.
        Spawn.HeroDelete();
        TreasureBoxes.DeleteTreasureBox();
        foreach (GameObject coffin in coffins)
        {
            Destroy(coffin);
        }
        coffins.Clear();
        SetCastleStep(castleLevel);
        StopAllCoroutines();
        // Passing -1 makes IEStandby skip castleDel, so entering battle only toggles isStandby.
        StartCoroutine(IEStandby(TransitionTime, -1));
    }

    IEnumerator IEStandby(float time, int castleEvent)
    {
        isStandby = false;
        yield return new WaitForSeconds(time);
        isStandby = true;
        // Any negative event id or an unset castleDel means only the standby flag changes.
        if (castleEvent >= 0 && castleDel != null)
        {
            castleDel(castleEvent);
        }
    }

    //今の敵を表示 (結界か、階・魔王)
    public void setBossState(EnemyState enemy)
    {
        Barrier.gameObject.SetActive(enemy.IsBarrier);
        Boss.gameObject.SetActive(!enemy.IsBarrier);
        if (enemy.IsBarrier)
        {
            // EnemyUnitState.Types values 1 and 2 equal BarrierType Physical and Magic, so the
            // cast picks the matching barrier kind.
            Barrier.Type = (BarrierState.BarrierType)enemy.CurrentEnemy.Type;
        }
        else
        {
            Boss.Type = enemy.CurrentEnemy.Type;
        }
    }

    public void SetBossOrder(BossState.BossOrder order)
    {
        Boss.Order = order;
    }

    public void SetBarrierOrder(BarrierState.BarrierOrder order, BarrierState.BarrierType type)
    {
        // Uses None as the next type, so a break with this overload shows no follow-up barrier.
        SetBarrierOrder(order, type, BarrierState.BarrierType.None);
    }

    //壊れた結界の後に次の結界が出る
    public void SetBarrierOrder(BarrierState.BarrierOrder order, BarrierState.BarrierType brokenType, BarrierState.BarrierType nextType)
    {
        // The broken barrier's type stays shown while the order's animation plays; only Break
        // starts the delayed swap.
        Barrier.Type = brokenType;
        Barrier.Order = order;
        if (order == BarrierState.BarrierOrder.Break)
        {
            StartCoroutine(IEBreak(nextType));
        }
    }

    IEnumerator IEBreak(BarrierState.BarrierType nextType)
    {
        isStandby = false;
        yield return new WaitForSeconds(BreakTime);
        // After BreakTime (0.5 s) the enemy state is advanced. Only then does the next barrier, if
        // one was given, switch to Appear.
        GTChangeEnemyState.Send();
        if (nextType != BarrierState.BarrierType.None)
        {
            Barrier.Type = nextType;
            Barrier.Order = BarrierState.BarrierOrder.Appear;
        }
        isStandby = true;
    }

    //魔王の吹き出し (-1で消す)
    public void SetBalloon(int id)
    {
        BalloonID = id;
        // Any negative id hides the balloon, while BalloonID still keeps the value passed in.
        Balloon.SetActive(id >= 0);
    }

    public void SetFightBalloon(bool active)
    {
        FightBalloon.SetActive(active);
    }

    public void SetCastleStep(int level)
    {
        CastleStep = level;
    }

    public void spawnHero(UnitState unit)
    {
        Spawn.SpawnPrefab(unit);
    }

    //棺桶 (0: 城で倒れた、1: 道中で倒れた)
    public void CreateCoffin(int pos)
    {
        GameObject coffin = Instantiate(CoffinPrefab);
        // Passing false keeps the prefab's local values, so the localPosition set below is
        // relative to Battle.
        coffin.transform.SetParent(Battle.transform, false);
        // pos 0 puts the coffin at the boss position; any other value puts it 50 to 250 units
        // above the spawn point. Either way x is then jittered by up to 40 units, e.g. (0, 300)
        // could become (-12, 300).
        Vector3 at = pos == 0 ? Boss.transform.localPosition : Spawn.transform.localPosition + new Vector3(0, Random.Range(50f, 250f), 0);
        coffin.transform.localPosition = at + new Vector3(Random.Range(-40f, 40f), 0, 0);
        coffins.Add(coffin);
    }

    public void setTreasureBox(TreasureState state)
    {
        TreasureBoxes.setTreasureBox(state);
    }
}
