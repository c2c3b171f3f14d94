/*
 * Helpers shared by the scripts: a cache of WaitForSeconds objects keyed by the float passed in,
 * and extensions that return a vector with y raised or set an image's alpha while keeping its
 * colour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class SUtil
{
    static Dictionary<float, WaitForSeconds> mYieldSecDic = new Dictionary<float, WaitForSeconds>();

    /// <summary>
    /// One cached WaitForSeconds per value, so repeated waits allocate nothing.
    /// </summary>
    public static WaitForSeconds GetYieldSec(float sec)
    {
        WaitForSeconds wait;
        // The key is the exact float, so each distinct value adds one entry, and the cache never
        // shrinks.
        if (!mYieldSecDic.TryGetValue(sec, out wait))
        {
            wait = new WaitForSeconds(sec);
            mYieldSecDic.Add(sec, wait);
        }
        return wait;
    }

    public static Vector2 AddPosY(this Vector2 pos, float y)
    {
        pos.y += y;
        return pos;
    }

    public static Vector3 AddPosY(this Vector3 pos, float y)
    {
        pos.y += y;
        return pos;
    }

    public static void SetAlpha(this Image img, float alpha)
    {
        Color color = img.color;
        color.a = alpha;
        img.color = color;
    }
}
