/*
 * Checks each reusable UI and utility script on a bare GameObject by calling its handlers directly
 * with one shared PointerEventData and reading back scale, colours, events and active flags. The
 * assembly attribute turns off xUnit's parallel test runs because these tests and the game tests
 * share PlayerLoop's static lists and Time; the constructor clears PlayerLoop and restores the
 * time scale before every test. Counter gives a UnityEvent that records a name on each call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The reusable parts, each through its script over the stand-ins.
/// </summary>
public class UiTests
{
    static readonly PointerEventData Pointer = new PointerEventData();

    public UiTests()
    {
        PlayerLoop.Clear();
        Time.timeScale = 1f;
    }

    static UnityEvent Counter(List<string> calls, string name)
    {
        UnityEvent unityEvent = new UnityEvent();
        unityEvent.AddListener(() => calls.Add(name));
        return unityEvent;
    }

    [Fact]
    public void ButtonDownUpFiresShrinksWhileHeldEvenPausedAndDims()
    {
        GameObject go = new GameObject();
        Image image = go.AddComponent<Image>();
        SUIButtonDownUp button = go.AddComponent<SUIButtonDownUp>();
        List<string> calls = new List<string>();
        button.onClickDown = Counter(calls, "down");
        button.onClickUp = Counter(calls, "up");
        // With time scale 0 the press still shrinks toward 0.95, partway at 0.05 seconds and
        // there, to four decimals, at 0.1, so the animation ignores the time scale. The second
        // PointerUp adds no second "up", and release snaps the scale back to 1.
        Time.timeScale = 0f;
        button.OnPointerDown(Pointer);
        Program.Run(0.05f);
        Assert.InRange(go.transform.localScale.x, 0.951f, 0.999f);
        Program.Run(0.05f);
        Assert.Equal(0.95f, go.transform.localScale.x, 4);
        button.OnPointerUp(Pointer);
        button.OnPointerUp(Pointer);
        Assert.Equal(new[] { "down", "up" }, calls);
        Assert.Equal(1f, go.transform.localScale.x);
        button.SetDim(true);
        Assert.Equal(Color.gray, image.color);
        button.SetDim(false);
        Assert.Equal(Color.white, image.color);
    }

    [Fact]
    public void TabSelectsAndFiresOnlyWhileOff()
    {
        GameObject go = new GameObject();
        SUITab tab = go.AddComponent<SUITab>();
        Sprite off = new Sprite();
        tab.targetImage = go.AddComponent<Image>();
        tab.targetImage.sprite = off;
        tab.targetText = go.AddComponent<Text>();
        tab.sprOn = new Sprite();
        tab.colorOn = Color.gray;
        List<string> calls = new List<string>();
        tab.onClick = Counter(calls, "click");
        // Of the two clicks only one fires, the one made before Select; Deselect puts back the
        // sprite the image started with and white text.
        tab.OnPointerClick(Pointer);
        tab.Select();
        tab.OnPointerClick(Pointer);
        Assert.Single(calls);
        Assert.Same(tab.sprOn, tab.targetImage.sprite);
        Assert.Equal(Color.gray, tab.targetText.color);
        tab.Deselect();
        Assert.Same(off, tab.targetImage.sprite);
        Assert.Equal(Color.white, tab.targetText.color);
    }

    [Fact]
    public void ToggleFlipsAndFiresOnClickButSetToggleIsSilent()
    {
        SUIToggle toggle = new GameObject().AddComponent<SUIToggle>();
        toggle.checkObj = new GameObject();
        toggle.checkObj.SetActive(false);
        List<bool> values = new List<bool>();
        toggle.onValueChange = new Toggle.ToggleEvent();
        toggle.onValueChange.AddListener(values.Add);
        // A click shows the check and reports true; SetToggle(false) hides it without an event, so
        // the next click reports true again.
        toggle.OnPointerClick(Pointer);
        Assert.True(toggle.checkObj.activeSelf);
        toggle.SetToggle(false);
        Assert.False(toggle.checkObj.activeSelf);
        toggle.OnPointerClick(Pointer);
        Assert.Equal(new[] { true, true }, values);
    }

    [Fact]
    public void SelectorAndDragSliderReport()
    {
        GameObject go = new GameObject();
        List<string> calls = new List<string>();
        go.AddComponent<SUISelector>().onClick = Counter(calls, "click");
        go.GetComponent<SUISelector>().OnPointerClick(Pointer);
        Assert.Single(calls);

        Slider slider = go.AddComponent<Slider>();
        SUIDragSlider drag = go.AddComponent<SUIDragSlider>();
        List<float> values = new List<float>();
        drag.onChangeValue = new UnityEventFloat();
        drag.onChangeValue.AddListener(values.Add);
        // The drag slider reports nothing while pressed and the slider's value once on release.
        drag.OnPointerDown(Pointer);
        slider.value = 0.7f;
        Assert.Empty(values);
        drag.OnPointerUp(Pointer);
        Assert.Equal(new[] { 0.7f }, values);
    }

    [Fact]
    public void PanelStackShowsOneAtATimeAndKeepsTheBottom()
    {
        SUIPanel.ResetStack();
        SUIPanel first = new GameObject().AddComponent<SUIPanel>();
        SUIPanel second = new GameObject().AddComponent<SUIPanel>();
        // Showing a panel hides the one below and Hide reveals it again; the last panel stays
        // shown and counted, so the bottom of the stack cannot be hidden.
        first.Show();
        second.Show();
        Assert.False(first.gameObject.activeSelf);
        Assert.True(second.gameObject.activeSelf);
        second.Hide();
        Assert.True(first.gameObject.activeSelf);
        Assert.False(second.gameObject.activeSelf);
        first.Hide();
        Assert.True(first.isShow);
        Assert.Equal(1, SUIPanel.stackCount);

        second.Show();
        // While ignoreBackPress is set, BackPressForce leaves the top panel shown.
        SUIPanel.ignoreBackPress = true;
        SUIPanel.BackPressForce();
        Assert.True(second.isShow);
        SUIPanel.ignoreBackPress = false;
        SUIPanel.BackPressForce();
        Assert.False(second.isShow);
        Assert.True(first.gameObject.activeSelf);

        SUIPanel third = new GameObject().AddComponent<SUIPanel>();
        second.Show();
        third.Show();
        // Hiding second while third is on top takes second out of the stack, so hiding third
        // reveals first, not second.
        second.Hide();
        third.Hide();
        Assert.True(first.gameObject.activeSelf);
        Assert.False(second.gameObject.activeSelf);
        Assert.Equal(1, SUIPanel.stackCount);
    }

    [Fact]
    public void OutlineAddsAnOffsetTintedBlockPerDirection()
    {
        SUIOutLine outline = new GameObject().AddComponent<SUIOutLine>();
        outline.effectColor = Color.gray;
        outline.effectDistance = new Vector2(2, 3);
        List<UIVertex> original = new List<UIVertex>();
        for (int i = 0; i < 3; i++)
            original.Add(new UIVertex { position = new Vector3(i, 1, 0), color = Color.white });
        List<UIVertex> Modify()
        {
            VertexHelper vh = new VertexHelper();
            vh.AddUIVertexTriangleStream(original);
            outline.ModifyMesh(vh);
            List<UIVertex> stream = new List<UIVertex>();
            vh.GetUIVertexStream(stream);
            return stream;
        }
        // Line4 gives four offset copies plus the original and Line8 eight; the first copy is
        // tinted with the effect colour and vertex (1, 1) moves by (0, 3), the distance's y, while
        // the original triangle comes last.
        foreach ((SUIOutLine.OUTLINE_STYLE style, int blocks) in new[] { (SUIOutLine.OUTLINE_STYLE.Line4, 5), (SUIOutLine.OUTLINE_STYLE.Line8, 9) })
        {
            outline.lineStyle = style;
            List<UIVertex> stream = Modify();
            Assert.Equal(3 * blocks, stream.Count);
            Assert.Equal(new Vector3(1, 4, 0), stream[1].position);
            Assert.Equal(Color.gray, stream[1].color);
            Assert.Equal(original, stream.GetRange(stream.Count - 3, 3));
        }
        // Disabled, the outline leaves the mesh unchanged.
        outline.enabled = false;
        Assert.Equal(original, Modify());
    }

    [Fact]
    public void ObjectPoolGrowsWhenEmptyAndReusesReturns()
    {
        GameObject prefab = new GameObject("Effect");
        UnityObjectPool<GameObject> pool = new UnityObjectPool<GameObject>();
        List<GameObject> created = new List<GameObject>();
        // Load makes 2 copies and reports each; requested objects come out inactive, a third
        // Request makes one more when both are out, and a returned object is handed out first
        // without a new copy.
        pool.Load(prefab, 2, created.Add);
        GameObject first = pool.Request();
        pool.Request();
        Assert.False(first.activeSelf);
        GameObject third = pool.Request();
        Assert.Equal(3, created.Count);
        Assert.Same(third, created[2]);
        pool.Return(first);
        Assert.Same(first, pool.Request());
        Assert.Equal(3, created.Count);
    }

    [Fact]
    public void SoundManagerLoopsMusicAndPlaysEffectsOnce()
    {
        GameObject go = new GameObject();
        SoundManager sound = go.AddComponent<SoundManager>();
        AudioSource bgm = sound.bgmSource = go.AddComponent<AudioSource>();
        AudioSource effect = sound.effectSource = go.AddComponent<AudioSource>();
        // Clips are named after each MUSIC_TYPE value. Background tracks loop and replace each
        // other on the bgm source, effects play once on the effect source, and StopBGM leaves the
        // effect playing.
        foreach (MUSIC_TYPE type in System.Enum.GetValues(typeof(MUSIC_TYPE)))
            sound.clipList.Add(new AudioClip { name = type.ToString() });
        SoundManager.instance.Play(MUSIC_TYPE.BGM_Main);
        SoundManager.instance.Play(MUSIC_TYPE.BGM_Treasure);
        SoundManager.instance.Play(MUSIC_TYPE.Drop);
        Assert.Equal(("BGM_Treasure", true, true), (bgm.clip.name, bgm.loop, bgm.isPlaying));
        Assert.Equal(("Drop", false, true), (effect.clip.name, effect.loop, effect.isPlaying));
        SoundManager.instance.StopBGM();
        Assert.False(bgm.isPlaying);
        Assert.True(effect.isPlaying);
    }

    [Fact]
    public void FadeShowsOverASecondAndHidesToInactive()
    {
        GameObject go = new GameObject();
        FadeInOut fade = go.AddComponent<FadeInOut>();
        Image image = fade.imgFade = go.AddComponent<Image>();
        // ShowFade reaches full alpha in about one second; HideFade keeps the object active until
        // alpha reaches 0 and then deactivates it.
        FadeInOut.instance.ShowFade();
        Program.Run(0.5f);
        Assert.InRange(image.color.a, 0.5f, 0.9f);
        Program.Run(0.52f);
        Assert.Equal(1f, image.color.a);
        FadeInOut.instance.HideFade();
        Program.Run(0.5f);
        Assert.True(go.activeSelf);
        Program.Run(0.52f);
        Assert.Equal(0f, image.color.a);
        Assert.False(go.activeSelf);
    }
}
