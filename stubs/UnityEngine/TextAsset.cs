// Stand-in for the Unity engine: a text file from Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}
}
