using UnityEngine;

/// <summary>
/// Waits until StartAI, then chases that diver during play; each time it is within hitDistance of a
/// diver it takes a heart, which super armor limits to one per superArmorTime.
/// </summary>
public class MonsterBoss : MonoBehaviour
{
    public static MonsterBoss instance { get; private set; }
    public float speed = 30f;
    public float hitDistance = 80f;
    private PlayerController mTarget;

    void Awake()
    {
        instance = this;
    }

    public void StartAI(PlayerController target)
    {
        mTarget = target;
    }

    void Update()
    {
        if (mTarget == null || GameManager.currentState != GAME_STATE.IngamePlay)
            return;

        Vector3 diff = mTarget.transform.position - transform.position;
        float step = speed * Time.deltaTime;
        if (diff.magnitude <= step)
        {
            transform.position = mTarget.transform.position;
        }
        else
        {
            diff.Normalize();
            transform.position += diff * step;
        }

        if (IngameController.instance.IsNearPlayer(transform.position, hitDistance))
        {
            ModuleHeart.instance.MinusHeart();
            EffectManager.instance.ShowEffect(transform);
        }
    }
}
