/*
 * Runs a stage: the intro drop, scrolling the active stage as players near an edge, keeping
 * markers over the players, and switching from descending to ascending. Shared state lives in
 * GameManager statics. TitleController calls SetStage and then DownPlay, TreasureBox calls UpPlay
 * and UnitBoat calls SetNextStage. Per-frame work runs only while the state is IngamePlay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class IngameController : MonoBehaviour
{
    public static IngameController instance { get; private set; }
    public GameObject goDark;
    public GameObject goClear;
    public GameObject goJoystick1;
    public GameObject goJoystick2;
    public GameObject goUpArrow;
    public GameObject goPause;
    public RectTransform rectP1;
    public RectTransform rectP2;
    public RectTransform rectDark;
    public RectTransform rectShipCover;
    public WaterEffect waterEffect1;
    public WaterEffect waterEffect2;
    public PausePanel pausePanel;

    public PlayerController player1;
    public PlayerController player2;
    public bool hasPlayer1;

    public List<RectTransform> stageList = new List<RectTransform>();
    public float scrollTime = 20f;
    public float basicSpeed = 1.0f;
    public float scrollOffset = 400f;
    private float gravity = 30f;

    /// <summary>
    /// Indexes stageList with the shared stage number, so that number must be a valid index
    /// whenever this is read.
    /// </summary>
    public RectTransform curStage
    {
        get { return stageList[GameManager.currentStageNumber]; }
    }
    private int mScore;
    /// <summary>
    /// Half-extents players may move within: a 720x1280 area minus the player's size. Move clamps
    /// to these values.
    /// </summary>
    private float mMaxPosX;
    private float mMaxPosY;
    private bool isScroll;
    public bool check = false;
    public System.Diagnostics.Stopwatch timer = new System.Diagnostics.Stopwatch();
    private Vector3 vectCrown = new Vector3(0, 170, 0);
    private Vector3 vectIndicator = new Vector3(0, 100, 0);
    private Vector3 vectDamage = new Vector3(20, 20, 0);
    
    public GameObject crown1;
    public GameObject crown2;
    public GameObject indicator1;
    public GameObject indicator2;

    public Text timer_txt;
    public int score = 0;
    public Text score_txt;
    public Text ingameScore;

    void Awake()
    {
        instance = this;
        timer_txt.GetComponent<Text>().text = "00";
        score_txt.GetComponent<Text>().text = "000";
        // For example, a player 100 wide and 100 tall gets limits of ±310 on x and ±590 on y.
        mMaxPosX = (720 - player1.rectTrn.sizeDelta.x) * 0.5f;
        mMaxPosY = (1280 - player1.rectTrn.sizeDelta.y) * 0.5f;

    }
    
    void FixedUpdate()
    {
        if (GameManager.currentState != GAME_STATE.IngamePlay)
            return;

        // Setting check stops marker following without leaving the play state.
        if (check)
            return;

        FollowIndicator();
    }

    public void OnClickPause()
    {
        pausePanel.OnClickPause();
    }

    public void FollowIndicator()
    {
        crown1.transform.position = player1.transform.position + vectCrown;
        crown2.transform.position = player2.transform.position + vectCrown;
        indicator1.transform.position = player1.transform.position + vectIndicator;
        indicator2.transform.position = player2.transform.position + vectIndicator;
    }

    public void DownPlay()
    {
        StartCoroutine(IntroProcess());
    }

    /// <summary>
    /// Timed intro that places both players and the ship cover and drops the players 200 units, 0.2
    /// s apart. It then plays splash effects, enables gravity and switches to IngamePlay. The state
    /// change comes last, so scrolling and joystick input stay off until the sequence ends.
    /// </summary>
    IEnumerator IntroProcess()
    {
        yield return SUtil.GetYieldSec(1.0f);
        rectP1.anchoredPosition = new Vector2(-87, 376);
        rectP2.anchoredPosition = new Vector2(100, 376);
        rectShipCover.anchoredPosition = new Vector2(0, -944.5f);
        rectP1.DOAnchorPosY(-200, 0.8f).SetRelative().SetEase(Ease.InBack);
        rectP2.DOAnchorPosY(-200, 0.8f).SetRelative().SetEase(Ease.InBack).SetDelay(0.2f);

        yield return SUtil.GetYieldSec(0.2f);
        player1.ChangeAnim(PLAY_DIRECT.Down);
        yield return SUtil.GetYieldSec(0.2f);
        player2.ChangeAnim(PLAY_DIRECT.Down);
        rectShipCover.gameObject.SetActive(false);

        SoundManager.instance.Play(MUSIC_TYPE.Drop);        
        yield return SUtil.GetYieldSec(0.25f);
        waterEffect1.Play();        
        yield return SUtil.GetYieldSec(0.3f);
        waterEffect2.Play();
        timer.Start();
        player1.rigid.gravityScale = 100f;
        player2.rigid.gravityScale = 100f;

        GameManager.currentDirect = PLAY_DIRECT.Down;
        GameManager.currentState = GAME_STATE.IngamePlay;

        player1.ToggleIndicator(true);
        player2.ToggleIndicator(true);
        // The heart panel, pause button and joysticks are shown only here, once play begins.
        ModuleHeart.instance.gameObject.SetActive(true);
        ModuleHeart.instance.heartPlus.SetActive(true);
        goPause.SetActive(true);
        goJoystick1.SetActive(true);
        goJoystick2.SetActive(true);

    }

    public void UpPlay()
    {
        // The boss gets the treasure holder as its AI target, so hasPlayer1 must be set before
        // this call.
        if (MonsterBoss.instance != null)
        {
            MonsterBoss.instance.StartAI(hasPlayer1 ? player1 : player2);
        }
        StartCoroutine(UpArrowProcess());
        GameManager.currentDirect = PLAY_DIRECT.Up;
        goDark.SetActive(true);
        StartCoroutine(DarkSet());
    }

    IEnumerator UpArrowProcess()
    {
        for(int i = 0; i < 4; i++)
        {
            goUpArrow.SetActive(true);
            yield return SUtil.GetYieldSec(0.2f);
            goUpArrow.SetActive(false);
            yield return SUtil.GetYieldSec(0.2f);
        }
        goUpArrow.SetActive(true);
        yield return SUtil.GetYieldSec(2f);
        goUpArrow.SetActive(false);
    }

    /// <summary>
    /// Chooses its target once, then copies that rect's position into the darkness mask every
    /// frame. The loop has no exit, so it runs until this object is disabled or destroyed.
    /// </summary>
    IEnumerator DarkSet()
    {
        RectTransform targetPlayer = hasPlayer1 ? rectP2 : rectP1;
        while(true)
        {
            yield return null;
            rectDark.anchoredPosition = targetPlayer.anchoredPosition;
        }
    }

    /// <summary>
    /// Clamps pos to the limit box before moving; e.g. with limits of ±590, a y of 620 becomes 590.
    /// </summary>
    void Move(PlayerController player, Vector2 pos)
    {
        if(pos.x > mMaxPosX)
        {
            pos.x = mMaxPosX;
        }
        if(pos.x < -mMaxPosX)
        {
            pos.x = -mMaxPosX;
        }
        if(pos.y > mMaxPosY)
        {
            pos.y = mMaxPosY;
        }
        if(pos.y < -mMaxPosY)
        {
            pos.y = -mMaxPosY;
        }
        player.Move(pos);
    }

    void LateUpdate()
    {
        if (GameManager.currentState != GAME_STATE.IngamePlay)
            return;

        // Scroll step is 100 units per second, about 1.67 per frame at 60 fps.
        float offset = 100 * Time.deltaTime;
        if (GameManager.currentDirect == PLAY_DIRECT.Down)
        {
            // Scrolling starts when either player comes within scrollOffset of the bottom limit.
            // For example, -590 + 400 = -190, so any player at y ≤ -190 triggers it.
            float posOfset = -mMaxPosY + scrollOffset;
            isScroll = player1.GetPosY() <= posOfset || player2.GetPosY() <= posOfset;
            if (!isScroll)
                return;

            // The check runs before the step, so the stage can pass 3840 by one step before it is
            // pulled back on the next frame.
            if (curStage.anchoredPosition.y > 3840f)
            {
                curStage.anchoredPosition = new Vector2(curStage.anchoredPosition.x, 3840f);
                isScroll = false;
                return;
            }

            // Stage and players shift by the same amount, so the players keep their place on the
            // stage; Move then clamps them.
            curStage.anchoredPosition = curStage.anchoredPosition.AddPosY(offset);
            Move(player1, player1.rectTrn.anchoredPosition.AddPosY(offset));
            Move(player2, player2.rectTrn.anchoredPosition.AddPosY(offset));
        }
        else
        {
            // Ascending mirrors this: a player above 590 - 400 = 190 scrolls the stage back down
            // until it reaches 0.
            float posOfset = mMaxPosY - scrollOffset;
            isScroll = player1.GetPosY() > posOfset || player2.GetPosY() > posOfset;
            if (!isScroll)
                return;

            if (curStage.anchoredPosition.y < 0)
            {
                curStage.anchoredPosition = new Vector2(curStage.anchoredPosition.x, 0);
                isScroll = false;
                return;
            }

            curStage.anchoredPosition = curStage.anchoredPosition.AddPosY(-offset);
            Move(player1, player1.rectTrn.anchoredPosition.AddPosY(-offset));
            Move(player2, player2.rectTrn.anchoredPosition.AddPosY(-offset));
        }
    }

    public void UpdateAnim()
    {
        player1.UpdateAnim();
        player2.UpdateAnim();
    }

    /// <summary>
    /// Compares the world positions of the players' rects and returns true if either player is
    /// within distance.
    /// </summary>
    public bool IsNearPlayer(Vector2 pos, float distance)
    {
        float dist1 = Vector2.Distance(rectP1.position, pos);
        float dist2 = Vector2.Distance(rectP2.position, pos);
        return dist1 <= distance || dist2 <= distance;
    }

    /// <summary>
    /// Resets the stage number to 0 and sets the state to Title, which stops the play loops. It
    /// then shows the clear panel with the time and score.
    /// </summary>
    public void SetNextStage()
    {
        GameManager.currentStageNumber = 0;
        GameManager.currentDirect = PLAY_DIRECT.Down;
        GameManager.currentState = GAME_STATE.Title;
        goClear.SetActive(true);
        timer.Stop();
        TimeSpan t = timer.Elapsed;
        // Not zero-padded: 65 s shows as 1 : 5.
        timer_txt.text = t.Minutes.ToString() + " : " + t.Seconds.ToString();
        score_txt.text = score.ToString();
    }

    /// <summary>
    /// Shows only the chosen stage. With isInit the stage starts at y -1280, and TitleController
    /// scrolls it up by 1280 to reach 0.
    /// </summary>
    public void SetStage(int stageNum, bool isInit=false)
    {
        GameManager.currentStageNumber = stageNum;
        for(int i = 0; i < stageList.Count; i++)
        {
            stageList[i].gameObject.SetActive(stageNum == i);
        }
        curStage.anchoredPosition = new Vector2(0, isInit ? -1280 : 0);
    }

    public void GoTitle()
    {
        SceneManager.LoadScene(0);
    }
}
