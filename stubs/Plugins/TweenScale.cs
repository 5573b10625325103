// Stand-in for the NGUI interface kit: scales an object to a size over frames.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
	Vector3 from, to;
	float duration, elapsed;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		transform.localScale = from + (to - from) * t;
		if (t >= 1f)
			enabled = false;
	}
}
