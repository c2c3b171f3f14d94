/*
 * Keeps shown panels on one static stack shared by every instance. Show pushes a panel and
 * deactivates the one beneath it, and Hide removes it and reactivates that one. Back presses
 * always go to the top entry, and subclasses fill in the info hooks and effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SUIPanel : MonoBehaviour
{
	private bool mIsShow;

	private bool mIsDialog;

	public static bool ignoreBackPress = false;

	public RectTransform rectTrn { get; private set; }

	public GameObject go { get; private set; }

	public virtual PANEL_TYPE panelType { get; }

	public bool isShow => mIsShow;

	public bool isDialog => mIsDialog;

	public PANEL_EFF showEffect { get; private set; }

	/// <summary>
	/// When this panel is on top, this gives the entry below it, which needs at least two entries.
	/// Otherwise it gives the top entry.
	/// </summary>
	public SUIPanel prevPanel
	{
		get
		{
			if (mPanelStack[mLastIndex] == this)
			{
				return mPanelStack[mLastIndex - 1];
			}
			return mPanelStack[mLastIndex];
		}
	}

	/// <summary>
	/// A null rectTrn marks "not yet initialised", so the components are looked up only once.
	/// </summary>
	private void Init()
	{
		if (rectTrn == null)
		{
			rectTrn = GetComponent<RectTransform>();
			go = base.gameObject;
		}
	}

	public void Show(PANEL_EFF effect = PANEL_EFF.Normal)
	{
		if (!mIsShow)
		{
			mIsShow = true;
			showEffect = effect;
			mPanelStack.Add(this);
			Init();
			UpdateInfo();
			// Only the first panel on the stack runs ShowEffect. Later panels just take over from
			// the one beneath them, which prevPanel finds because this panel was pushed already.
			if (mPanelStack.Count <= 1)
			{
				go.SetActive(value: true);
				StartCoroutine(ShowEffect(effect));
			}
			else
			{
				go.SetActive(value: true);
				prevPanel.go.SetActive(value: false);
			}
		}
	}

	public void Hide(PANEL_EFF effect = PANEL_EFF.Normal)
	{
		// A panel alone on the stack cannot be hidden, and Hide does nothing for a panel that is
		// not shown.
		if (mPanelStack.Count > 1 && mIsShow)
		{
			mIsShow = false;
			HideInfo();
			// prevPanel is read before Remove, while this panel is still on the stack.
			prevPanel.ShowInfo();
			go.SetActive(value: false);
			prevPanel.go.SetActive(value: true);
			mPanelStack.Remove(this);
		}
	}

	public virtual IEnumerator ShowEffect(PANEL_EFF effect)
	{
		go.SetActive(value: true);
		yield break;
	}

	public virtual IEnumerator HideEffect(PANEL_EFF effect)
	{
		go.SetActive(value: false);
		yield break;
	}

	public void SetEffect(PANEL_EFF effect)
	{
		showEffect = effect;
	}

	public void ShowDialog(PANEL_EFF effect = PANEL_EFF.Normal)
	{
		mIsDialog = true;
		Show(effect);
	}

	public virtual void UpdateInfo()
	{
	}

	public virtual void ShowInfo()
	{
	}

	public virtual void HideInfo()
	{
	}

	/// <summary>
	/// ignoreBackPress is static, so setting it blocks back presses for every panel.
	/// </summary>
	public virtual void BackPress()
	{
		if (!ignoreBackPress)
		{
			Hide(showEffect);
		}
	}

	private static int mLastIndex => mPanelStack.Count - 1;

	public static int stackCount => mPanelStack.Count;

	private static List<SUIPanel> mPanelStack = new List<SUIPanel>();


	public static void BackPressForce()
	{
		if (mLastIndex >= 0)
		{
			mPanelStack[mLastIndex].BackPress();
		}
	}

	/// <summary>
	/// Clearing the stack leaves each panel's mIsShow set, so a panel that was shown ignores Show
	/// until Hide has cleared that flag.
	/// </summary>
	public static void ResetStack()
	{
		mPanelStack.Clear();
	}
}
