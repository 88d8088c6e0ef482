// Stand-in for NGUI's tweens: each Update moves the tween by deltaTime / duration; at its end it
// disables itself and sends callWhenFinished to eventReceiver.
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;
	Direction direction = Direction.Forward;

	public void Play(bool forward)
	{
		direction = forward ? Direction.Forward : Direction.Reverse;
		enabled = true;
	}

	// Back to the start of the current direction.
	public void Reset()
	{
		factor = direction == Direction.Forward ? 0 : 1;
		Sample(factor);
	}

	void Update()
	{
		factor += (int)direction * (duration > 0 ? Time.deltaTime / duration : 1);
		bool finished = direction == Direction.Forward ? factor >= 1 : factor <= 0;
		factor = Mathf.Clamp01(factor);
		Sample(factor);
		if (!finished) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
	}

	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;

	protected override void Sample(float f)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = from + (to - from) * f;
	}
}
