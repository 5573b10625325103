// Stand-in for the iTween animation plug-in: ValueTo tweens a Vector3 over frames and sends the
// onstart, onupdate (with the value) and oncomplete messages to the target.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInCubic }

	Vector3 from, to;
	float time, delay, elapsed;
	EaseType easeType;
	string tweenName, onStart, onUpdate, onComplete;
	bool begun;

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.tweenName = args["name"] as string;
		tween.from = (Vector3)args["from"];
		tween.to = (Vector3)args["to"];
		tween.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f;
		// Without an easetype this stub eases linearly, while the iTween plug-in defaults to
		// easeOutExpo.
		tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.onStart = args["onstart"] as string;
		tween.onUpdate = args["onupdate"] as string;
		tween.onComplete = args["oncomplete"] as string;
	}

	/// <summary>Stops the running tweens of that name.</summary>
	public static void StopByName(string name)
	{
		foreach (GameObject go in Runtime.AllObjects())
			foreach (Component c in go.components.ToArray())
				if (c is iTween && ((iTween)c).tweenName == name)
					Destroy(c);
	}

	void Update()
	{
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (!begun)
		{
			begun = true;
			if (onStart != null)
				gameObject.SendMessage(onStart);
		}
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		float eased = easeType == EaseType.easeInCubic ? t * t * t : t;
		if (onUpdate != null)
			gameObject.SendMessage(onUpdate, from + (to - from) * eased);
		if (t >= 1f)
		{
			Destroy(this);
			if (onComplete != null)
				gameObject.SendMessage(onComplete);
		}
	}
}
