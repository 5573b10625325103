// Stand-in for the Unity engine: a line through points.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }

		internal override void OnCloned()
		{
			base.OnCloned();
			positions = (Vector3[])positions.Clone();
		}
	}
}
