// Stand-in for NGUI's tweens: each moves an object from where it is to the value given, over the duration,
// a step each frame; a new Begin on the same object replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	protected static void Begin<T>(GameObject go, float duration, Action<float> apply) where T : UITweener, new() {
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.StopAllCoroutines();
		tween.StartCoroutine(Run(duration, apply));
	}

	static IEnumerator Run(float duration, Action<float> apply) {
		for (float t = 0; t < duration; ) {
			yield return null;
			t += Engine.step;
			apply(Math.Min(1, t / duration));
		}
	}
}

public class TweenPosition : UITweener {
	public static void Begin(GameObject go, float duration, Vector3 localPosition) {
		Vector3 from = go.transform.localPosition;
		Begin<TweenPosition>(go, duration, f => go.transform.localPosition = Vector3.Lerp(from, localPosition, f));
	}
}

public class TweenScale : UITweener {
	public static void Begin(GameObject go, float duration, Vector3 localScale) {
		Vector3 from = go.transform.localScale;
		Begin<TweenScale>(go, duration, f => go.transform.localScale = Vector3.Lerp(from, localScale, f));
	}
}

// Moves to the target's position.
public class TweenTransform : UITweener {
	public static void Begin(GameObject go, float duration, Transform target) {
		Vector3 from = go.transform.position;
		Begin<TweenTransform>(go, duration, f => go.transform.position = Vector3.Lerp(from, target.position, f));
	}
}
