/*
 * Starts every animation state at a random offset so that copies play out of step.
 */
using UnityEngine;

public class RandomPlay : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		foreach (AnimationState state in animation)
		{
			state.time = (int)(Random.value * 100) % state.length;
		}
		animation.Play ();
	}
}
