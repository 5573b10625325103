/*
 * Sets a progress bar and its optional labels from a 0 to 1 fraction.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour 
{
	private	UIProgressBar	progressBar;
	public	UILabel[]		infoLabels;
	private UISprite		arrow;
	
	// Use this for initialization
	void Awake ()
	{
		progressBar=GetComponent<UIProgressBar>(); 
	}

	public	void	SetPercent(float percent)
	{	float	perc=percent*100;
		// The bar snaps down to a multiple of 5% while the labels show the rounded percent: 0.37
		// fills 0.35 but reads 37%.
		progressBar.value=(Mathf.RoundToInt(perc)/5*5)/100.0f;
		if(infoLabels==null) return;
		for(int i=0;i<infoLabels.Length;i++)
		{
			infoLabels[i].text=Mathf.RoundToInt(percent*100.0f).ToString()+"%";
		}
	}
}
