/*
 * Turns single-finger touches into swipe and tap events. Update tracks the touch across frames in
 * static fields, classifies a fast enough drag by its dominant direction, and records a tap when
 * the finger lifts without moving far. Each event goes into a static list with an expiry time, so
 * it can be polled through getMyInput for dequeueTime seconds unless removed first.
 * initInputManager resets all state and sets that lifetime.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputManager : MonoBehaviour 
{
	public enum INPUT
	{
		SWIPE_UP = 0,
		SWIPE_DOWN,
		SWIPE_LEFT,
		SWIPE_RIGHT,
		TAP,
		NONE,
	}
	
	public class MyInput
	{
		public INPUT input;
		public float nextTimeDequeue;
	}
	
	private static Vector2 toucheDeltaDistance = Vector2.zero;
	private static bool swipped = false;
	private static bool fingerDown = false;
	private static INPUT input = INPUT.NONE;
	private static List<MyInput> list = new List<MyInput>();
	private static float dequeueTime = 0.2f;
	
	public static void initInputManager (float _dequeueTime)
	{
		toucheDeltaDistance = Vector2.zero;
		dequeueTime = _dequeueTime;
		swipped = false;
		fingerDown = false;
		input = INPUT.NONE;
		list.Clear();
	}
	// Update is called once per frame
	void Update () 
	{
		// Iterates backwards so RemoveAt does not shift entries that are still to be checked.
		for (int i = list.Count - 1; i >= 0; i--)
		{
			if(Time.timeSinceLevelLoad >= list[i].nextTimeDequeue)
				list.RemoveAt(i);
		}
		
		if(Input.touchCount == 0)
		{
			toucheDeltaDistance = Vector2.zero;
			swipped = false;
			input = INPUT.NONE;
		}
		else if((Input.touchCount == 1) && (Input.GetTouch(0).phase == TouchPhase.Began))
			fingerDown = true;
		else if((Input.touchCount == 1) && (Input.GetTouch(0).phase == TouchPhase.Moved))
		{
			toucheDeltaDistance += Input.GetTouch(0).deltaPosition;
			// A swipe needs accumulated travel of at least 1% of screen width (8 pixels on an
			// 800-wide screen) and this frame's speed of at least 1000 pixels per second; swipped
			// blocks a second swipe until all fingers lift.
			float velocity = (Input.touches[0].deltaPosition / Input.touches[0].deltaTime).magnitude;
			if(toucheDeltaDistance.magnitude >= Screen.width * 0.01f && !swipped && velocity >= 1000.0f)
			{
				fingerDown = false;
				Vector2 normal = toucheDeltaDistance.normalized;
				// The dominant axis decides the direction; an exact diagonal matches no branch and
				// produces no event.
				if(normal.x > 0 && normal.x > Mathf.Abs(normal.y))
				{
					swipped = true;
					input = INPUT.SWIPE_RIGHT;
					addToList();
				}
				else if(normal.x < 0 && Mathf.Abs(normal.x) > Mathf.Abs(normal.y))
				{
					swipped = true;
					input = INPUT.SWIPE_LEFT;
					addToList();
				}
				else if(normal.y > 0 && normal.y > Mathf.Abs(normal.x))
				{
					swipped = true;
					input = INPUT.SWIPE_UP;
					addToList();
				}
				else if(normal.y < 0 && Mathf.Abs(normal.y) > Mathf.Abs(normal.x))
				{
					swipped = true;
					input = INPUT.SWIPE_DOWN;
					addToList();
				}
			}
		}
		else if((Input.touchCount == 1) && (Input.GetTouch(0).phase == TouchPhase.Ended))
		{
			// A tap needs a Began phase first and less than 1% of screen width of travel; a swipe
			// clears fingerDown, so a swiped touch never also taps.
			if(fingerDown && toucheDeltaDistance.magnitude < Screen.width * 0.01f)
			{
				input = INPUT.TAP;
				addToList();
			}
			else
				fingerDown = false;
		}
	}
	private static void addToList ()
	{
		MyInput info = new MyInput();
		info.input = input;
		info.nextTimeDequeue = Time.timeSinceLevelLoad + dequeueTime;
		list.Add(info);
	}
	public static void remove (MyInput value)
	{
		if(list.Count == 0) return;
		list.Remove(value);
	}
	public static MyInput getMyInput ()
	{
		// Returns the oldest unexpired event without removing it, so it stays until it expires or
		// is passed to remove.
		if(list.Count == 0) return null;
		MyInput returnValue = list[0];
		return returnValue;
	}
	
	public static INPUT getInput ()
	{
		return input;
	}
}
