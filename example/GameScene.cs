/*
 * Builds the whole object tree in code: a camera, a SoundManager with two AudioSources and one
 * clip per MUSIC_TYPE, and under one Canvas root the title and credit screens, the two divers and
 * two stages, and the dark, heart, game-over, fade, effect and develop modules. Make places each
 * object at a local position and sets its active flag last. Rect, Circle, Button, Diver, Stage and
 * Stick build on Make to add components and hook button events to the scripts' methods. Objects
 * that a later call reads must be made first, such as the crowns and indicators before Diver, and
 * both players before Stage and Stick. Program.Start registers Build as scene 0 and loads it.
 */
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds scene 0, the game's one scene, and fills each script's fields as the
/// editor would. Art and sound are blank placeholders.
/// </summary>
public static class GameScene
{
    public const float DiverSpeed = 20000f;

    public static void Build()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.bgmSource = sound.gameObject.AddComponent<AudioSource>();
        sound.effectSource = sound.gameObject.AddComponent<AudioSource>();
        // Enum.GetValues returns the members in ascending value order, and MUSIC_TYPE runs 0 to 4
        // with no gaps, so clipList[i] is named for the type whose value is i, which is how
        // SoundManager.Play finds it.
        foreach (MUSIC_TYPE type in Enum.GetValues(typeof(MUSIC_TYPE)))
            sound.clipList.Add(new AudioClip { name = type.ToString() });
        Transform canvas = Make("Canvas", null).transform;

        TitleController title = Make("Title", canvas).AddComponent<TitleController>();
        title.rectBackGround = Rect("Background", title.transform);
        // Starts inactive, as does every object made with active false; the title panels below
        // hang under it, so hiding it hides them all.
        title.goTitle = Make("TitleUI", title.transform, 0, 0, false);
        title.titleGroup = Make("TitleGroup", title.goTitle.transform).AddComponent<CanvasGroup>();
        // Credits sits under the canvas rather than the title, so it does not depend on goTitle
        // being active; the CreditButton lambda activates it directly.
        GameObject credits = Make("Credits", canvas, 0, 0, false);
        Button(Make("StartButton", title.titleGroup.transform, 0, -200), title.StartGame);
        Button(Make("CreditButton", title.titleGroup.transform, 0, -350), () => credits.SetActive(true));
        CreditController credit = credits.AddComponent<CreditController>();
        credit.credit = credits;
        SUISelector creditTitle = Make("CreditTitle", credits.transform, 0, 400).AddComponent<SUISelector>();
        creditTitle.onClick = new UnityEvent();
        creditTitle.onClick.AddListener(credit.OnClickedTitle);
        title.goDescPanel = Make("DescPanel", title.goTitle.transform, 0, 0, false);
        title.descGroup = title.goDescPanel.AddComponent<CanvasGroup>();
        // DescPanel starts both inactive and at alpha 0; Program.Status lists a panel with a
        // CanvasGroup only when its alpha is above 0, so this one counts as open only once it has
        // faded in.
        title.descGroup.alpha = 0;
        Button(Make("NextButton", title.goDescPanel.transform, 0, -400), title.SelectStage);
        title.goSelectStage = Make("SelectStage", title.goTitle.transform, 0, 0, false);
        title.selectGroup = title.goSelectStage.AddComponent<CanvasGroup>();
        Button(Make("Stage1Button", title.goSelectStage.transform, -150, 0), () => title.PlayStage(0));
        Button(Make("Stage2Button", title.goSelectStage.transform, 150, 0), () => title.PlayStage(1));
        title.goDim = Make("Dim", title.goTitle.transform, 0, 0, false);
        title.goSelectDim = Make("SelectDim", title.goTitle.transform, 0, 0, false);

