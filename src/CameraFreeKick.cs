/*
 * Runs the free-kick view. Enabling it swaps from the main camera to this one, sets the target
 * goal from the native half value, and places the camera on the far side of the ball from that
 * goal. Each frame it sends direction inputs to the native StrikerLogic library and reads a swipe.
 * On release, the swipe becomes a shot vector built from a raycast and a duration-based force, and
 * that vector is sent to the library. The view closes one second after a shot, or ten seconds
 * after it was enabled.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class CameraFreeKick : MonoBehaviour {
	
	[DllImport ("StrikerLogic")]
	static private extern void setInputsFreeKick(float x, float y, float z);
	[DllImport ("StrikerLogic")]
	static private extern int getHalfValue();
	[DllImport ("StrikerLogic")]
	static private extern void updateStateFK();
	[DllImport ("StrikerLogic")]
	static private extern void setInputsFK(float x, float y, bool push, bool push2);
	
	
	public float distanceFromBall = 140;
	public float heightFromGoal = 40;
	public float heightCamera = 65;
	
	private const int forceMax = 280;
	private const int forceMin = 86;
	private const float maxAngle = 0.7853982f;
	/// <summary>
	/// 0 means waiting for a press, 1 means pressed in the valid area, and 2 means the shot was
	/// sent and the view is waiting to close.
	/// </summary>
	private int state = 0;
	private bool enabled = false;
	private Vector3 initPoint = Vector3.zero;
	private Vector3 endPoint  = Vector3.zero;
	private Vector3 aux;
	private float initTime;
	private float endTime;
	private float maxTime;
	private RaycastHit hit;
	private Ray pointRay;
	private GameObject completeBall;
	private GameObject mainCamera;
	private float timeEnabled;	

	private bool tutorial_first_time = true;
	
	// Use this for initialization
	void Start () {
		completeBall = GameObject.Find("CompleteBall");
		mainCamera = GameObject.Find("Main Camera");
		tutorial_first_time = true;
		disableCameraFreeKick();
	}

	public void enableCameraFreeKick()
	{
		if(enabled)
			return;
		timeEnabled = Time.realtimeSinceStartup;

		mainCamera.camera.enabled = false;
		enabled = true;
		if(getHalfValue() == 1)
		{
			GlobalData.destinationGoal = new Vector3(0, 0, 707);
		}
		else
		{
			GlobalData.destinationGoal = new Vector3(0, 0, -707);
		}
		// The camera sits distanceFromBall units from the ball along the goal-to-ball direction,
		// raised to heightCamera, and looks at the ball at heightFromGoal.
		aux = completeBall.transform.position-GlobalData.destinationGoal;
		aux = aux.normalized;
		aux = aux*distanceFromBall + completeBall.transform.position;
		aux.y = heightCamera;
		transform.position = aux;
		aux = completeBall.transform.position;
		aux.y = heightFromGoal;
		if(aux != Vector3.zero)
			transform.LookAt(aux);
		camera.enabled = true;
		if(tutorial_first_time)
		{
			aux.x = GlobalData.destinationGoal.x;
			aux.y = GlobalData.destinationGoal.y + 50; 
			aux.z = GlobalData.destinationGoal.z;
			TouchShootTutorial.startTutorialAnimation(completeBall.transform.position,aux);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!enabled)
			return;
		// The timeout closes the view, but the rest of this frame still runs, with state reset to
		// 0.
		if((timeEnabled + 10.0f) < Time.realtimeSinceStartup)
			disableCameraFreeKick();

		//establim el vector de direccio del moviment de la camera guiada per ball pointer
		if(completeBall.transform.position.x < 0)		
			aux.y = 1.0f;
		else
			aux.y = -1.0f;
			
		if(GlobalData.destinationGoal.z < 0)
			aux.x = -1.0f;
		else
			aux.x = 1.0f;
			
		setInputsFK(aux.x, aux.y, false, false);

		if(Input.GetMouseButtonDown(0) && state == 0)
		{
			TouchShootTutorial.stopTutorialAnimation();
			tutorial_first_time = false;
			state = 1;
			initPoint = Input.mousePosition;
			// A press in the top-right corner, outside the 30% to 70% horizontal band, or in the
			// upper half of the screen is rejected by resetting state to 0.
			if(initPoint.x > Screen.width*0.8f
				&& initPoint.y > Screen.height*0.8f)
			{
				state = 0;
				return;
			}
			if(initPoint.x > Screen.width*0.7f
				|| initPoint.x < Screen.width*0.3f)
			{
				state = 0;
				return;
			}
			initTime = Time.realtimeSinceStartup;
			if(initPoint.y >= Screen.height*0.5f)
			{
				state = 0;
			}
		}
		if(Input.GetMouseButtonUp(0) && state == 1)
		{
			state = 2;
			endPoint = Input.mousePosition;
			endTime = Time.realtimeSinceStartup;
			setVectorAndForce();
			maxTime = Time.realtimeSinceStartup + 1.0f; // wait 1 second to make sure the ball has left the camera area
			setInputsFreeKick(aux.x, aux.y, aux.z);
		}	
		if(state == 2 && maxTime < Time.realtimeSinceStartup)
		{
			disableCameraFreeKick();
		}
		updateStateFK();
	}
	
	private void disableCameraFreeKick()
	{
		state = 0;
		enabled = false;
		camera.enabled = false;
		mainCamera.camera.enabled = true;
	}
	
	public bool isDisabled()
	{
		return !enabled;
	}
	
	private Vector3 getCorrectedVector(Vector3 result)
	{
		// The aim point is the raycast hit under the pointer within 1000 units, or else a point
		// 1000 units ahead. Any downward component of the ball-to-aim vector is cleared.
		pointRay = camera.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(pointRay, out hit, 1000))
		{
			result = hit.point;
		}
		else
		{
			result = this.transform.position + this.transform.forward*1000;
		}
		result = result - completeBall.transform.position;
		if(result.y < 0)
			result.y = 0;
		return result;
	}
	
	private void setVectorAndForce()
	{
		float f;
		Vector3 dest = Vector3.zero;
		// Longer swipes give weaker shots: 0.3 s gives 280/1 = 280, 1.5 s gives 280/2 = 140, and 3
		// s gives 280/3.5 = 80, which is raised to forceMin, 86.
		f = max(forceMax/max((endTime - initTime) + 0.5f,1), forceMin);
		dest = getCorrectedVector(dest);
		dest.Normalize();
		aux = dest*f;
	}
	
	private float max(float a, float b)
	{
		if(a > b)
			return a;
		return b;
	}
	private float min(float a, float b)
	{
		if(a < b)
			return a;
		return b;
	}
}
