// Stand-in for the Unity engine: legacy animation clips by name; the host adds the clips.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		public WrapMode wrapMode;
		/// <summary>The clip last played or faded in, null when stopped.</summary>
		public string playing { get; private set; }

		public void AddClip(string name, float length)
		{
			states.Add(new AnimationState { name = name, length = length });
		}

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		public bool Play()
		{
			playing = states.Count > 0 ? states[0].name : null;
			return playing != null;
		}

		public void CrossFade(string animation)
		{
			if (this[animation] != null)
				playing = animation;
		}

		public void Stop() { playing = null; }

		internal override void OnCloned()
		{
			base.OnCloned();
			states = states.ConvertAll(s => new AnimationState { name = s.name, length = s.length, wrapMode = s.wrapMode, layer = s.layer });
		}
	}
}