        IngameController ingame = Make("Ingame", canvas).AddComponent<IngameController>();
        ingame.crown1 = Make("Crown1", canvas, 0, 0, false);
        ingame.crown2 = Make("Crown2", canvas, 0, 0, false);
        ingame.indicator1 = Make("Indicator1", canvas, 0, 0, false);
        ingame.indicator2 = Make("Indicator2", canvas, 0, 0, false);
        // The x values -87 and 100 are the two diver columns; the splashes below use the same x,
        // so each splash lines up with its diver.
        ingame.player1 = Diver("Player1", canvas, -87, ingame.crown1, ingame.indicator1);
        ingame.player2 = Diver("Player2", canvas, 100, ingame.crown2, ingame.indicator2);
        // These are the RectTransforms that Diver stored in rectTrn, so the Diver calls must come
        // first.
        ingame.rectP1 = ingame.player1.rectTrn;
        ingame.rectP2 = ingame.player2.rectTrn;
        ingame.rectShipCover = Rect("ShipCover", canvas, 0, -944.5f - 1280);
        // Added in stage order, so a stage's stageList index is its number minus one; Stage reads
        // ingame.player1 and player2, so both divers must already exist.
        ingame.stageList.Add(Stage(1, canvas, ingame, MonsterMove.moveType.none));
        ingame.stageList.Add(Stage(2, canvas, ingame, MonsterMove.moveType.Shaking));
        ingame.waterEffect1 = Make("Splash1", canvas, -87, 176, false).AddComponent<WaterEffect>();
        ingame.waterEffect2 = Make("Splash2", canvas, 100, 176, false).AddComponent<WaterEffect>();
        ingame.goUpArrow = Make("UpArrow", canvas, 0, 400, false);
        ingame.goJoystick1 = Stick("Stick1", canvas, -200, ingame.player1);
        ingame.goJoystick2 = Stick("Stick2", canvas, 200, ingame.player2);
        ingame.ingameScore = Make("Score", canvas, 0, 600).AddComponent<Text>();
        ingame.pausePanel = Make("PausePanel", canvas, 0, 0, false).AddComponent<PausePanel>();
        ingame.goPause = Button(Make("PauseButton", canvas, 300, 600, false), ingame.OnClickPause);
        ingame.goClear = Make("Clear", canvas, 0, 0, false);
        ingame.timer_txt = Make("ClearTime", ingame.goClear.transform, 0, 100).AddComponent<Text>();
        ingame.score_txt = Make("ClearScore", ingame.goClear.transform, 0, 0).AddComponent<Text>();
        Button(Make("TitleButton", ingame.goClear.transform, 0, -300), ingame.GoTitle);
        // No field keeps the boss; MonsterBoss sets its own instance, and the boss stays idle
        // until StartAI gives it a target.
        Make("Boss", canvas, -300, -1100).AddComponent<MonsterBoss>();

        ModuleDark dark = Make("Dark", canvas).AddComponent<ModuleDark>();
        dark.rectMask = Rect("Mask", dark.transform);
        dark.rectUp = Rect("DarkUp", dark.transform);
        dark.rectDown = Rect("DarkDown", dark.transform);
        dark.rectLeft = Rect("DarkLeft", dark.transform);
        dark.rectRight = Rect("DarkRight", dark.transform);
        dark.group = dark.gameObject.AddComponent<CanvasGroup>();
        dark.group.alpha = 0;
        dark.lightSize = 300;
        ingame.goDark = dark.gameObject;
        ingame.rectDark = (RectTransform)dark.transform;

        // Hearts has no CanvasGroup and starts active, so Program.Status lists it as open from the
        // moment the scene is built.
        ModuleHeart heart = Make("Hearts", canvas, -300, 600).AddComponent<ModuleHeart>();
        // Five hearts spaced 50 apart, from Heart1 at x 0 to Heart5 at x 200; HeartPlus follows at
        // 250.
        for (int i = 0; i < 5; i++)
            heart.heartList.Add(Make("Heart" + (i + 1), heart.transform, i * 50, 0));
        heart.heartPlus = Make("HeartPlus", heart.transform, 250, 0);
        GameOver gameOver = Make("GameOver", canvas).AddComponent<GameOver>();
        gameOver.group = gameOver.gameObject.AddComponent<CanvasGroup>();
        gameOver.group.alpha = 0;
        gameOver.goDim = Make("GameOverDim", gameOver.transform);
        // GameOverPanel has no CanvasGroup of its own, so Status counts it as open whenever it is
        // active, even while the parent GameOver group is still at alpha 0.
        heart.gameover = Make("GameOverPanel", gameOver.transform, 0, 0, false);
        Button(Make("HomeButton", heart.gameover.transform, 0, -300), gameOver.OnClickHome);

        FadeInOut fade = Make("Fade", canvas).AddComponent<FadeInOut>();
        fade.imgFade = fade.gameObject.AddComponent<Image>();
        fade.imgFade.color = new Color(0, 0, 0, 0);
        Make("Effects", canvas).AddComponent<EffectManager>().prefab = Make("Effect", null, 0, 0, false);
        Make("Develop", canvas).AddComponent<DevelopManager>();
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent, or world
    /// coordinates when the parent is null; the active flag is set last.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static RectTransform Rect(string name, Transform parent, float x = 0, float y = 0)
    {
        return (RectTransform)Make(name, parent, x, y).transform;
    }

