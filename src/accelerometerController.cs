using UnityEngine;
using System.Runtime.InteropServices;



/// <summary>
/// Draws the tilt-aiming HUD, a ball image with a pointer showing the current tilt, and passes that
/// tilt to the native logic every frame.
/// </summary>
public class accelerometerController : MonoBehaviour {
	
	
	private Texture2D ball;	
	private Rect ballRect;
	private GUIStyle ballStyle;
	
	private Texture2D pointer;	
	private Rect pointerRect;
	private GUIStyle pointerStyle;
	
	private Vector2 accelDirOffset;
	private Vector2 accelDir;
	private Vector2 accelDirLast;
	
	
	
	[DllImport ("StrikerLogic")]
	static private extern void setAccelerometer(float x, float y);
	
	
	private bool setOffset = true;
	void Start () { 
		
		//ball
		ballRect = new Rect(Screen.width - Screen.width*0.1f
							- 4*Screen.height*0.01f 
							- Screen.width*0.1f*199/136,
							Screen.height*0.01f + Screen.width*0.1f*189/136 - Screen.width*0.1f,
							Screen.width*0.1f, 
							Screen.width*0.1f);
		ball = (Texture2D)Resources.Load("strikerGui/strikerHUD/proporcions", typeof(Texture2D));
		ballStyle = new GUIStyle();
		ballStyle.normal.background = ball;
		
		//pointer
		pointerRect = new Rect(ballRect.xMin, ballRect.yMin, Screen.width*0.05f, Screen.width*0.05f);
		pointer = (Texture2D)Resources.Load("strikerGui/strikerHUD/pointer", typeof(Texture2D));
		pointerStyle = new GUIStyle();
		pointerStyle.normal.background = pointer;
		
		accelDir = new Vector2();
		accelDirOffset = new Vector2();
		accelDirLast = new Vector2(0, 0);
		
	}
	
	Vector2 normalizeAccel(Vector2 orig)
	{
		//re-direccionem android per qua n'hi hagi prou en passar-li vector accel
		orig.x = - Input.acceleration.y;
		orig.y = - Input.acceleration.x;
		return orig;
	}
	
	Vector2 normalizeAccelOffset(Vector2 orig)
	{
		orig = normalizeAccel(orig);
 
		//calcul del offset
		orig.y = orig.y - accelDirOffset.y;
		
		
		//rangs acceptats (limit per dalt 50%, limit per baix 50%)
		if(orig.y < -0.5f)
			orig.y = -0.5f;
		if(orig.y > 0.5f)
			orig.y = 0.5f;
		if(orig.x < -0.5f)
			orig.x = -0.5f;
		if(orig.x > 0.5f)
			orig.x = 0.5f;
			
		//ampliem el domini a [-1,1]
		orig.x = orig.x*2;
		orig.y = orig.y*2;
		
		//si només es una petita variacio la considerem nula i aixi podem realizar tirs concrets
		if(Mathf.Abs(orig.x - accelDirLast.x) < 0.1f)
			orig.x = accelDirLast.x;
		if(Mathf.Abs(orig.y - accelDirLast.y) < 0.1f)
			orig.y = accelDirLast.y;
			
			
		//guardem el correcte per la proxima vegada que esterem amb valors aturats
		accelDirLast.x = orig.x;
		accelDirLast.y = orig.y;		
		return orig;
	}
	
	void OnGUI()
	{
		
		if(GlobalData.forceBall < 15)
		{
			return;
		}
		
		//  draw ball
		GUI.Label(ballRect, string.Empty, ballStyle );
		

		//draw pointer
		pointerRect.x = ballRect.x + ballRect.width*0.5f - pointerRect.width*0.5f - accelDir.x*ballRect.width*0.5f;
		pointerRect.y = ballRect.y + ballRect.height*0.5f - pointerRect.height*0.5f + accelDir.y*ballRect.height*0.5f;
		GUI.Label(pointerRect, string.Empty, pointerStyle );
	
	}
	
	void Update () {
		
		//retornem si no estem a l'estat necesari
		if(GlobalData.forceBall == 0)
		{
			setAccelerometer(0,0);
			setOffset = true;
			return;
		}
		
		// Below the 15 threshold the native side gets zero tilt but the captured neutral is kept.
		if(GlobalData.forceBall < 15)
		{
			setAccelerometer(0,0);
			return;
		}
		
		if(setOffset)
		{
			accelDirOffset = normalizeAccel(accelDirOffset);
			setOffset = false;
		}
		
		accelDir = normalizeAccelOffset(accelDir);

		// Y is sent with its sign flipped.
		setAccelerometer(1.0f * accelDir.x, -1.0f * accelDir.y);


		
	}//end update
}
