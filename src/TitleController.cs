/*
 * Title flow: one second after load it starts the music and shows the title. StartGame fades to
 * the description and SelectStage shows the stage choice. PlayStage scrolls everything into the
 * stage and starts play.
 */
using UnityEngine;
using DG.Tweening;

public class TitleController : MonoBehaviour
{
    public CanvasGroup titleGroup;
    public CanvasGroup descGroup;
    public CanvasGroup selectGroup;

    public RectTransform rectBackGround;

    public GameObject goDim;
    public GameObject goTitle;
    public GameObject goDescPanel;
    public GameObject goSelectStage;
    public GameObject goSelectDim;

    static TweenCallback cl;
    public static TitleController instance { get; private set; }
    void Awake()
    {
        instance = this;
        Invoke("StartProcess", 1f);
    }

    void StartProcess()
    {
        SoundManager.instance.Play(MUSIC_TYPE.BGM_Main);
        goTitle.SetActive(true);
    }

    public void ShowDesc() {goDescPanel.SetActive(true); }
    public void StartGame()
    {
        goDim.SetActive(true);
        goDescPanel.SetActive(true);
        titleGroup.DOFade(0f, 0.3f).OnComplete(()=> {
            descGroup.DOFade(1f, 0.4f);
        });
    }

    public void SelectStage()
    {
        goDescPanel.SetActive(false);
        goSelectStage.SetActive(true);
    }

    public void PlayStage(int stageNum)
    {
        // SetStage with isInit puts the stage at y -1280. The relative 1280 tweens below bring it
        // to 0 along with the players, ship cover and background.
        goSelectDim.SetActive(true);

        selectGroup.DOFade(0f, 0.4f);
        IngameController.instance.SetStage(stageNum, true);
        goDim.SetActive(true);
        descGroup.DOFade(0f, 0.3f).OnComplete(()=> {
            goTitle.SetActive(false);
            IngameController.instance.rectP1.DOAnchorPosY(1280,2f).SetEase(Ease.Linear).SetRelative();
            IngameController.instance.rectP2.DOAnchorPosY(1280,2f).SetEase(Ease.Linear).SetRelative();
            IngameController.instance.rectShipCover.DOAnchorPosY(1280,2f).SetEase(Ease.Linear).SetRelative();
            IngameController.instance.curStage.DOAnchorPosY(1280,2f).SetEase(Ease.Linear).SetRelative();
            // Only the background tween's completion starts DownPlay. All five tweens start
            // together with the same 2 s linear timing, so they end together.
            rectBackGround.DOAnchorPosY(1280,2f).SetEase(Ease.Linear).SetRelative().OnComplete(()=> {
                IngameController.instance.DownPlay();
            });
        });
    }
}
