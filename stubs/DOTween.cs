// Stand-in for DOTween (DG.Tweening), a tween library that no registry serves: a small working
// replacement with the shortcuts and settings the scripts call, updated by PlayerLoop once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three of DOTween's ease types exist in this stub; the library defines many more.
    /// </summary>
    public enum Ease { OutQuad, Linear, InBack }

    /// <summary>
    /// Goes from the value at its start, after its delay, to the end value over its duration.
    /// </summary>
    public class Tweener
    {
        static List<Tweener> sTweens = new List<Tweener>();
        Func<Vector3> mGetter;
        Action<Vector3> mSetter;
        Vector3 mValue;
        Vector3 mStart;
        Vector3 mEnd;
        float mDuration;
        float mDelay;
        float mElapsed;
        Ease mEase = Ease.OutQuad;
        bool mRelative;
        bool mStarted;
        bool mIndependentUpdate;
        bool mPlaying = true;
        TweenCallback mOnComplete;

        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 value, float duration)
        {
            mGetter = getter;
            mSetter = setter;
            mValue = value;
            mDuration = duration;
            sTweens.Add(this);
        }

        public Tweener SetEase(Ease ease) { mEase = ease; return this; }
        public Tweener SetDelay(float delay) { mDelay = delay; return this; }
        public Tweener SetRelative() { mRelative = true; return this; }
        public Tweener SetUpdate(bool isIndependentUpdate) { mIndependentUpdate = isIndependentUpdate; return this; }
        public Tweener OnComplete(TweenCallback action) { mOnComplete = action; return this; }
        public bool IsPlaying() => mPlaying;

        public void Kill()
        {
            mPlaying = false;
            sTweens.Remove(this);
        }

        internal static void KillAll()
        {
            foreach (Tweener tween in sTweens.ToArray())
                tween.Kill();
        }

        internal static void UpdateAll(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tweener tween in sTweens.ToArray())
                if (tween.mPlaying)
                    tween.Step(tween.mIndependentUpdate ? unscaledDeltaTime : deltaTime);
        }

        void Step(float deltaTime)
        {
            mElapsed += deltaTime;
            if (mElapsed < mDelay)
                return;
            if (!mStarted)
            {
                mStarted = true;
                mStart = mGetter();
                mEnd = mRelative ? mStart + mValue : mValue;
            }
            float t = mDuration > 0 ? Math.Min((mElapsed - mDelay) / mDuration, 1f) : 1f;
            if (t < 1f)
            {
                mSetter(mStart + (mEnd - mStart) * Evaluate(t));
                return;
            }
            mSetter(mEnd);
            Kill();
            mOnComplete?.Invoke();
        }

        float Evaluate(float t)
        {
            switch (mEase)
            {
                case Ease.Linear:
                    return t;
                case Ease.InBack:
                    return t * t * (2.70158f * t - 1.70158f);
                default:
                    return t * (2f - t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tweener(() => new Vector3(target.alpha, 0, 0), value => target.alpha = value.x, new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return new Tweener(() => new Vector3(target.color.a, 0, 0), value => target.color = new Color(target.color.r, target.color.g, target.color.b, value.x), new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return new Tweener(() => new Vector3(target.anchoredPosition.y, 0, 0), value => target.anchoredPosition = new Vector2(target.anchoredPosition.x, value.x), new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new Tweener(() => target.localScale, value => target.localScale = value, Vector3.one * endValue, duration);
        }
    }
}
