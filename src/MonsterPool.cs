/*
 * Preloads ten monsters under this object, then activates one from the pool every appearTime
 * seconds, without end and whatever the game state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterPool : MonoBehaviour
{
    public MonsterMove mobPrefab;
    public float appearTime = 0.5f;
    public UnityObjectPool<MonsterMove> monsterPool = new UnityObjectPool<MonsterMove>();

    void Start()
    {
        // The static callback lets a finished monster return itself to this pool. If several
        // MonsterPools exist, the last one to start receives them all.
        MonsterMove.OnMoveEndCallback = monsterPool.Return;
        monsterPool.Load(mobPrefab, 10, InitMob);
        StartCoroutine(MobAppearProcess());
    }

    void InitMob(MonsterMove item)
    {
        item.transform.SetParent(transform);
    }

    IEnumerator MobAppearProcess()
    {
        while (true)
        {
            yield return new WaitForSeconds(appearTime);
            MonsterMove mob = monsterPool.Request();
            mob.gameObject.SetActive(true);
        }
    }
}
