// Stands in for NGUI 2.x controls (input, slider, scroll bar, grid, button message/tween, camera touch state).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public int maxChars;
	/// <summary>
	/// Setting this does nothing here, and typed keys never reach text, whereas NGUI's UIInput
	/// takes keyboard focus and edits its text from input.
	/// </summary>
	public bool selected;
	UILabel mLabel;
	string mText = "", mDefaultText = "";
	bool mInit;

	public UILabel label { get { Init(); return mLabel; } set { mLabel = value; } }

	// As NGUI: the label defaults to the first one in the children, its first text is the default text (shown while empty).
	void Init()
	{
		if (mInit) return;
		mInit = true;
		if (mLabel == null) mLabel = gameObject.GetComponentInChildren<UILabel>();
		if (mLabel != null) mDefaultText = mLabel.text;
	}

	public string defaultText
	{
		get { Init(); return mDefaultText; }
		set { Init(); if (mLabel != null && mLabel.text == mDefaultText) mLabel.text = value; mDefaultText = value; }
	}

	public string text
	{
		get { Init(); return mText; }
		set
		{
			Init();
			mText = value ?? "";
			if (maxChars > 0 && mText.Length > maxChars) mText = mText.Substring(0, maxChars);
			if (mLabel != null) mLabel.text = mText.Length == 0 ? mDefaultText : mText;
		}
	}
}

public class UISlider : IgnoreTimeScale
{
	public System.Action<float> onValueChange;
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (v == mValue) return;
			mValue = v;
			if (onValueChange != null) onValueChange(v);
		}
	}
}

public class UIScrollBar : MonoBehaviour
{
	float mScroll, mSize = 1f;

	public float scrollValue { get { return mScroll; } set { mScroll = value < 0f ? 0f : (value > 1f ? 1f : value); } }
	public float barSize { get { return mSize; } set { mSize = value < 0f ? 0f : (value > 1f ? 1f : value); } }
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow) { repositionNow = false; Reposition(); }
	}

	// Horizontal arrangement as NGUI's default: active children in cells, a new row after maxPerLine (0 = one row).
	public void Reposition()
	{
		Transform t = transform;
		int x = 0, y = 0;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (!c.gameObject.activeSelf) continue;
			c.localPosition = new Vector3(cellWidth * x, -cellHeight * y, c.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	/// <summary>
	/// Only clicks send. The other triggers never fire here, whereas NGUI's UIButtonMessage also
	/// sends on hover, press, release and double click.
	/// </summary>
	void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup;

	void OnClick() { if (enabled) Play(true); }

	public void Play(bool forward)
	{
		GameObject go = tweenTarget == null ? gameObject : tweenTarget;
		if (!go.activeInHierarchy) return;
		foreach (UITweener tw in go.GetComponents<UITweener>())
			if (tw.tweenGroup == tweenGroup) tw.Play(forward);
	}
}

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();
}
