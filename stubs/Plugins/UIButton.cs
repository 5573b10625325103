// Stand-in for the NGUI interface kit: a button that runs its onClick delegates on OnClick while
// it is enabled.
using System.Collections.Generic;

public class UIButton : UnityEngine.MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (isEnabled)
			EventDelegate.Execute(onClick);
	}

	internal override void OnCloned() { base.OnCloned(); onClick = new List<EventDelegate>(onClick); }
}
