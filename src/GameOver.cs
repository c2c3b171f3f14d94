/*
 * Shows the game-over panel and ends play, and separately loads an interstitial ad at scene start.
 * Show stops the music, hides both players and sets the state to IngameEnd. That state halts all
 * per-frame logic that runs only during IngamePlay. OnClickHome reloads scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class GameOver : MonoBehaviour
{
    public static GameOver instance { get; private set; }
    public CanvasGroup group;
    public GameObject goDim;
    InterstitialAd interstitial;
    AdRequest request;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        StartCoroutine(InitializeAdmob());
    }

    IEnumerator InitializeAdmob()
    {
        int count = 0;
        interstitial = new InterstitialAd("ca-app-pub-0000000000000000/0000000000");
        request = new AdRequest.Builder().Build();

        while (interstitial == null && count < 5)
        {
            count++;
            Debug.Log("광고 초기화중:" + count);
            yield return new WaitForSeconds(0.3f);
        }
        count = 0;
        // Retries the load up to five times at 0.3 s intervals, about 1.5 s at most, before giving
        // up. A loaded ad is shown right away at Start, not when Show is called.
        interstitial.LoadAd(request);
        while (!interstitial.IsLoaded() && count < 5)
        {
            interstitial.LoadAd(request);
            count++;
            Debug.Log("광고 요청중:" + count);
            yield return new WaitForSeconds(0.3f);
        }
        if (!interstitial.IsLoaded())
        {
            Debug.Log("광고 요청 실패");
        }
        else
        {
            Debug.Log("광고 요청 성공");
            count = 0;
            interstitial.Show();
        }
    }

    public void Show()
    {
        SoundManager.instance.StopBGM();
        SoundManager.instance.Play(MUSIC_TYPE.GameOver);
        IngameController.instance.player1.Dead();
        IngameController.instance.player2.Dead();
        GameManager.currentState = GAME_STATE.IngameEnd;
        gameObject.SetActive(true);
        group.DOFade(1, 1);
    }

    public void OnClickHome()
    {
        SceneManager.LoadScene(0);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        // Resetting alpha lets the next Show fade in from zero.
        group.alpha = 0;
    }
}
