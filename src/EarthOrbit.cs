/*
 * Turns the globe so that a chosen ship's coordinates face the viewer, and drives the sequence of
 * destroyed ships. goToShip builds a target rotation from start_quat turned by coordx about world
 * Y, then coordy about world X. Update eases toward that rotation until it is within 0.5 degrees.
 * For a dead ship, arrival explodes it and queues its powerup. It then moves on to the next dead
 * ship, or after the last returns to currentShip. cityChanged reports each index and whether that
 * ship is alive.
 */
using UnityEngine;
using System.Collections.Generic;

public class EarthOrbit : MonoBehaviour 
{
	public static event System.Action<int, bool> cityChanged;
	
	public float autoRotationSpeed = 10f;

	public Transform modelShip;

	public int selectedId = -1;
	
	float xSpeed = 100.0f;
	Vector2 lastPoint = Vector2.zero;

	// Use this for initialization
	void Start ()
	{
		tr = transform;
		rotating = false;

		start_quat = transform.rotation;
		originalXRot = transform.localEulerAngles.x;
		originalLocalEuler = transform.localEulerAngles;

	}

	private float startX;
	
	public float yLimit = 30f;

	private float last_speed = 0;
	private Quaternion start_quat;


	private float last_x = 0.0f;
	private float last_speed_x = 0.0f;
	private float last_y = 0.0f;
	private float last_speed_y = 0.0f;

	public bool showingExplosions;

	public int currentShip;
	public int currentDestroyedShip;
	
	private float originalXRot;

	public MainMenu menu;
	public SpaceshipLoader spaceLoader;

	private static Vector3 originalLocalEuler;
	
	/// <summary>
	/// These are static, so every instance shares one target rotation.
	/// </summary>
	private static bool rotating;
	private static Quaternion wantedRotation;

	static Transform tr = null;

	private bool toDestroy = false;



	
	// Update is called once per frame
	void Update () 
	{
		if(rotating)
		{
			// Each frame closes a fixed fraction of the gap, so the turn slows near its end.
			transform.rotation = Quaternion.Lerp(transform.rotation, wantedRotation, Time.deltaTime * autoRotationSpeed);

			if(Quaternion.Angle(wantedRotation, transform.rotation) <= 0.5f)
			{
				rotating = false;

				if(toDestroy)
				{
					Explode();

					menu.addPowerToShow(SpaceshipLoader.getOrderedDeadList()[currentDestroyedShip].powerup);

					currentDestroyedShip ++;

					if(currentDestroyedShip >= SpaceshipLoader.getOrderedDeadList().Count)
					{
						// Invoke calls the method by name, so renaming goToShipAlive or
						// goToShipDead stops this step silently.
						Invoke("goToShipAlive", 1.2f);
					}
					else
					{
						Invoke("goToShipDead", 1.2f);
					}
				}
			}
		}
	}

	public void Explode()
	{
		SpaceshipLoader.getOrderedDeadList()[currentDestroyedShip].obj.GetComponent<Ship>().Explode();
	}

	public void resetRotation()
	{
		transform.rotation = start_quat;
	}

	public void goToShipDead()
	{
		List<SpaceShipData> dead = SpaceshipLoader.getOrderedDeadList();

		if(currentDestroyedShip >= dead.Count)
			return;

		SpaceShipData data = dead[currentDestroyedShip];
		toDestroy = true;
		goToShip(data);

		if(cityChanged != null)
			cityChanged(currentDestroyedShip, false);
	}

	public void goToShipAlive()
	{
		showingExplosions = false;

		List<SpaceShipData> all = SpaceshipLoader.getOrderedList();
		SpaceShipData data = all[currentShip];
		toDestroy = false;
		goToShip(data);
		// Stores the ship's id in PlayerPrefs so it persists between sessions.
		PlayerPrefs.SetInt("lastSelectedID", data.id);

		if(cityChanged != null)
			cityChanged(currentShip, true);
	}

	private void goToShip(SpaceShipData ship)
	{
		// The target is built on the real transform, read back, and the old rotation is restored,
		// so nothing jumps this frame.
		Quaternion oldQ = transform.rotation;
		transform.rotation = start_quat;
		transform.Rotate(0, ship.coordx, 0, Space.World);
		transform.Rotate(ship.coordy, 0, 0, Space.World);
		wantedRotation = transform.rotation;
		transform.rotation = oldQ;
		rotating = true;
	}

	private static float SignedAngleBetween(Vector3 a, Vector3 b, Vector3 n)
	{
		float angle = Vector3.Angle(a, b);
		float sign = Mathf.Sign(Vector3.Dot(n, Vector3.Cross(a, b)));
		
		float signed_angle = angle * sign;
		
		// angle in [0,360)
		float angle360 = (signed_angle + 360) % 360;
		
		return angle360;
	}
}
