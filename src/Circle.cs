/*
 * Draws an ellipse with the LineRenderer in local space and rebuilds it every frame, so radius
 * changes appear at once.
 */
using UnityEngine;

public class Circle : MonoBehaviour 
{
	public int segments;
	public float xradius, yradius;
	LineRenderer line;

	void Start () 
	{
		line = gameObject.GetComponent<LineRenderer>();

		line.SetVertexCount (segments + 1);
		line.useWorldSpace = false;			
		CreatePoints();
	}

	void Update()
	{
		CreatePoints();
	}

	void CreatePoints ()
	{
		float x;
		float z;
		float angle = 20f;
		float y = 0;
		
		// segments + 1 points, starting at 20 degrees, bring the last point back onto the first
		// and close the loop.
		for (int i = 0; i < (segments + 1); i++)
		{
			x = Mathf.Sin (Mathf.Deg2Rad*angle) * xradius;
			z = Mathf.Cos (Mathf.Deg2Rad*angle) * yradius;
			
			line.SetPosition (i,new Vector3(x,z,y) );
			
			angle += (360f / segments);
		}
	}
}
