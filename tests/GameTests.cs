/*
 * Plays the whole game scene through Program and PlayerLoop and checks it by object names, world
 * positions, clip names, hearts, score and GameManager state. Each test gets a fresh scene from
 * the constructor. Run, Hold and Drag advance time, Click and Execute act as a player or host
 * would, and the helpers read state back by name. Dive and TakeTreasure are shared routes into
 * stage 1 play and on to the point where the dive has turned upward.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs, through the example's scene and loop.
/// </summary>
public class GameTests
{
    /// <summary>
    /// GameManager's fields and Time.timeScale are static and outlive a test, so they are reset
    /// before Program.Start; otherwise a paused or upward dive would carry into the next test.
    /// </summary>
    public GameTests()
    {
        GameManager.currentState = GAME_STATE.Ready;
        GameManager.currentDirect = PLAY_DIRECT.Down;
        GameManager.isPowerMode = false;
        Time.timeScale = 1f;
        Program.Start();
    }

    static GameObject Find(string name) => PlayerLoop.Find(name);
    static Vector3 Pos(string name) => Find(name).transform.position;
    static Vector3 P1 => Pos("Player1");
    static Vector3 P2 => Pos("Player2");
    /// <summary>
    /// Gives the background clip's name only while it plays, so "none" covers both stopped and
    /// never started; Effect names the last effect clip, playing or not, or null if none was set.
    /// </summary>
    static string Music => SoundManager.instance.bgmSource.isPlaying ? SoundManager.instance.bgmSource.clip.name : "none";
    static string Effect => SoundManager.instance.effectSource.clip?.name;

    static void Click(string name) => Assert.True(Program.Click(Find(name)));

    /// <summary>
    /// Budgets 60 frames per second whatever FrameTime is, checks done before each frame, and
    /// returns without failing when the budget runs out, so callers assert afterwards; 3 seconds
    /// allow at most 180 frames.
    /// </summary>
    static void RunUntil(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++)
            PlayerLoop.Frame(Program.FrameTime);
    }

    /// <summary>
    /// Keeps inactive objects too, so counts include clones that are currently hidden.
    /// </summary>
    static List<MonsterMove> Monsters(string name)
    {
        return PlayerLoop.objects.Where(go => go.name == name).Select(go => go.GetComponent<MonsterMove>()).ToList();
    }

    /// <summary>
    /// Single throws unless exactly one clone is active, so this also fails if none came out within
    /// the 3 seconds.
    /// </summary>
    static MonsterMove Spawned()
    {
        RunUntil(() => Monsters("Monster1(Clone)").Any(m => m.gameObject.activeSelf), 3f);
        return Monsters("Monster1(Clone)").Single(m => m.gameObject.activeSelf);
    }

    /// <summary>
    /// Uses the first test's timings: 1.1 seconds for the title to appear, 1 for the description to
    /// fade in, and 5 to cover the 2.4 + 2.5 before play begins.
    /// </summary>
    static void Dive(int stage)
    {
        Program.Run(1.1f);
        Click("StartButton");
        Program.Run(1f);
        Click("NextButton");
        Click("Stage" + stage + "Button");
        Program.Run(5f);
    }

    /// <summary>
    /// 42 seconds of S reach the bottom, where the scrolling test finds Stage1 near y 3840; a
    /// second of D then moves player 1 right, after which the treasure test expects the dive to
    /// point up.
    /// </summary>
    static void TakeTreasure()
    {
        Program.Hold(KeyCode.S, 42f);
        Program.Hold(KeyCode.D, 1f);
    }

    [Fact]
    public void TitleLeadsThroughDescriptionAndSelectIntoTheDive()
    {
        // Silent at 0.9 seconds and playing BGM_Main at 1.1, so the music starts in that window.
        Program.Run(0.9f);
        Assert.Equal("none", Music);
        Program.Run(0.2f);
        Assert.Equal("BGM_Main", Music);
        Assert.True(Find("TitleUI").activeSelf);
        Click("StartButton");
        Program.Run(1f);
        Assert.Equal(1f, Find("DescPanel").GetComponent<CanvasGroup>().alpha);
        Click("NextButton");
        Assert.False(Find("DescPanel").activeSelf);
        Assert.True(Find("SelectStage").activeSelf);
        // Stage2 starts one screen below at y -1280 and is in place within 2.4 seconds; play
        // begins only during the next 2.5.
        Click("Stage2Button");
        Assert.False(Find("Stage1").activeSelf);
        Assert.Equal(-1280f, Pos("Stage2").y);
        Program.Run(2.4f);
        Assert.Equal(0f, Pos("Stage2").y);
        Assert.NotEqual(GAME_STATE.IngamePlay, GameManager.currentState);
        Program.Run(2.5f);
        Assert.Equal(GAME_STATE.IngamePlay, GameManager.currentState);
        Assert.InRange(P1.y, 100f, 200f);
        Assert.InRange(P2.y, 100f, 200f);
        Assert.All(new[] { "Hearts", "PauseButton", "Stick1", "Stick2", "Splash2" }, name => Assert.True(Find(name).activeSelf));
        Assert.False(Find("TitleUI").activeSelf);
    }

    [Fact]
    public void KeysAndSticksSteerTheirOwnDiver()
    {
        Dive(1);
        Vector3 p1 = P1, p2 = P2;
        // Half a second of a key moves a diver about 200 units, about 400 per second, and each key
        // set moves only its own diver.
        Program.Hold(KeyCode.D, 0.5f);
        Assert.InRange(P1.x - p1.x, 190f, 210f);
        Assert.Equal(p2.x, P2.x);
        Program.Hold(KeyCode.LeftArrow, 0.5f);
        Assert.InRange(p2.x - P2.x, 190f, 210f);

        p1 = P1;
        // The stick is pulled 100 left and 100 up; 200 units along a 45 degree line give about 141
        // each way, inside both ranges, and the ball is back at the stick's centre afterwards.
        Program.Drag(Find("Stick1"), Pos("Stick1") + new Vector3(-100, 100, 0), 0.5f);
        Assert.InRange(p1.x - P1.x, 130f, 150f);
        Assert.InRange(P1.y - p1.y, 120f, 150f);
        Assert.Equal(Vector3.zero, Find("Stick1Ball").transform.localPosition);
    }

    [Fact]
    public void HoldingDownScrollsToTheBottomWithDiversAndMarkersOnScreen()
    {
        Dive(1);
        Program.Hold(KeyCode.S, 42f);
        // Both divers stay within 580 of the centre, and the crown sits 170 above player 1 and the
        // indicator 100 above player 2, each to within 10.
        Assert.InRange(Pos("Stage1").y, 3838f, 3842f);
        foreach (Vector3 diver in new[] { P1, P2 })
            Assert.InRange(diver.y, -580f, 580f);
        Assert.True(Vector2.Distance(Pos("Crown1"), P1 + new Vector3(0, 170, 0)) < 10);
        Assert.True(Vector2.Distance(Pos("Indicator2"), P2 + new Vector3(0, 100, 0)) < 10);
    }

    [Fact]
    public void MonstersComeOutInTurnMoveByTypeAndGoBack()
    {
        // Precision 0 compares after rounding both values to whole numbers, so x must change by
        // speed × 0.5 while y stays fixed.
        MonsterMove mob = Spawned();
        List<MonsterMove> mobs = Monsters("Monster1(Clone)");
        Vector3 start = mob.transform.localPosition;
        Program.Run(0.5f);
        Assert.Equal(start.y, mob.transform.localPosition.y);
        Assert.Equal(mob.speed * 0.5f, Math.Abs(mob.transform.localPosition.x - start.x), 0);
        Program.Run(60f);
        Assert.Equal(10, Monsters("Monster1(Clone)").Count);
        Assert.Contains(mobs, m => !m.gameObject.activeSelf);

        // Restarting with the prefab's moveType changed makes new clones copy it, since
        // Instantiate copies component fields.
        Program.Start();
        Find("Monster1").GetComponent<MonsterMove>().imoveType = MonsterMove.moveType.Shaking;
        mob = Spawned();
        start = mob.transform.localPosition;
        // Shaking rises about 20 in 0.4 seconds and is back at its start height at 0.8, while x
        // keeps moving at speed.
        Program.Run(0.4f);
        Assert.InRange(mob.transform.localPosition.y - start.y, 19f, 21f);
        Program.Run(0.4f);
        Assert.InRange(mob.transform.localPosition.y - start.y, -1f, 1f);
        Assert.Equal(mob.speed * 0.8f, Math.Abs(mob.transform.localPosition.x - start.x), 0);

        Program.Start();
        // Tracking stays still until placed 40 to the right of player 1, then closes to within 10
        // in half a second.
        Find("Monster1").GetComponent<MonsterMove>().imoveType = MonsterMove.moveType.Tracking;
        mob = Spawned();
        start = mob.transform.position;
        Program.Run(0.5f);
        Assert.Equal(start, mob.transform.position);
        mob.transform.position = P1 + new Vector3(40, 0, 0);
        Program.Run(0.5f);
        Assert.True(Vector2.Distance(mob.transform.position, P1) < 10);

        Program.Start();
        Find("Monster1").GetComponent<MonsterMove>().imoveType = MonsterMove.moveType.Boss;
        mob = Spawned();
        start = mob.transform.position;
        // The second at time scale 0 adds no waiting, so the boss is still where it spawned after
        // 4.9 scaled seconds; then it moves under 2 units a frame and ends elsewhere.
        Time.timeScale = 0f;
        Program.Run(1f);
        Time.timeScale = 1f;
        Program.Run(4.9f);
        Assert.Equal(start, mob.transform.position);
        for (int i = 0; i < 30; i++)
        {
            Vector3 before = mob.transform.position;
            Program.Run(Program.FrameTime);
            Assert.True(Vector2.Distance(before, mob.transform.position) < 2);
        }
        Assert.NotEqual(start, mob.transform.position);
    }

    [Fact]
    public void TreasureTurnsTheDiveUpAndSetsTheBossOnItsHolder()
    {
        Dive(1);
        TakeTreasure();
        // Only player 1 gets the crown and the treasure music; within a second the Dark overlay is
        // opaque and the boss is 25 to 35 units nearer.
        Assert.Equal(PLAY_DIRECT.Up, GameManager.currentDirect);
        Assert.True(Find("Crown1").activeSelf);
        Assert.False(Find("Crown2").activeSelf);
        Assert.Equal("with_T", Find("SpineUp").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName);
        Assert.Equal(("BGM_Treasure", "Treasure"), (Music, Effect));
        float distance = Vector2.Distance(Pos("Boss"), P1);
        Program.Run(1f);
        Assert.Equal(1f, Find("Dark").GetComponent<CanvasGroup>().alpha);
        Assert.InRange(distance - Vector2.Distance(Pos("Boss"), P1), 25f, 35f);
    }

    [Fact]
    public void TheBossCostsAHeartPerSuperArmorTimeUntilGameOver()
    {
        Dive(1);
        TakeTreasure();
        // After the first hit the next one comes after more than 0.4 and at most 0.6 seconds, and
        // hits go on until 0 hearts end the game.
        RunUntil(() => ModuleHeart.instance.heartCount < 5, 40f);
        Assert.Equal(4, ModuleHeart.instance.heartCount);
        Program.Run(0.4f);
        Assert.Equal(4, ModuleHeart.instance.heartCount);
        Program.Run(0.2f);
        Assert.Equal(3, ModuleHeart.instance.heartCount);
        RunUntil(() => GameManager.currentState == GAME_STATE.IngameEnd, 5f);
        Assert.Equal(0, ModuleHeart.instance.heartCount);
        Assert.True(Find("GameOverPanel").activeSelf);
        Assert.Equal(("none", "GameOver"), (Music, Effect));
        ModuleHeart.instance.ResetHeart();
        ModuleHeart.instance.MinusHeart();
        Assert.Equal(4, ModuleHeart.instance.heartCount);
        Click("HomeButton");
        Program.Run(1.1f);
        Assert.True(Find("TitleUI").activeSelf);
        Assert.False(Find("GameOverPanel").activeSelf);
    }

    [Fact]
    public void StarScoresAndSpeedUpTriplesTimeForEightSeconds()
    {
        Dive(1);
        // A then S carry player 1 onto Star1, worth 25; the star hides and its text sits 5 above
        // it.
        Program.Hold(KeyCode.A, 0.4f);
        Program.Hold(KeyCode.S, 0.4f);
        Assert.Equal(25, IngameController.instance.score);
        Assert.False(Find("Star1").activeSelf);
        Assert.Equal(Pos("Star1").y + 5, Pos("StarText1").y);

        // After 2.6 more seconds the time scale is still 3 and after 2.7 it is back to 1; at
        // triple speed that is 7.8 and 8.1 scaled seconds, either side of eight.
        Program.Hold(KeyCode.RightArrow, 0.4f);
        Input.SetKey(KeyCode.DownArrow, true);
        RunUntil(() => Time.timeScale == 3f, 1f);
        Input.SetKey(KeyCode.DownArrow, false);
        Program.Run(2.6f);
        Assert.Equal(3f, Time.timeScale);
        Program.Run(0.1f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheBoatClearsTheStageOnlyOnTheWayUp()
    {
        Dive(1);
        Program.Hold(KeyCode.W, 1f);
        Assert.True(Vector2.Distance(P1, Pos("Boat1")) < 200);
        Assert.False(Find("Clear").activeSelf);
        TakeTreasure();
        // Only after the treasure does reaching the boat clear; the time shows as two numbers
        // around a colon and the score is 0, as no star was taken.
        Program.Hold(KeyCode.A, 0.75f);
        Program.Hold(KeyCode.W, 40f);
        Assert.True(Find("Clear").activeSelf);
        Assert.Equal(GAME_STATE.Title, GameManager.currentState);
        Assert.Matches(@"^\d+ : \d+$", Find("ClearTime").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("0", Find("ClearScore").GetComponent<UnityEngine.UI.Text>().text);
        Click("TitleButton");
        Program.Run(1.1f);
        Assert.True(Find("TitleUI").activeSelf);
        Assert.False(Find("Clear").activeSelf);
    }

    [Fact]
    public void PauseStopsDiversAndMonstersUntilPressedAgain()
    {
        Dive(1);
        Click("PauseButton");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Find("PausePanel").activeSelf);
        Vector3 p1 = P1;
        MonsterMove mob = Monsters("Monster1(Clone)").First(m => m.gameObject.activeSelf);
        Vector3 mobPos = mob.transform.position;
        Program.Hold(KeyCode.D, 1f);
        Assert.Equal((p1, mobPos), (P1, mob.transform.position));
        Click("PauseButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("PausePanel").activeSelf);
        Program.Hold(KeyCode.D, 0.5f);
        Assert.True(P1.x > p1.x + 150);
    }

    [Fact]
    public void TheInterstitialIsShownWhenTheSceneStarts()
    {
        // The interstitial shows only through Debug.Log, which the stub writes to standard error,
        // so the stream is captured and restored in finally even if Run throws.
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            Program.Run(0.1f);
        }
        finally
        {
            Console.SetError(error);
        }
        Assert.Contains(" shown", log.ToString());
    }

    [Fact]
    public void DebugKeysChangeMaskPowerHeartsAndTime()
    {
        Dive(1);
        Program.Execute("press P");
        Assert.Equal(400f, ModuleDark.instance.rectMask.sizeDelta.x);
        Program.Execute("press O");
        Assert.Equal(300f, ModuleDark.instance.maskSize);
        Program.Execute("press L");
        ModuleHeart.instance.MinusHeart();
        Assert.Equal(5, ModuleHeart.instance.heartCount);
        Program.Execute("press K");
        ModuleHeart.instance.MinusHeart();
        Assert.Equal(4, ModuleHeart.instance.heartCount);
        Program.Execute("press H");
        Assert.Equal(5, ModuleHeart.instance.heartCount);
        Program.Execute("press I");
        Assert.Equal(3f, Time.timeScale);
        Program.Execute("press U");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CreditsTitleClosesCreditsAndCommandsSayWhatTheyCannotDo()
    {
        Program.Run(1.1f);
        Click("CreditButton");
        Assert.True(Find("Credits").activeSelf);
        Click("CreditTitle");
        Assert.False(Find("Credits").activeSelf);

        // Execute answers in text: an unknown verb is named alone, unreadable arguments give
        // "cannot read:" with the command, and wait returns a status beginning with the state.
        Assert.Equal("unknown command: fly", Program.Execute("fly 2"));
        Assert.StartsWith("cannot read: show Nobody", Program.Execute("show Nobody"));
        Assert.StartsWith("cannot read: hold Q", Program.Execute("hold Q 1"));
        Assert.Equal("CreditTitle is not shown", Program.Execute("click CreditTitle"));
        Assert.StartsWith("state=Ready ", Program.Execute("wait 0.1"));
    }
}
