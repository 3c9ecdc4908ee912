// Stand-in for NGUI (UI toolkit) tweens: factor 0 -> 1 (or back) over duration in game time, eased linearly.
using UnityEngine;

/// <summary>
/// Subclasses each put the factor onto one property in Sample. Update steps the factor over
/// duration while Play has set a direction, then sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseIn, EaseOut, BounceIn = 4 }
	public Method method;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor;
	int dir;

	public void Play (bool forward) {
		dir = forward ? 1 : -1;
		enabled = true;
	}

	public void Reset () {
		factor = 0f;
		dir = 0;
		enabled = false;
		Sample(0f);
	}

	void Update () {
		if (dir == 0) return;
		float end = dir > 0 ? 1f : 0f;
		factor = duration > 0f ? Mathf.Clamp01(factor + dir * Time.deltaTime / duration) : end;
		Sample(factor);
		if (factor != end) return;
		int was = dir;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		if (dir != was) return;
		dir = 0;
		enabled = false;
	}

	protected abstract void Sample (float f);
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample (float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	protected override void Sample (float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenColor : UITweener {
	public Color from = Color.white, to = Color.white;
	protected override void Sample (float f) {
		UIWidget w = GetComponentInChildren<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, f);
	}
}

public class TweenTransform : UITweener {
	public Transform from, to;
	protected override void Sample (float f) {
		if (from == null || to == null) return;
		transform.position = Vector3.Lerp(from.position, to.position, f);
		transform.rotation = Quaternion.Lerp(from.rotation, to.rotation, f);
		transform.localScale = Vector3.Lerp(from.localScale, to.localScale, f);
	}
}
