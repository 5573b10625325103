/*
 * Draws an animated hand cursor that slides across the screen from one world position to another
 * to demonstrate a swipe, repeating until stopped. Start stores this component's object in a
 * static field, so it must run before startTutorialAnimation. That method projects both points to
 * screen space and starts a named iTween value tween on the stored object. iTween calls
 * myUpdateFunction on each step to move the cursor rectangle, and myCompleteFunction at the end,
 * which queues the next pass after a one-second pause. OnGUI draws the texture while the animation
 * is active and the game is not paused.
 */
using UnityEngine;
using System.Collections;

public class TouchShootTutorial : MonoBehaviour {
	static Vector3 start_point,current_point,end_point;
	static Rect handcursor_rect;
	static GameObject gobj;
	static bool active;
	static Texture handcursor_tx=null;
	static int state;
	void Start () {
		gobj = gameObject;
	}
		
	public static void startTutorialAnimation(Vector3 start, Vector3 end){
		if(handcursor_tx == null){
			handcursor_tx = Resources.Load("strikerGui/flecha4") as Texture;
			// The texture and size are set up only on the first call: the cursor is 8% of the
			// screen width wide, and its height keeps the texture's aspect ratio. For example, a
			// 1000 px wide screen and a 200x100 texture give an 80x40 rectangle.
			handcursor_rect = new Rect(0,0,Screen.width * 0.08f,Screen.width * 0.08f * handcursor_tx.height / handcursor_tx.width);
		}
		Camera cam = Camera.main;
		start_point = cam.WorldToScreenPoint(start);
		end_point = cam.WorldToScreenPoint(end);
		current_point = new Vector3(start_point.x,start_point.y,start_point.z);
		Hashtable hash = new Hashtable();
		hash.Add("name","cursor_tutorial");
		hash.Add("from",start_point);
		hash.Add("to",end_point);
		hash.Add("time",2);
		hash.Add("onupdate","myUpdateFunction");
		hash.Add("oncomplete","myCompleteFunction");
		hash.Add("easetype",iTween.EaseType.easeInCubic);
		// The callbacks are passed by name, so iTween invokes them on gobj; this component must
		// sit on that object for them to be found.
		iTween.ValueTo(gobj,hash);
		state = 0;
		active = true;
	}
	
	public static void stopTutorialAnimation(){
		// Stopping the tween by name ends the repeating chain, because each pass is only started
		// from the previous pass's completion.
		iTween.StopByName("cursor_tutorial");
		active = false;
}
	
	void OnDestroy(){
		// Stops the named tween so that no further callbacks are scheduled once this object is
		// gone.
		stopTutorialAnimation();
	}
	
	public void myUpdateFunction(Vector3 pos){
		handcursor_rect.x = pos.x - handcursor_rect.width/2;
		// Screen points have y pointing up, while GUI rectangles have y pointing down, hence
		// Screen.height minus pos.y. Subtracting half the width and height centres the cursor on
		// the point.
		handcursor_rect.y = Screen.height - pos.y - handcursor_rect.height/2;
	}
	
	public void myStartFunction(){
		// Runs when a delayed pass actually begins, releasing OnGUI's hold on the end point.
		state = 0;
	}
	
	public void myCompleteFunction(){
		// State 1 covers the one-second delay before the next pass. During that time OnGUI keeps
		// the cursor at the end point, overriding the start position set just below.
		state = 1;
		handcursor_rect.x = start_point.x - handcursor_rect.width/2;
		handcursor_rect.y = Screen.height - start_point.y - handcursor_rect.height/2;
		Hashtable hash = new Hashtable();
		hash.Add("name","cursor_tutorial");
		hash.Add("from",start_point);
		hash.Add("to",end_point);
		hash.Add("time",2);
		hash.Add("delay",1);
		hash.Add("onstart","myStartFunction");
		hash.Add("onupdate","myUpdateFunction");
		hash.Add("oncomplete","myCompleteFunction");
		hash.Add("easetype",iTween.EaseType.easeInCubic);
		iTween.ValueTo(gobj,hash);
	}
	void OnGUI(){
		if(active && !GlobalData.pauseState){
			if(state == 1){
				handcursor_rect.x = end_point.x - handcursor_rect.width/2;
				handcursor_rect.y = Screen.height - end_point.y - handcursor_rect.height/2;
			}
			GUI.DrawTexture(handcursor_rect,handcursor_tx);
		}
	}
}
