// Stands in for NGUI 2.x tweens (linear, play-once) and IgnoreTimeScale.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	float mRealTime, mRealDelta;

	protected void OnEnable() { ResetRealTime(); }

	protected void ResetRealTime() { mRealTime = Time.realtimeSinceStartup; mRealDelta = 0f; }

	protected float UpdateRealTimeDelta()
	{
		float rt = Time.realtimeSinceStartup;
		mRealDelta = rt > mRealTime ? rt - mRealTime : 0f;
		mRealTime = rt;
		return mRealDelta;
	}
}

public class UITweener : IgnoreTimeScale
{
	public delegate void TweenFinishedCallback(UITweener tween);

	public TweenFinishedCallback onFinished;
	public float duration = 1f;
	public int tweenGroup;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mDuration, mAmountPerDelta = 1f, mFactor;

	float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = (duration > 0f ? 1f / duration : 1000f) * (mAmountPerDelta < 0f ? -1f : 1f);
			}
			return mAmountPerDelta;
		}
	}

	protected void Start() { Update(); }

	protected void Update()
	{
		// Always steps by real time, with no ignoreTimeScale switch, unlike NGUI's UITweener,
		// which can follow scaled game time instead.
		mFactor += amountPerDelta * UpdateRealTimeDelta();
		if (mFactor > 1f || mFactor < 0f)
		{
			mFactor = mFactor > 1f ? 1f : 0f;
			OnUpdate(mFactor, true);
			if (onFinished != null) onFinished(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f)) enabled = false;
		}
		else OnUpdate(mFactor, false);
	}

	public void Play(bool forward)
	{
		float a = amountPerDelta;
		mAmountPerDelta = forward ? System.Math.Abs(a) : -System.Math.Abs(a);
		if (!enabled) ResetRealTime();
		enabled = true;
	}

	public void Reset()
	{
		mFactor = mAmountPerDelta < 0f ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	// Not abstract: code and placeholder prefabs may hold a bare UITweener.
	protected virtual void OnUpdate(float factor, bool isFinished) { }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	// As NGUI: a panel on the object, else the first widget in it.
	protected override void OnUpdate(float factor, bool isFinished)
	{
		float a = from + (to - from) * factor;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) { panel.alpha = a; return; }
		UIWidget w = gameObject.GetComponentInChildren<UIWidget>();
		if (w != null) w.alpha = a;
	}
}
