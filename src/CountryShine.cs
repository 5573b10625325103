using UnityEngine;

public class CountryShine : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Alpha swings between 0.25 and 0.35 once per second.
		renderer.material.SetColor("_TintColor", new Color(1f, 1f, 1f, ( Mathf.Cos( Time.time * 2f * Mathf.PI)) * 0.05f + 0.3f));
	}
}
