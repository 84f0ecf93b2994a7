// Stand-in for NGUI's UITweener: the base of the Tween* components. While enabled it moves a
// factor from 0 to 1 (or back) over duration seconds, lets the subclass apply it, and when it is
// done calls onFinished and sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public delegate void OnFinished(UITweener tween);

	public Style style = Style.Once;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	bool mStarted = false;
	float mLastRealTime = 0f;
	float mAmountPerDelta = 1f;
	float mFactor = 0f;

	public float amountPerDelta
	{
		get
		{
			float amount = (duration > 0f) ? 1f / duration : 1000f;
			return (mAmountPerDelta < 0f) ? -amount : amount;
		}
	}

	void OnEnable()
	{
		mLastRealTime = Time.realtimeSinceStartup;
	}

	void Start()
	{
		Update();
	}

	void Update()
	{
		// Real time goes on while Time.timeScale is 0 (the game pauses that way).
		float now = Time.realtimeSinceStartup;
		float delta = ignoreTimeScale ? now - mLastRealTime : Time.deltaTime;
		mLastRealTime = now;

		if (!mStarted)
		{
			mStarted = true;
			delta = 0f;
		}

		mAmountPerDelta = amountPerDelta;
		mFactor += mAmountPerDelta * delta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}

		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);

			if (onFinished != null) onFinished(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}

			// A callback may have played the tween again; stop only if it is still at its end.
			if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f))
			{
				enabled = false;
			}
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	/// <summary>
	/// Back to the start of the current direction.
	/// </summary>
	public void Reset()
	{
		mStarted = false;
		mFactor = (mAmountPerDelta < 0f) ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>
	/// The T of go (added when it has none), set up to play once forward over duration from the
	/// next frame.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}
