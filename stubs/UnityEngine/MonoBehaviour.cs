// Stand-in for the Unity engine: base of the game's scripts; Invoke and coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>Calls the named method of this script after delay seconds of game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Runtime.invokes.Add(new Runtime.Pending { target = this, method = methodName, due = Time.time + time });
		}

		/// <summary>Runs the routine to its first yield now, then one step a frame; a yielded WWW
		/// holds it until the download is done.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Runtime.coroutines.Add(new Runtime.Pending { target = this, routine = routine });
		}

		/// <summary>Drops the routines this script started.</summary>
		public void StopAllCoroutines()
		{
			Runtime.coroutines.RemoveAll(p => p.target == this);
		}

		internal override void OnCloned()
		{
			awoken = false;
			started = false;
		}
	}
}
