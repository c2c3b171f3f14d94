/*
 * Tracks lives as a count mirrored by active heart icons. Each hit gives a short period of
 * invulnerability, and reaching zero triggers game over. Awake hides the panel and fills every
 * heart; IngameController shows the panel when play starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModuleHeart : MonoBehaviour
{
    public static ModuleHeart instance { get; private set; }

    public List<GameObject> heartList = new List<GameObject>();
    public GameObject heartPlus;
    public GameObject gameover;

    public int heartCount { get { return mHeartCount; } }
    private int mHeartCount = 0;
    private bool mSuperArmor = false;
    public float superArmorTime = .5f;
    void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
        heartPlus.SetActive(false);
        ResetHeart();
    }

    public void PlusHeart()
    {
        // Capped at five; e.g. a count of 3 becomes 4 and turns on heartList[3].
        if (mHeartCount < 5)
        {
            mHeartCount++;
            heartList[mHeartCount - 1].SetActive(true);
        }
    }

    public void MinusHeart()
    {
        if (GameManager.isPowerMode)
            return;

        // Hits that land within superArmorTime of a previous hit are ignored. A delayed
        // ResetSuperArmor clears the flag.
        if (mSuperArmor)
            return;

        mSuperArmor = true;
        mHeartCount--;
        heartList[mHeartCount].SetActive(false);
        // Game over at zero. Super armor stays on until ResetHeart, so no further hits count.
        if(mHeartCount <= 0)
        {
            gameover.SetActive(true);
            GameOver.instance.Show();
            return;
        }
        else Invoke("ResetSuperArmor", superArmorTime);
    }

    void ResetSuperArmor()
    {
        mSuperArmor = false;
    }

    public void ResetHeart()
    {
        // Refills to the list size, not to the cap of five used by PlusHeart.
        mHeartCount = heartList.Count;
        mSuperArmor = false;
        for(int i = 0; i < heartList.Count; i++)
        {
            heartList[i].SetActive(true);
        }
    }

    public void Toggle( bool enable)
    {
        gameObject.SetActive(enable);
    }
}
