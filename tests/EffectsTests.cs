/*
 * Checks sound, particle, replay and arena components: which clip the audio controller picks, when
 * goal and near-miss triggers sound, which ball effect objects a code shows, where wall hits and
 * pulsing effects land, how the replay buffer drops old frames and how the arena ball moves.
 * Played turns captured standard output into a short list of clip names so a whole sequence is
 * compared as one string, and Shown does the same for the ball's effect objects. The audio tests
 * build their controller through MatchScene, so clip names come from there.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
	static string Played(System.Action action)
	{
		return string.Join(" ", Regex.Matches(Output(action), @"\[Audio\] play (\S+)(?: at \S+ \S+ \S+ volume (\S+))?")
			.Select(m => m.Groups[1].Value + (m.Groups[2].Success && m.Groups[2].Value != "1" ? "@" + m.Groups[2].Value : "")));
	}

	[Fact]
	public void MatchSoundsRotateFollowTheTeamAndTheBallSpeedAndStopWhilePaused()
	{
		AudioController audio = MatchScene.Audio();
		Runtime.Frame();
		string played = Played(() =>
		{
			// Three kicks in a row rotate through the two kick clips: kick1, kick2, kick1.
			for (int i = 0; i < 3; i++)
				audio.playAnimation(AudioController.KICK, 0);
			// Team 0 falls use the human clips and team 1 the alien clip.
			audio.playAnimation(AudioController.FALL, 0);
			audio.playAnimation(AudioController.FALL, 1);
			audio.playAnimation(AudioController.TACKLE, 1);
			// At ball velocity 500 the bars sound at half volume; at 3000 the net plays at full
			// volume.
			GlobalData.ballVelocity = 500;
			audio.playCollision(AudioController.COLLISION_BARS);
			audio.playCollision(AudioController.COLLISION_WALL);
			GlobalData.ballVelocity = 3000;
			audio.playCollision(AudioController.COLLISION_NET);
			audio.playCollision(AudioController.COLLISION_HUMAN);
			audio.playCollision(AudioController.COLLISION_HUMAN);
			// Powerup 1 plays the second powerup clip, and powerup 9, past the three clips, adds
			// nothing; the second human collision likewise adds nothing to the expected string.
			audio.playPowerup(1);
			audio.playPowerup(9);
			audio.playAnimation(AudioController.LOCAL_GOAL, 0);
			audio.playAnimation(AudioController.BUUUH, 0);
			// While paused, neither an animation nor a collision plays anything.
			AudioController.paused = true;
			audio.playAnimation(AudioController.KICK, 0);
			audio.playCollision(AudioController.COLLISION_FLOOR);
		});
		Assert.Equal("kick1 kick2 kick1 fallHuman1 fallAlien1 tackle1 bars@0.5 wall net humans power2 localGoal boo", played);
	}

	/// <summary>
	/// Puts the ball outside at z = 100 for a frame and then inside, so each call is a fresh entry
	/// into the trigger.
	/// </summary>
	static void Enter(GameObject ball, Vector3 inside)
	{
		ball.transform.position = new Vector3(0, 0, 100);
		Runtime.Frame();
		ball.transform.position = inside;
		Runtime.Frame();
	}

	[Fact]
	public void GoalAndNearMissTriggersPlayTheirSounds()
	{
		MatchScene.Audio();
		GameObject ball = Scenes.Make("ball");
		ball.AddComponent<SphereCollider>();
		ball.SetActive(true);
		AudioSource net = Add<AudioSource>("net");
		net.clip = new AudioClip("goal", 1f);
		net.gameObject.AddComponent<BoxCollider>();
		net.gameObject.AddComponent<soundGoal>();
		net.gameObject.SetActive(true);
		BoxCollider post = Add<BoxCollider>("post");
		post.transform.position = new Vector3(10, 0, 0);
		post.gameObject.AddComponent<soundCasiGoal>();
		post.gameObject.SetActive(true);

		Assert.Equal("goal goal", Played(() =>
		{
			// Two entries within a second give a single goal sound; after a second has passed the
			// next entry plays again.
			Enter(ball, Vector3.zero);
			Enter(ball, Vector3.zero);
			Runtime.Run(1f);
			Enter(ball, Vector3.zero);
		}));
		Assert.Equal("nearMiss1 nearMiss2 nearMiss3 nearMiss1 nearMiss2", Played(() =>
		{
			// Four entries cycle nearMiss1, 2, 3 and back to 1; the entry made while paused plays
			// nothing and does not advance the cycle, since the next one plays nearMiss2.
			for (int i = 0; i < 4; i++)
				Enter(ball, post.transform.position);
			AudioController.paused = true;
			Enter(ball, post.transform.position);
			AudioController.paused = false;
			Enter(ball, post.transform.position);
		}));
	}

	/// <summary>
	/// Names the active effect and effect-shadow objects, then adds " shadow" while the normal
	/// shadow renders, so " shadow" alone means a plain ball.
	/// </summary>
	static string Shown(BallFX fx)
	{
		return string.Join(" ", new[] { fx.fx_fire, fx.fx_heat, fx.fx_neutrons, fx.shadow_fire, fx.shadow_heat, fx.shadow_neutrons }
			.Where(g => g.activeSelf).Select(g => g.name)) + (fx.shadow_normal.renderer.enabled ? " shadow" : "");
	}

	[Fact]
	public void BallEffectsFollowTheCodes()
	{
		BallFX fx = MatchScene.Ball();
		// The fire effect is switched on beforehand and is expected to be hidden after the first
		// frame.
		fx.fx_fire.SetActive(true);
		Runtime.Frame();
		Assert.Equal(" shadow", Shown(fx));
		Assert.False(fx.fx_hit.activeSelf);

		// Codes 2, 3 and 5 show fire, heat and neutrons, each with its matching shadow and without
		// the normal one.
		fx.setFireBall(2);
		Assert.Equal("fire shadowFire", Shown(fx));
		fx.setFireBall(3);
		Assert.Equal("heat shadowHeat", Shown(fx));
		fx.setFireBall(7);
		fx.setFireBall(5);
		Assert.Equal("neutrons shadowNeutrons", Shown(fx));
		// With fire_control set, code 0 leaves the current effect showing; once it is cleared,
		// code 0 returns to the plain ball.
		fx.fire_control = true;
		fx.setFireBall(0);
		Assert.Equal("neutrons shadowNeutrons", Shown(fx));
		fx.fire_control = false;
		fx.setFireBall(0);
		Assert.Equal(" shadow", Shown(fx));

		fx.enableFXHit();
		Assert.True(fx.fx_hit.activeSelf && fx.fx_hit_p1.isPlaying && fx.fx_hit_p2.isPlaying);
	}

	[Fact]
	public void FieldEffectsPlayWhereTheBallHitsPulseAndCircle()
	{
		WallHit hit = Add<WallHit>("wallHit");
		hit.particle1 = Add<ParticleSystem>("p1", hit.transform);
		hit.particle2 = Add<ParticleSystem>("p2", hit.transform);
		hit.particle3 = Add<ParticleSystem>("p3", hit.transform);
		WallHitWall wall = Add<BoxCollider>("wall").gameObject.AddComponent<WallHitWall>();
		wall.wallhit = hit;
		wall.dir = 1;
		wall.GetComponent<BoxCollider>().size = new Vector3(100, 10, 1);
		GameObject ball = Scenes.Make("ball");
		ball.AddComponent<SphereCollider>();
		ball.transform.position = new Vector3(0, 0, 50);
		FXEffectsReseter reseter = Add<ParticleSystem>("sparks").gameObject.AddComponent<FXEffectsReseter>();
		CurledBall curl = Scenes.Make("curl").AddComponent<CurledBall>();
		curl.ball_child = Scenes.Make("child", curl.transform).transform;
		// The child circles at radius 2 with angle speed times time: after 0.5 s the angle is π/2,
		// giving (0, 2, 0), and after 1 s it is π, giving (-2, 0, 0).
		curl.radius = 2;
		curl.speed = Mathf.PI;
		CountryShine shine = Add<Renderer>("country").gameObject.AddComponent<CountryShine>();
		foreach (Component c in new Component[] { hit, wall, ball.transform, reseter, curl, shine })
			c.gameObject.SetActive(true);
		Runtime.Frame(0.5f);
		Assert.Equal(0.25f, shine.renderer.material.GetColor("_TintColor").a, 3);
		Assert.Equal(new Vector3(0, 2, 0), curl.ball_child.localPosition);

		// Moving the ball into the wall places the hit effect at the ball, turned 180 degrees
		// about z for dir 1, and starts particles 1 and 3; 5.5 s later particles 1 and 2 have
		// stopped.
		ball.transform.position = new Vector3(30, 1, 0.2f);
		Runtime.Frame(0.5f);
		Assert.Equal(new Vector3(30, 1, 0.2f), hit.transform.position);
		Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, 0, 180), hit.transform.rotation), 2);
		Assert.True(hit.particle1.isPlaying && hit.particle3.isPlaying);
		Assert.Equal(0.35f, shine.renderer.material.GetColor("_TintColor").a, 3);
		Assert.Equal(new Vector3(-2, 0, 0), curl.ball_child.localPosition);
		Runtime.Run(5.5f, 0.5f);
		Assert.False(hit.particle1.isPlaying || hit.particle2.isPlaying);

		// Switching the object off and on again clears the particles that Play produced.
		reseter.particleSystem.Play();
		reseter.gameObject.SetActive(false);
		reseter.gameObject.SetActive(true);
		Assert.Equal(0, reseter.particleSystem.particleCount);
	}

	[Fact]
	public void ReplayKeepsTheLast300FramesOldestFirst()
	{
		// Frames are 111 floats plus 25 animation states and 25 other ints; 310 frames into a
		// 300-frame buffer drop the oldest 10, so index 0 holds frame 10 and index 299 holds frame
		// 309.
		Replay replay = new Replay(new float[111], new int[25], new int[25]);
		for (int i = 0; i < 310; i++)
		{
			float[] frame = new float[111];
			frame[0] = i;
			replay.setFrame(frame, Enumerable.Repeat(i, 25).ToArray(), new int[25], 1f, i % 20, i);
		}
		Assert.Equal(300, replay.size());
		Assert.Equal(10f, replay.getFrame(0)[0]);
		Assert.Equal(309f, replay.getFrame(299)[0]);
		Assert.Equal(10, replay.getAnimState(0)[24]);
		Assert.Equal(309 % 20, replay.getBallFX(299));
		Assert.Equal(11, replay.getPlayeHasBall(1));

		// Reads the private static localV by reflection: a net collision writes a 1 into it and
		// freeReplay resets every entry to -1.
		int[] local = (int[])typeof(Replay).GetField("localV", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		Replay.setColisionNet(true, new Vector4(1, 2, 3, 0), new Vector4(0, 0, 1, 0), 5f);
		Assert.Contains(1, local);
		Replay.freeReplay();
		Assert.All(local, v => Assert.Equal(-1, v));
	}

	[Fact]
	public void ArenaBallRunsToThePointerAndBouncesOffTheEllipse()
	{
		Circle circle = Add<LineRenderer>("circle").gameObject.AddComponent<Circle>();
		circle.segments = 36;
		circle.xradius = 10;
		circle.yradius = 5;
		Camera cam = Add<Camera>("camera");
		cam.transform.position = new Vector3(0, 30, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		BoxCollider floor = Add<BoxCollider>("floor");
		floor.size = new Vector3(100, 1, 100);
		floor.transform.position = new Vector3(0, -0.5f, 0);
		Ball ball = Scenes.Make("ball").AddComponent<Ball>();
		ball.cam = cam;
		ball.c = circle;
		ball._wallFriction = 0.5f;
		foreach (Component c in new Component[] { circle, cam, floor, ball })
			c.gameObject.SetActive(true);
		Runtime.Frame();
		Vector3[] line = circle.GetComponent<LineRenderer>().positions;
		// 36 segments give 37 points because the last one closes the loop; the first point is at
		// 20 degrees, x = sin 20° × 10 and y = cos 20° × 5.
		Assert.Equal(37, line.Length);
		Assert.Equal(new Vector3(Mathf.Sin(20 * Mathf.Deg2Rad) * 10, Mathf.Cos(20 * Mathf.Deg2Rad) * 5, 0), line[0]);

		// The camera looks straight down from y = 30, so a pointer right of centre drives the ball
		// along +x with z staying at 0.
		Input.mousePosition = new Vector3(1000, 360);
		Input.SetMouseButton(0, true);
		Runtime.Run(0.2f);
		Input.SetMouseButton(0, false);
		Assert.True(ball.transform.position.x > 3f && Mathf.Abs(ball.transform.position.z) < 0.01f);
		float farthest = 0;
		for (int i = 0; i < 60; i++)
		{
			Runtime.Frame();
			farthest = Mathf.Max(farthest, ball.transform.position.x);
		}
		// Over the next 60 frames the ball reaches the ellipse's x radius of 10 and comes back
		// below 8 while _speed stays at 10.
		Assert.InRange(farthest, 9.9f, 10f);
		Assert.True(ball.transform.position.x < 8f);
		Assert.Equal(10f, ball._speed);
	}

	[Fact]
	public void AnimationHelpersLoopRandomizeAndPlayFromButtons()
	{
		AnimationControllerSimple simple = Add<Animation>("menuPlayer").gameObject.AddComponent<AnimationControllerSimple>();
		simple.animation.AddClip("idle", 1f);
		simple.animation.AddClip("selectionScreen01", 2f);
		simple.ballRoot = Scenes.Make("root", simple.transform).transform;
		simple.ballRoot.position = new Vector3(1, 2, 3);
		simple.ball = Scenes.Make("ball");
		RandomPlay random = Add<Animation>("crowd").gameObject.AddComponent<RandomPlay>();
		random.animation.AddClip("cheer", 2.5f);
		random.animation.AddClip("wave", 0.5f);
		AnimTest test = Add<Animator>("animTest").gameObject.AddComponent<AnimTest>();
		foreach (Component c in new Component[] { simple, random, test })
			c.gameObject.SetActive(true);
		Runtime.Frame();

		// The menu player loops selectionScreen01 on layer -1, sets the overall wrap mode to Once
		// and moves the ball to ballRoot.
		Assert.Equal("selectionScreen01", simple.animation.playing);
		Assert.Equal(WrapMode.Loop, simple.animation["selectionScreen01"].wrapMode);
		Assert.Equal(-1, simple.animation["selectionScreen01"].layer);
		Assert.Equal(WrapMode.Once, simple.animation.wrapMode);
		Assert.Equal(new Vector3(1, 2, 3), simple.ball.transform.position);
		Assert.All(random.animation.Cast<AnimationState>(), s => Assert.InRange(s.time, 0f, s.length));
		Assert.Equal("cheer", random.animation.playing);

		// A press at (300, height - 90) selects idle; the pointer then moves to (100, height - 30)
		// with the button up, and a new press there selects run.
		Input.mousePosition = new Vector3(300, Screen.height - 90);
		Input.SetMouseButton(0, true);
		Runtime.Frame();
		Assert.True(test.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("idle"));
		Input.SetMouseButton(0, false);
		Input.mousePosition = new Vector3(100, Screen.height - 30);
		Runtime.Frame();
		Input.SetMouseButton(0, true);
		Runtime.Frame();
		Assert.True(test.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("run"));
	}
}