    /// <summary>
    /// Both events are replaced with new ones, so the button carries only the listeners added here;
    /// onClickDown stays empty when no action is given. Returns go so callers can store it or pass
    /// it on.
    /// </summary>
    static GameObject Button(GameObject go, Action onClickUp, Action onClickDown = null)
    {
        SUIButtonDownUp button = go.AddComponent<SUIButtonDownUp>();
        button.onClickDown = new UnityEvent();
        button.onClickUp = new UnityEvent();
        button.onClickUp.AddListener(onClickUp);
        if (onClickDown != null)
            button.onClickDown.AddListener(onClickDown);
        return go;
    }

    static T Circle<T>(string name, Transform parent, float x, float y, float radius) where T : Component, new()
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<CircleCollider2D>().radius = radius;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Starts one screen below its place, as the title scrolls it in.
    /// </summary>
    static PlayerController Diver(string name, Transform canvas, float x, GameObject crown, GameObject indicator)
    {
        // The collider radius is 50 on a 160 by 160 rect; y is 376 moved down by 1280.
        PlayerController player = Circle<PlayerController>(name, canvas, x, 376 - 1280, 50);
        player.rectTrn = (RectTransform)player.transform;
        player.rectTrn.sizeDelta = new Vector2(160, 160);
        player.rigid = player.gameObject.AddComponent<Rigidbody2D>();
        player.rigid.gravityScale = 0;
        player.goSpineDown = Make("SpineDown", player.transform);
        player.spineAnimDown = player.goSpineDown.AddComponent<SkeletonAnimation>();
        player.goSpineUp = Make("SpineUp", player.transform, 0, 0, false);
        player.spineAnimUp = player.goSpineUp.AddComponent<SkeletonAnimation>();
        player.goCrown = crown;
        player.goIndicator = indicator;
        return player;
    }

    /// <summary>
    /// The treasure lies near the bottom, in reach once the stage has scrolled to 3840; the boat is
    /// at the top. Only the first stage starts active, so one monster pool runs at a time.
    /// </summary>
    static RectTransform Stage(int number, Transform canvas, IngameController ingame, MonsterMove.moveType type)
    {
        Transform stage = Make("Stage" + number, canvas, 0, 0, number == 1).transform;
        Circle<TreasureBox>("Treasure" + number, stage, 220, -4340, 50);
        Circle<UnitBoat>("Boat" + number, stage, 0, 600, 150);
        Collision_Star star = Circle<Collision_Star>("Star" + number, stage, -250, 0, 50);
        star.IC = ingame;
        star.txt = Make("StarText" + number, stage, 0, 0, false);
        star.txt.AddComponent<Text>().text = "+25";
        Collision speedUp = Circle<Collision>("SpeedUp" + number, stage, 250, 0, 50);
        speedUp.txt = Make("SpeedText" + number, stage, 0, 0, false);
        speedUp.txt.AddComponent<Text>().text = "x3";
        // The pool sits under its stage, so hiding the stage makes the pool inactive in the
        // hierarchy too.
        MonsterPool pool = Make("Monsters" + number, stage, 0, -1500).AddComponent<MonsterPool>();
        pool.appearTime = 2f;
        // Each stage gets its own inactive, parentless monster prefab carrying that stage's move
        // type; its two targets are the divers' transforms.
        pool.mobPrefab = Make("Monster" + number, null, 0, 0, false).AddComponent<MonsterMove>();
        pool.mobPrefab.imoveType = type;
        pool.mobPrefab.targetPlayer1Pos = ingame.player1.transform;
        pool.mobPrefab.targetPlayer2Pos = ingame.player2.transform;
        return (RectTransform)stage;
    }

    static GameObject Stick(string name, Transform canvas, float x, PlayerController target)
    {
        GameObject go = Make(name, canvas, x, -450, false);
        CharJoystick stick = go.AddComponent<CharJoystick>();
        stick.targetPlayer = target;
        stick.ball = Make(name + "Ball", go.transform).transform;
        stick.basicSpeed = DiverSpeed;
        stick.range = 50;
        return Button(go, stick.OnUpPoint, stick.OnDownPoint);
    }
}
