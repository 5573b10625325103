using UnityEngine;

public class FXEffectsReseter : MonoBehaviour 
{
	// This script resets any particle effects when the GameObject is enabled.
	
	void OnEnable () 
	{
		// Clears particles left over from the previous activation.
		particleSystem.Clear ();
	}	
}
