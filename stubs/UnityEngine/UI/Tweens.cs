// Stand-in for the UI library's (NGUI-style) tweens: added to an object, a tween waits "delay" seconds,
// then moves its value from "from" to "to" over "duration" seconds (driven by Update and Time.deltaTime,
// evenly), and at the end turns itself off and sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	float mTime;

	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	void Update()
	{
		mTime += Time.deltaTime;
		if (mTime < delay)
			return;
		float factor = duration > 0f ? Mathf.Clamp01((mTime - delay) / duration) : 1f;
		Sample(factor);
		if (factor < 1f)
			return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this);
	}

	// Sets the value a share of the way from "from" to "to".
	protected abstract void Sample(float factor);
}

// Fades the widgets of its object.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor)
	{
		foreach (UIWidget w in GetComponents<UIWidget>())
			w.alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
