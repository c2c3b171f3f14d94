/*
 * Drives the scene from standard input. Start registers GameScene.Build as scene 0 and loads it,
 * and Main passes each non-blank line to Execute and prints the reply. Execute parses one command,
 * sets keys, touches or pointer events, and advances the game only through Run, which steps
 * PlayerLoop in fixed 1/60 s frames. Status reads the IngameController, SoundManager and
 * ModuleHeart instances, so it needs the scene loaded.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game and plays it from typed commands, one a line, in frames of 1/60 s, printing a
/// status line after each command.
/// </summary>
public static class Program
{
    public const float FrameTime = 1f / 60f;
    static readonly string[] sPanels = { "TitleGroup", "DescPanel", "SelectStage", "Credits", "Hearts", "PausePanel", "Dark", "Clear", "GameOverPanel" };

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
                Console.WriteLine(Execute(line));
        }
    }

    public static void Start()
    {
        SceneManager.Register(0, GameScene.Build);
        SceneManager.LoadScene(0);
    }

    public static string Execute(string line)
    {
        // A blank line gives an empty array, so words[0] throws IndexOutOfRangeException and the
        // reply is cannot read; Main skips such lines before they get here.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "wait":
                    Run(Number(words[1]));
                    break;
                case "hold":
                    // Enum.Parse throws ArgumentException for an unknown key name, and the catch
                    // below turns that into a reply.
                    Hold(Enum.Parse<KeyCode>(words[1]), Number(words[2]));
                    break;
                case "press":
                    Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                    Run(FrameTime);
                    break;
                case "click":
                    // Find throws for an unknown name; a known but inactive object gets the not
                    // shown reply and runs no frame.
                    return Click(Find(words[1])) ? Status() : words[1] + " is not shown";
                case "drag":
                    Drag(Find(words[1]), new Vector2(Number(words[2]), Number(words[3])), Number(words[4]));
                    break;
                case "show":
                    GameObject go = Find(words[1]);
                    return string.Format("{0}: active={1} position={2} text={3}", go.name, go.activeInHierarchy, (Vector2)go.transform.position, go.GetComponent<Text>()?.text);
                default:
                    return "unknown command: " + words[0];
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            return "cannot read: " + line + " (" + e.Message + ")";
        }
        return Status();
    }

    public static void Run(float seconds)
    {
        // Seconds are rounded to whole frames: 0.5 s gives 30 frames, while 0.008 s rounds 0.48 to
        // 0 and runs none; a negative time also runs none.
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            PlayerLoop.Frame(FrameTime);
    }

    public static void Hold(KeyCode key, float seconds)
    {
        Input.SetKey(key, true);
        Run(seconds);
        Input.SetKey(key, false);
    }

    /// <summary>
    /// Pointer down, up and click, as the event system sends them to a shown object.
    /// </summary>
    public static bool Click(GameObject go)
    {
        if (!go.activeInHierarchy)
            return false;
        PointerEventData data = new PointerEventData();
        go.GetComponent<IPointerDownHandler>()?.OnPointerDown(data);
        go.GetComponent<IPointerUpHandler>()?.OnPointerUp(data);
        go.GetComponent<IPointerClickHandler>()?.OnPointerClick(data);
        return true;
    }

    /// <summary>
    /// Presses the stick, holds one touch at the point for the given seconds, then releases.
    /// </summary>
    public static void Drag(GameObject stick, Vector2 point, float seconds)
    {
        stick.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData());
        Input.SetTouches(point);
        Run(seconds);
        Input.SetTouches();
        stick.GetComponent<IPointerUpHandler>()?.OnPointerUp(new PointerEventData());
    }

    public static string Status()
    {
        IngameController ingame = IngameController.instance;
        AudioSource music = SoundManager.instance.bgmSource;
        string open = "";
        foreach (string panel in sPanels)
        {
            GameObject go = PlayerLoop.Find(panel);
            CanvasGroup group = go.GetComponent<CanvasGroup>();
            // Counts as open when active in the hierarchy and either without a CanvasGroup or with
            // one whose alpha is above 0.
            if (go.activeInHierarchy && (group == null || group.alpha > 0))
                open += (open.Length > 0 ? "," : "") + panel;
        }
        // The stage is shown one-based, and the invariant culture keeps the decimal point a dot in
        // any locale.
        return string.Format(CultureInfo.InvariantCulture, "state={0} direct={1} stage={2} score={3} hearts={4} p1={5} p2={6} stageY={7:F1} music={8} timeScale={9} open={10}",
            GameManager.currentState, GameManager.currentDirect, GameManager.currentStageNumber + 1, ingame.score, ModuleHeart.instance.heartCount,
            ingame.rectP1.anchoredPosition, ingame.rectP2.anchoredPosition, ingame.curStage.anchoredPosition.y,
            music.isPlaying ? music.clip.name : "none", Time.timeScale, open.Length > 0 ? open : "none");
    }

    static GameObject Find(string name)
    {
        GameObject go = PlayerLoop.Find(name);
        if (go == null)
            throw new ArgumentException("no object named " + name);
        return go;
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
