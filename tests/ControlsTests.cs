/*
 * Exercises the game's input-driven components in small built scenes: the free-kick camera and its
 * swipe shot, the power bar, tilt input, swipe and tap detection, the finger trail, buttons and
 * the powerup camera. Each test adds only the objects it needs, sets Input fields and steps
 * Runtime, then checks transforms, what GUI drew, or the lines the components write to standard
 * output. Swipe produces that output and Shot reads the free-kick force back out of it, so the two
 * are used together.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ControlsTests : GameTest
{
	/// <summary>
	/// Both are set by FreeKickScene, so every test that uses them calls it first.
	/// </summary>
	CameraFreeKick freeKick;
	GameObject mainCamera;

	/// <summary>Ball at the centre spot, the floor, the main camera, the tutorial and the free-kick camera.</summary>
	void FreeKickScene()
	{
		Scenes.Make("CompleteBall").SetActive(true);
		BoxCollider floor = Add<BoxCollider>("floor");
		// A 4000 by 4000 slab one unit thick centred at y = -0.5, so its top face lies at y = 0
		// under the whole pitch.
		floor.size = new Vector3(4000, 1, 4000);
		floor.transform.position = new Vector3(0, -0.5f, 0);
		floor.gameObject.SetActive(true);
		mainCamera = Scenes.Make("Main Camera");
		mainCamera.AddComponent<Camera>();
		mainCamera.tag = "MainCamera";
		Add<TouchShootTutorial>("tutorial").gameObject.SetActive(true);
		freeKick = Add<Camera>("FreeKickCamera").gameObject.AddComponent<CameraFreeKick>();
		// Both cameras carry the MainCamera tag, so the tests tell them apart by which one is
		// enabled.
		freeKick.tag = "MainCamera";
		// Both cameras are activated together, then one frame lets their start logic run before a
		// test calls enableCameraFreeKick.
		foreach (GameObject go in new[] { mainCamera, freeKick.gameObject })
			go.SetActive(true);
		Runtime.Frame();
	}

	/// <summary>
	/// Finds the first logged setInputsFreeKick(x, y, z) and returns the length of that vector, for
	/// example (0, 0, -280) gives 280. With no such line it returns 0, which the theory below
	/// treats as a press that was ignored. Invariant culture keeps the decimal point readable
	/// whatever the machine's locale.
	/// </summary>
	static float Shot(string output)
	{
		Match m = Regex.Match(output, @"setInputsFreeKick\(([-\d.e]+), ([-\d.e]+), ([-\d.e]+)\)");
		if (!m.Success)
			return 0;
		float[] v = Enumerable.Range(1, 3).Select(i => float.Parse(m.Groups[i].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		return new Vector3(v[0], v[1], v[2]).magnitude;
	}

	/// <summary>Presses at a screen point, holds for the given time and releases at the centre.</summary>
	static string Swipe(float x, float y, float seconds)
	{
		// Presses at (x, y), holds for the given time, moves to (640, 360) and releases, then runs
		// one more frame so the release is seen; only what was written during all this is
		// returned.
		return Output(() =>
		{
			Input.mousePosition = new Vector3(x, y);
			Input.SetMouseButton(0, true);
			Runtime.Run(seconds);
			Input.mousePosition = new Vector3(640, 360);
			Input.SetMouseButton(0, false);
			Runtime.Frame();
		});
	}

	[Fact]
	public void FreeKickPlacesTheCameraShowsTheTutorialAndSendsTheShot()
	{
		FreeKickScene();
		freeKick.enableCameraFreeKick();
		Assert.Equal(new Vector3(0, 0, -707), GlobalData.destinationGoal);
		Assert.Equal(new Vector3(0, 65, 140), freeKick.transform.position);
		Assert.True(freeKick.camera.enabled && !mainCamera.camera.enabled);

		Runtime.Frame();
		// The tutorial's texture is the only texture drawn, and a different y 3.5 s later shows
		// that it moves.
		Rect first = GUI.drawn.Single(d => d.kind == "Texture").rect;
		Runtime.Run(3.5f);
		Rect later = GUI.drawn.Single(d => d.kind == "Texture").rect;
		Assert.NotEqual(first.y, later.y);

		// Stopping the tutorial leaves the scene's other tweens running.
		GameObject other = Scenes.Make("other");
		other.SetActive(true);
		// A five-second tween on an unrelated object, still running when the swipe ends, so its
		// survival shows the tutorial stops only its own tweens.
		iTween.ValueTo(other, new System.Collections.Hashtable { { "from", Vector3.zero }, { "to", Vector3.one }, { "time", 5 } });
		string output = Swipe(640, 200, 0.4f);
		Assert.Empty(GUI.drawn);
		Assert.NotNull(other.GetComponent<iTween>());
		// A 0.4 s swipe from (640, 200) to the centre is expected to give force 280 aimed straight
		// down -z; the pattern lets x be any small value.
		Assert.Equal(280f, Shot(output), 1);
		Assert.Matches(@"setInputsFreeKick\(-?[\d.e-]+, 0, -280\)", output);
		// The main camera must still be off after 0.9 s and back on, with the free-kick camera
		// off, by 1.1 s.
		Runtime.Run(0.9f);
		Assert.False(mainCamera.camera.enabled);
		Runtime.Run(0.2f);
		Assert.True(mainCamera.camera.enabled && !freeKick.camera.enabled);

		// A second free kick with no swipe at all gives up on its own within 10.1 s and hands
		// control back to the main camera.
		freeKick.enableCameraFreeKick();
		Runtime.Run(10.1f);
		Assert.True(mainCamera.camera.enabled && freeKick.isDisabled());
	}

	/// <summary>
	/// The first three rows press outside the accepted area and expect no shot; the last two show
	/// that a longer hold lowers the force, 140 at 1.5 s and 86 at 3 s against 280 at 0.4 s.
	/// </summary>
	[Theory]
	[InlineData(1100, 650, 0.4f, 0f)]
	[InlineData(200, 200, 0.4f, 0f)]
	[InlineData(640, 500, 0.4f, 0f)]
	[InlineData(640, 200, 1.5f, 140f)]
	[InlineData(640, 200, 3f, 86f)]
	public void FreeKickTakesPressesInItsAreaWithForceFromTheSwipeTime(float x, float y, float seconds, float force)
	{
		FreeKickScene();
		freeKick.enableCameraFreeKick();
		Assert.Equal(force, Shot(Swipe(x, y, seconds)), 0);
	}

	[Fact]
	public void PowerBarSweepsInRealTimeAndFiresOnANewTouchOfTheRightHalf()
	{
		UISprite bar = Add<UISprite>("bar");
		bar.width = 200;
		UISprite thumb = Add<UISprite>("thumb", bar.transform);
		PowerShootController power = bar.gameObject.AddComponent<PowerShootController>();
		bar.gameObject.SetActive(true);
		Runtime.Frame();
		// The bar hides itself on its first frame, so it is switched on again before the sweep is
		// measured.
		Assert.False(bar.gameObject.activeSelf);
		bar.gameObject.SetActive(true);

		// Time is halved here, yet the expected values below follow the real 0.1 s steps, which is
		// what sweeping in real time means.
		Time.timeScale = 0.5f;
		// A stationary touch on the right half does not fire; only a touch that has just begun
		// does.
		Input.touches = new[] { Touching(TouchPhase.Stationary, 1000) };
		Runtime.Frame(0.1f);
		Assert.False(power.CustomUpdate());
		Input.touches = new Touch[0];
		for (int i = 0; i < 5; i++)
		{
			Runtime.Frame(0.1f);
			Assert.False(power.CustomUpdate());
		}
		// 300 px a second over a 180 px track: 120 px out, bounced at 90.
		Assert.Equal(30f / 90, power.getValue(), 3);
		Assert.Equal(30f, thumb.transform.localPosition.x, 3);

		// A new touch on the left half at x = 200 does not fire, while one at x = 1000 fires on
		// the very next call without another frame.
		Input.touches = new[] { Touching(TouchPhase.Began, 200) };
		Runtime.Frame(0.1f);
		Assert.False(power.CustomUpdate());
		Input.touches = new[] { Touching(TouchPhase.Began, 1000) };
		Assert.True(power.CustomUpdate());
	}

	[Fact]
	public void TiltIsZeroBelowTheThresholdThenRelativeToTheNeutralClampedAndSteadied()
	{
		accelerometerController tilt = Add<accelerometerController>("tilt");
		tilt.gameObject.SetActive(true);
		GlobalData.forceBall = 10;
		Input.acceleration = new Vector3(0.5f, 0.5f, 0);
		string output = Output(() => Runtime.Frame());
		Assert.Contains("setAccelerometer(0, 0)", output);
		Assert.Empty(GUI.drawn);

		GlobalData.forceBall = 20;
		// From here the reported values are expected relative to a neutral reading, with the GUI
		// showing two textures.
		Input.acceleration = new Vector3(0.2f, 0, 0);
		Runtime.Frame();
		Assert.Equal(new[] { "proporcions", "pointer" }, GUI.drawn.Select(d => d.style.normal.background.name));

		Input.acceleration = new Vector3(-0.1f, -0.2f, 0);
		Assert.Contains("setAccelerometer(0.4, -0.6)", Output(() => Runtime.Frame()));
		// A small change from the previous reading gives the same output, which is the steadying
		// the test name refers to.
		Input.acceleration = new Vector3(-0.12f, -0.22f, 0);
		Assert.Contains("setAccelerometer(0.4, -0.6)", Output(() => Runtime.Frame()));
		// A reading far past the range is clamped to 1 and -1.
		Input.acceleration = new Vector3(-2f, -2f, 0);
		Assert.Contains("setAccelerometer(1, -1)", Output(() => Runtime.Frame()));
	}

	/// <summary>
	/// A swipe needs both distance and speed: 20 px in 0.01 s counts, the same 20 px over 0.1 s is
	/// too slow, and 8 px is too short even in 0.001 s.
	/// </summary>
	[Theory]
	[InlineData(20, 5, 0.01f, "SWIPE_RIGHT")]
	[InlineData(-3, -20, 0.01f, "SWIPE_DOWN")]
	[InlineData(20, 5, 0.1f, "")]
	[InlineData(8, 0, 0.001f, "")]
	public void SwipesNeedDistanceAndSpeedAndCountOncePerTouch(float dx, float dy, float dt, string swipe)
	{
		InputManager.initInputManager(0.2f);
		Add<InputManager>("input").gameObject.SetActive(true);
		Input.touches = new[] { Touching(TouchPhase.Began, 600) };
		Runtime.Frame();
		Input.touches = new[] { Touching(TouchPhase.Moved, 620, new Vector2(dx, dy), dt) };
		Runtime.Frame();
		Assert.Equal(swipe, InputManager.getMyInput() == null ? "" : InputManager.getMyInput().input.ToString());
		if (swipe == "")
			return;
		// Once the swipe is removed, the same touch still being held in the next frame must not
		// register it again.
		InputManager.remove(InputManager.getMyInput());
		Runtime.Frame();
		Assert.Null(InputManager.getMyInput());
	}

	[Fact]
	public void GesturesButtonsAndTrailFollowThePointer()
	{
		InputManager.initInputManager(0.2f);
		Add<InputManager>("input").gameObject.SetActive(true);
		// A touch that begins and ends at the same spot registers a TAP, which is gone 0.3 s
		// later.
		Input.touches = new[] { Touching(TouchPhase.Began, 600) };
		Runtime.Frame();
		Input.touches = new[] { Touching(TouchPhase.Ended, 600) };
		Runtime.Frame();
		Input.touches = new Touch[0];
		Assert.Equal(InputManager.INPUT.TAP, InputManager.getMyInput().input);
		Runtime.Run(0.3f);
		Assert.Null(InputManager.getMyInput());

		GameObject trail = Scenes.Make("trail");
		trail.AddComponent<Renderer>();
		FingerTrail finger = Add<Camera>("camera").gameObject.AddComponent<FingerTrail>();
		finger.trailObject = trail;
		finger.gameObject.SetActive(true);
		Runtime.Frame();
		// The trail is a clone of trailObject; it is hidden until the button goes down, then
		// placed 10 units in front of the camera under the pointer, and hidden again on release.
		Renderer shown = GameObject.Find("trail(Clone)").renderer;
		Assert.False(shown.enabled);
		Input.mousePosition = new Vector3(640, 360);
		Input.SetMouseButton(0, true);
		Runtime.Frame();
		Assert.True(shown.enabled);
		Assert.Equal(new Vector3(0, 0, 10), shown.transform.position);
		Input.SetMouseButton(0, false);
		Runtime.Frame();
		Assert.False(shown.enabled);

		string pressed = "";
		GameButton button = Add<GameButton>("button");
		// init takes the release callback first and the press callback second, as the recorded
		// order "down up" shows.
		button.init(() => pressed += "up", () => pressed += "down ");
		button.gameObject.SendMessage("OnPress", true);
		button.gameObject.SendMessage("OnPress", false);
		Assert.Equal("down up", pressed);

		UIButtonKeys keys = Add<UIButtonKeys>("keys");
		keys.startsSelected = true;
		keys.gameObject.AddComponent<JoystickButton>();
		keys.gameObject.SetActive(true);
		// Adding JoystickButton clears startsSelected as the object activates.
		Assert.False(keys.startsSelected);
	}

	[Fact]
	public void PowerupCameraOrbitsThePlayerThenFollowsTheBallForTwoSeconds()
	{
		GameObject ball = Scenes.Make("CompleteBall");
		ball.transform.position = new Vector3(0, 0, 300);
		ball.SetActive(true);
		CameraPowerup cam = Add<Camera>("powerCamera").gameObject.AddComponent<CameraPowerup>();
		cam.gameObject.SetActive(true);
		Runtime.Frame();
		// The powerup camera stays disabled until startCamera is called.
		Assert.False(cam.camera.enabled);

		GameObject player = Scenes.Make("player");
		player.transform.position = new Vector3(100, 0, 0);
		// While orbiting, the camera sits at height 1100, between 1200 and 1800 units from the
		// player horizontally, and looks straight at the player.
		cam.startCamera(player, 0);
		Runtime.Run(1f);
		Vector3 p = cam.transform.position;
		Assert.Equal(1100f, p.y);
		Assert.InRange(new Vector3(p.x - 100, 0, p.z).magnitude, 1200f, 1800f);
		Assert.Equal(0f, Vector3.Angle(cam.transform.forward, player.transform.position - p), 1);

		// After stopCamera it looks at the ball at (0, 0, 300) and switches itself off by 2.1 s.
		cam.stopCamera();
		Runtime.Run(1f);
		Assert.True(cam.camera.enabled);
		Assert.Equal(0f, Vector3.Angle(cam.transform.forward, new Vector3(0, 0, 300) - cam.transform.position), 1);
		Runtime.Run(1.1f);
		Assert.False(cam.camera.enabled);
	}
}
