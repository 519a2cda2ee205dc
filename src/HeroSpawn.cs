/*
 * Spawns hero prefabs as children of this object across five lanes. Lanes come from a queue filled
 * with a shuffled permutation, so each lane is used once before any repeats. SpawnPrefab places
 * the hero, passes it its unit state and lane, and routes its boss and barrier callbacks to
 * delBoss and delBarrier. Start must run before any spawn, because it creates the queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroSpawn : MonoBehaviour
{
    public GameObject heroPrefab;
    public delegate void HeroSpawnDelegateBoss(int id);
    public HeroSpawnDelegateBoss delBoss;
    public delegate void HeroSpawnDelegateBarrier(int id);
    public HeroSpawnDelegateBarrier delBarrier;
    /// <summary>
    /// Holds the lanes still unused in the current shuffled round.
    /// </summary>
    private Queue<int> xPosQueue;
    int[] lanes = { 0, 1, 2, 3, 4 };
    // Start is called before the first frame update
    void Start()
    {
        // This Fisher-Yates shuffle reorders lanes in place before queueing.
        var rng = new System.Random();
        int n = lanes.Length;
        while (n > 1)
        {
            n--;
            // k ranges over 0..n inclusive, so an element may stay in place.
            int k = rng.Next(n + 1);
            int value = lanes[k];
            lanes[k] = lanes[n];
            lanes[n] = value;
        }

        xPosQueue = new Queue<int>();
        for (int i = 0; i < lanes.Length; i++) {
            xPosQueue.Enqueue(lanes[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SpawnPrefab(UnitState state)     // for multi kill
    {
        float resultX = calcXPos();
        Vector3 location = new Vector3(resultX, transform.position.y, transform.position.z);

        GameObject hero = Instantiate(heroPrefab);
        hero.transform.parent = this.transform;
        hero.transform.position = location;

        hero.GetComponent<Hero>().setUnitState(state);
        hero.GetComponent<Hero>().line = resultX; //  차선 넘김


        // callback for bossHpbar setting
        Hero.ReachingDelegate hrd = delegate (int id)
        {
            // delBoss is read when the hero invokes this, so it must be assigned by then; later
            // reassignments still take effect.
            delBoss(id);
        };
        hero.GetComponent<Hero>().delBoss = hrd;

        // callback for barrier setting
        Hero.BarrierDelegate brd = delegate (int id)
        {
            delBarrier(id);
        };
        hero.GetComponent<Hero>().delBarrier = brd;
    }


    private float calcXPos() {
        // When a round is used up, the lanes are reshuffled and requeued.
        if (xPosQueue.Count <= 0) {
            var rng = new System.Random();
            int n = lanes.Length;
            while (n > 1) {
                n--;
                int k = rng.Next(n + 1);
                int value = lanes[k];
                lanes[k] = lanes[n];
                lanes[n] = value;
            }

            for (int i = 0; i < lanes.Length; i++) {
                xPosQueue.Enqueue(lanes[i]);
            }
        }

        int lane = xPosQueue.Dequeue();
        float offset = 14f;

        // This centers lanes on this object's x: lane 0 gives -28, lane 2 gives 0 and lane 4 gives
        // 28.
        return (lane - 2) * offset;
    }

    public void HeroStop()    // for game pause
    {
        Animator[] anims = transform.GetComponentsInChildren<Animator>();
        for (int i = 0; i < anims.Length; i++)
        {
            // Speed 0 freezes the animations without disabling the animators.
            anims[i].speed = 0f;
        }
    }

    public void HeroDelete()  // for AdvertiseReviveCancel
    {
        foreach (Transform child in gameObject.transform)
        {
            Destroy(child.gameObject);
        }
    }
}
