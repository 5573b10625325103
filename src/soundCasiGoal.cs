/*
 * Plays near-miss sounds when the ball enters this trigger. It cycles through three clips, taken
 * from the AudioController object at start, in the order first, second, third, then back to first.
 * Nothing plays while audio is paused.
 */
using UnityEngine;

public class soundCasiGoal : MonoBehaviour {
	
	private AudioClip casi1;
	private AudioClip casi2;
	private AudioClip casi3;
	private int casiGol;
	
	// Use this for initialization
	void Start () {
		
		casiGol = 0;
		AudioController ac = GameObject.Find("AudioController").GetComponent<AudioController>();
		casi1 = ac.casigol1;
		casi2 = ac.casigol2;
		casi3 = ac.casigol3;
		
	}
	
	void OnTriggerEnter(Collider other) {
		
		if(other.name.Equals("ball"))
		{
            if (AudioController.paused)
                return;
			switch(casiGol)
			{
				case 0:
					AudioSource.PlayClipAtPoint(casi1, gameObject.transform.position);
					casiGol++;
					break;
				case 1:
					AudioSource.PlayClipAtPoint(casi2, gameObject.transform.position);
					casiGol++;
					break;
				case 2:
					AudioSource.PlayClipAtPoint(casi3, gameObject.transform.position);
					casiGol = 0;
					break;
			}
			
		}
	}
}
