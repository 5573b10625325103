// Stand-in for the NGUI interface kit: a panel grouping widgets.
public class UIPanel : UnityEngine.MonoBehaviour { }
