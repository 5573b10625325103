// Stand-in for the Unity engine: a state machine whose current state is the one last played or
// triggered; bool parameters and playback speed.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		string state = "idle";

		public float speed = 1f;

		public void Play(string stateName) { state = stateName; }
		public void SetTrigger(string name) { state = name; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }

		internal override void OnCloned() { bools = new Dictionary<string, bool>(bools); }
	}
}
