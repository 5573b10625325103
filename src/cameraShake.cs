using UnityEngine;

/// <summary>
/// Shakes the camera around its place for a moment, then puts it back.
/// </summary>
public class cameraShake : MonoBehaviour
{
	public float duration = 0.5f;
	public float amount = 0.3f;

	float timeLeft;
	Vector3 originalPosition;

	public void Shake()
	{
		if (timeLeft <= 0f)
			originalPosition = transform.localPosition;
		timeLeft = duration;
	}

	void Update()
	{
		if (timeLeft <= 0f)
			return;
		timeLeft -= Time.deltaTime;
		if (timeLeft > 0f)
			transform.localPosition = originalPosition + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f);
		else
			transform.localPosition = originalPosition;
	}
}
