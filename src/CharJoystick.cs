/*
 * Drives one player's Rigidbody2D velocity each physics step while play is active. The input comes
 * from an on-screen stick while it is held, and from keyboard keys otherwise. OnDownPoint and
 * OnUpPoint set checkstick, which picks the path. On the stick path the ball knob jumps to the
 * nearest touch, and its direction from rest sets the velocity.
 */
using UnityEngine;

public class CharJoystick : MonoBehaviour
{
    public PlayerController targetPlayer;
    public Transform ball;
    public float basicSpeed;
    public float range;
    bool checkstick;
    /// <summary>
    /// Knob's resting local position, captured in Awake and restored by OnUpPoint.
    /// </summary>
    Vector3 initPos;

    void Awake()
    {
        initPos = ball.localPosition;
    }
    private void FixedUpdate()
    {
        if (GameManager.currentState != GAME_STATE.IngamePlay)
            return;

        if (checkstick)
        {
            int i;
            // Picks the touch closest to the knob's current world position, so a second finger
            // elsewhere on screen does not take over the stick.
            Vector3 centerPos = ball.position;
            float dist = float.MaxValue;
            int neerIdx = 0;
            for (i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                float curdist = Vector2.Distance(Camera.main.ScreenToWorldPoint(t.position), centerPos);
                if (curdist < dist)
                {
                    dist = curdist;
                    neerIdx = i;
                }
            }
            // With no touches the loop never runs and neerIdx stays 0, so this return avoids
            // reading a touch that does not exist.
            if (Input.touchCount == 0)
                return;

            Vector2 position = Camera.main.ScreenToWorldPoint(Input.GetTouch(neerIdx).position);
            ball.position = position;
            // Direction is measured in local space from the rest position and normalized. A knob
            // exactly at rest gives a zero vector and so zero velocity. The knob is then set to
            // range along that direction, measured from the parent's origin.
            Vector3 diff = ball.localPosition - initPos;
            diff.Normalize();
            // Speed ignores how far the finger is and is always fixedDeltaTime times basicSpeed,
            // e.g. 0.02 * 500 = 10.
            Vector2 speed = diff * (Time.fixedDeltaTime * basicSpeed);
            ball.localPosition = diff * range;
            targetPlayer.rigid.velocity = speed;
        }
        else
        {
            // Keyboard fallback: player1 uses WASD and any other target uses the arrow keys.
            // Diagonals are not normalized, so W plus D moves about 1.41 times faster than W
            // alone.
            if (targetPlayer == IngameController.instance.player1)
            {
                targetPlayer.rigid.velocity = Vector2.zero;
                Vector2 speed = Vector2.zero;
                if (Input.GetKey(KeyCode.W))
                {
                    speed.y += 1;
                }
                if (Input.GetKey(KeyCode.S))
                {
                    speed.y -= 1;
                }
                if (Input.GetKey(KeyCode.A))
                {
                    speed.x -= 1;
                }
                if (Input.GetKey(KeyCode.D))
                {
                    speed.x += 1;
                }
                targetPlayer.rigid.velocity = speed * (Time.fixedDeltaTime * basicSpeed);
            }
            else
            {
                Vector2 speed = Vector2.zero;
                if (Input.GetKey(KeyCode.UpArrow))
                {
                    speed.y += 1;
                }
                if (Input.GetKey(KeyCode.DownArrow))
                {
                    speed.y -= 1;
                }
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    speed.x -= 1;
                }
                if (Input.GetKey(KeyCode.RightArrow))
                {
                    speed.x += 1;
                }
                targetPlayer.rigid.velocity = speed * (Time.fixedDeltaTime * basicSpeed);
            }
        }
    }
    public void OnDownPoint()
    {
        checkstick = true;
    }
    public void OnUpPoint()
    {
        checkstick = false;
        ball.localPosition = initPos;
    }
}
