// Stand-in for the NGUI interface kit: a bar filled from 0 to 1.
public class UIProgressBar : UnityEngine.MonoBehaviour
{
	public float value;
}
