/*
 * Preloads ten effect objects parented under this object and places one at a given transform on
 * request.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public static EffectManager instance { get; private set; }
    public GameObject prefab;
    UnityObjectPool<GameObject> pool = new UnityObjectPool<GameObject>();

    void Awake()
    {
        instance = this;
        pool.Load(prefab, 10, (GameObject item) =>
        {
            item.transform.SetParent(transform);
        });
    }

    public void ShowEffect(Transform trn)
    {
        // The object is positioned before it is activated, so it appears at the new spot rather
        // than its previous one.
        GameObject newEffect = pool.Request();
        newEffect.transform.position = trn.position;
        newEffect.SetActive(true);
    }
}
