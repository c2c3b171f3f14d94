/*
 * Moves a monster across a horizontal band each frame and reports when it leaves the far edge.
 * OnEnable picks a random speed, direction and height and places the object at the opposite edge.
 * Update calls move, which either advances it by moveType or, once x passes ±450, deactivates it
 * and raises OnMoveEndCallback. Shaking adds a vertical zigzag, and Tracking turns toward the
 * nearer of two player transforms and moves forward. Tracking-type monsters move only while
 * OnTriggerStay2D fires, and Boss-type ones only after BossDelay seconds.
 */
using System;
using UnityEngine;

//몬스터의 종류에 따라 움직임이 다른 클래스
public class MonsterMove : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every monster; it is raised after the object is already
    /// deactivated, with that monster as the argument.
    /// </summary>
    public static Action<MonsterMove> OnMoveEndCallback;    //몬스터 이동 완료 콜백

    public float speed = 5f;

    public enum moveDir
    {
        right,
        left,
    }

    public enum moveType
    {
        none,
        Shaking,
        Tracking,
        Boss,
    }

    public float initPosition;  //랜덤값을 받을 변수
    /// <summary>
    /// Counts down from shakeRange; while positive the monster rises, then it falls until it drops
    /// below -shakeRange and is reset.
    /// </summary>
    private float shake;    //흔들림 변수
    private float bossTime;
    public float shakeRange = 20f;  //진폭
    public float shakeSpeed = 50f;  //흔들림의 세기
    public float trackRange = 350f; //대각선 범위
    public float trackSpeed = 100f; //대각선 이동속도
    public bool isTracking;
    public Transform targetPlayer1Pos;
    public Transform targetPlayer2Pos;   //타겟 위치
    public float BossDelay = 5f;         //보스타입 추적 딜레이

    CircleCollider2D track;
    Transform tr;
    public moveDir imoveDir = moveDir.right;
    public moveType imoveType = moveType.none;

    /// <summary>
    /// Half-width of the band, used both as the spawn x and as the despawn threshold.
    /// </summary>
    private const float initPosX = 450f;

    private void Awake()
    {
        tr = gameObject.GetComponent<Transform>();
        shake = shakeRange;

        // Runs once per object, so the collider is added only on the first activation;
        // OnTriggerStay2D depends on it.
        if (imoveType == moveType.Tracking)
        {
            gameObject.AddComponent<CircleCollider2D>();
        }

    }

    void OnEnable()
    {
        speed = UnityEngine.Random.Range(100f, 200f);
        // Range(0, 2) on ints excludes 2, so this gives 0 (right) or 1 (left).
        imoveDir = (moveDir)UnityEngine.Random.Range(0, 2);
        initPosition = UnityEngine.Random.Range(-550f, 550f);
        // Reset on every activation so a reused Boss waits the full BossDelay again.
        bossTime = 0;

        // A left-moving monster starts at x = 450 and despawns below -450; a right-moving one does
        // the reverse.
        tr.localPosition = new Vector2((imoveDir == moveDir.left) ? initPosX : -initPosX, initPosition);

    }
    void Update()
    {
        move();
    }

    void move()
    {
        if (imoveDir == moveDir.right)
        {
            // The bound is checked before moving, so the monster is hidden on the frame after it
            // crosses 450.
            if (tr.localPosition.x > initPosX)
            {
                Hide();

                if (OnMoveEndCallback != null)
                {
                    OnMoveEndCallback(this); //몬스터 이동끝 콜백 이벤트 함수 호출
                }
            }

            else
            {
                switch (imoveType)
                {
                    case moveType.none:
                        tr.Translate(Vector3.right * Time.deltaTime * speed);
                        break;
                    case moveType.Shaking:
                        tr.Translate(Vector3.right * Time.deltaTime * speed);
                        Shaking();
                        break;
                    case moveType.Tracking:
                        // Nothing moves here; Tracking runs only from OnTriggerStay2D once this
                        // flag is set.
                        isTracking = true;                      
                        break;
                    case moveType.Boss:
                        // With BossDelay 5, nothing moves for 5 seconds, then Tracking runs every
                        // frame because bossTime keeps growing.
                        bossTime += Time.deltaTime;
                        if (bossTime >= BossDelay)
                            Tracking();
                        break;
                }
            }
        }

        else
        {
            if (tr.localPosition.x < -initPosX)
            {
                Hide();

                if (OnMoveEndCallback != null)
                {
                    OnMoveEndCallback(this); //몬스터 이동끝 콜백 이벤트 함수 호출
                }
            }

            else
            {

                switch (imoveType)
                {
                    case moveType.none:
                        tr.Translate(Vector3.left * Time.deltaTime * speed);
                        break;
                    case moveType.Shaking:
                        tr.Translate(Vector3.left * Time.deltaTime * speed);
                        Shaking();
                        break;
                    case moveType.Tracking:
                        isTracking = true;
                        break;
                    case moveType.Boss:
                        bossTime += Time.deltaTime;
                        if (bossTime >= BossDelay)
                            Tracking();
                        break;
                }

            }
        }
    }

    void Shaking()
    {
        // With range 20 and speed 50, the monster rises 20 units in 0.4 s, then falls 20 units in
        // 0.4 s, then repeats.
        if (shake > 0)
        {
            tr.Translate(Vector3.up * Time.deltaTime * shakeSpeed);
            shake -= Time.deltaTime * shakeSpeed;
        }

        else
        {
            tr.Translate(Vector3.down * Time.deltaTime * shakeSpeed);
            shake -= Time.deltaTime * shakeSpeed;

            if (shake < -shakeRange)
            {
                shake = shakeRange;
            }
        }
    }

    void Tracking()
    {
        Vector3 targetDir1 = targetPlayer1Pos.position - tr.position;   //타겟 방향 벡터
        Vector3 targetDir2 = targetPlayer2Pos.position - tr.position;   //타겟 방향 벡터

        // Squared lengths avoid a square root; on a tie the second player is chosen.
        if (targetDir1.sqrMagnitude < targetDir2.sqrMagnitude)
        {
            Quaternion targetRot = Quaternion.LookRotation(targetDir1);                         //타겟 방향 Quaternion
            // A factor of 10 × deltaTime is about 0.17 at 60 fps, so each frame turns through
            // about a sixth of the remaining angle.
            Quaternion newRot = Quaternion.Slerp(transform.rotation, targetRot, 10 * Time.deltaTime); //몬스터 회전 보간 로테이션
            transform.rotation = newRot;                                                        //몬스터의 회전 값에 넣어줌

            // LookRotation aims the local z-axis at the target, so moving forward along local z
            // heads toward it.
            transform.Translate(Vector3.forward * trackSpeed * Time.deltaTime);
        }

        else
        {
            Quaternion targetRot = Quaternion.LookRotation(targetDir2);                         //타겟 방향 Quaternion
            Quaternion newRot = Quaternion.Slerp(transform.rotation, targetRot, 10 * Time.deltaTime); //몬스터 회전 보간 로테이션
            transform.rotation = newRot;                                                        //몬스터의 회전 값에 넣어줌

            transform.Translate(Vector3.forward * trackSpeed * Time.deltaTime);
        } 
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called for each physics step while the contact lasts, so tracking stops when the overlap
    /// ends.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
        if (isTracking == true)
        {
            Tracking();
        }
    }
    public void DelayTracking()
    {
        // Invoke finds the private Tracking by name and runs it once after BossDelay × 5 seconds,
        // which is 25 s by default.
        Invoke("Tracking", BossDelay * 5f);
    }

}
