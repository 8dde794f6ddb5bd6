using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs that rest on the engine stand-in: loading screens, energy over time, screenshots, the
/// singleton base and the camera and motion helpers, each on objects built in code.
/// </summary>
public class EngineTests : GameTest
{
	/// <summary>
	/// Its empty Awake overrides the base class's, so the base wake-up code never runs for it; the
	/// test still expects it to be found in the scene as the instance and to go with the scene.
	/// </summary>
	class SceneSingleton : SingeltonBase<SceneSingleton>
	{
		public override void Awake() { }
	}

	/// <summary>
	/// No object carries it at first, so asking for its Instance has to make one.
	/// </summary>
	class MadeSingleton : SingeltonBase<MadeSingleton> { }

	/// <summary>
	/// Its Instance is asked for during the build, before the host has woken the scene's scripts.
	/// </summary>
	class EarlySingleton : SingeltonBase<EarlySingleton> { }

	/// <summary>
	/// The object has no parent yet, so setting its position sets its local position.
	/// </summary>
	static GameObject make(string name, Vector3 position, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// Compares by distance, so the tolerance is a radius around the expected point; the message
	/// shows both vectors.
	/// </summary>
	static void near(Vector3 expected, Vector3 actual, float tolerance)
	{
		Assert.True(Vector3.Distance(expected, actual) <= tolerance, expected + " expected, was " + actual);
	}

	[Fact]
	public void J13_wait_scene_loads_menus_after_a_second_and_the_switch_screen_loads_the_swamp()
	{
		List<string> loads = new List<string>();
		// Records each scene name in load order instead of building a scene.
		EngineHost.SceneBuilder = name => loads.Add(name);
		EngineHost.BeginBuild();
		GameObject wait = make("Wait", Vector3.zero, typeof(WaitScene));
		EngineHost.EndBuild();

		// 0.9 s is short of the wait; the next 0.2 s passes it, so the load falls between 0.9 and
		// 1.1 s.
		EngineHost.Run(0.9f);
		Assert.Empty(loads);
		EngineHost.Run(0.2f);
		Assert.Equal(new[] { "Menus" }, loads);
		Assert.Equal("Menus", Application.loadedLevelName);
		// The load destroyed the wait object along with its scene.
		Assert.True(wait == null);

		// The switch screen reads this on its first frame and moves it to LOADING while loading
		// the swamp.
		Constants.Current_Scene = Constants.Android_Scene.MENU;
		EngineHost.BeginBuild();
		make("Switch", Vector3.zero, typeof(SwitchScreenScript));
		EngineHost.EndBuild();
		EngineHost.Frame();
		Assert.Equal(Constants.Android_Scene.LOADING, Constants.Current_Scene);
		Assert.Equal(new[] { "Menus", "New_Swamp" }, loads);
	}

	[Fact]
	public void J11_energy_refills_over_time_and_while_away_and_levels_consume_it()
	{
		// Closed five minutes ago with 30: 10 more once at the start, though the engine also
		// reports the start as a resume.
		PreferenceManager.setEnergy(30);
		// Saves the close time as a DateTime in binary form, written as a string.
		PlayerPrefs.SetString("sysString", DateTime.Now.AddSeconds(-300).ToBinary().ToString());
		EngineHost.BeginBuild();
		make("Energy", Vector3.zero, typeof(EnergyHandler));
		EngineHost.EndBuild();
		EngineHost.ApplicationPause(false);
		EnergyHandler energy = EnergyHandler.Instance;
		// 40 of a maximum of 100: 30 saved plus 10 for 300 s away, one per 30 s, as the next step
		// shows.
		Assert.Equal(0.4f, energy.getEnergyInPercent(), 2);

		EngineHost.Run(750f);
		// 750 s more at one per 30 s adds 25: 40 + 25 = 65.
		Assert.Equal(0.65f, energy.getEnergyInPercent(), 2);

		// Saved on pause; back after five minutes away (the saved time says so), 10 more, and the
		// first frame back adds no more for that time.
		EngineHost.ApplicationPause(true);
		Assert.Equal(65f, PreferenceManager.getEnergy(), 0);
		PlayerPrefs.SetString("sysString", DateTime.Now.AddSeconds(-300).ToBinary().ToString());
		// The saved time and the host's realtime both say five minutes have passed: 65 + 10 = 75.
		EngineHost.PassRealtime(300);
		EngineHost.ApplicationPause(false);
		EngineHost.Frame();
		Assert.Equal(0.75f, energy.getEnergyInPercent(), 2);

		// Each level costs 10: 75 - 6 × 10 = 15, which still allows a level; the seventh leaves 5,
		// which does not.
		for (int i = 0; i < 6; i++) energy.consumeEnergyForLevel();
		Assert.Equal(15f, PreferenceManager.getEnergy(), 0);
		Assert.True(energy.isEnergyAvailable());
		energy.consumeEnergyForLevel();
		Assert.False(energy.isEnergyAvailable());
	}

	[Fact]
	public void J33_each_press_of_space_writes_the_next_screenshot()
	{
		EngineHost.BeginBuild();
		make("Shots", Vector3.zero, typeof(ScreenshotScript));
		EngineHost.EndBuild();
		string first = Path.Combine(EngineHost.DataPath, "screenshot0.png");
		string second = Path.Combine(EngineHost.DataPath, "screenshot1.png");

		// Holding the key for half a second writes one screenshot only; the second needs a fresh
		// press.
		EngineHost.KeyDown(KeyCode.Space);
		EngineHost.Run(0.5f);
		EngineHost.KeyUp(KeyCode.Space);
		EngineHost.Frame();
		Assert.True(File.Exists(first));
		Assert.False(File.Exists(second));
		EngineHost.KeyDown(KeyCode.Space);
		EngineHost.Frame();
		Assert.True(File.Exists(second));

		byte[] png = File.ReadAllBytes(first);
		// The first four bytes of the PNG signature.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[0..4]);
		// Reads the low two bytes of the big-endian width in the IHDR chunk (bytes 16 to 19), and
		// height from bytes 20 to 23, so the screen must be under 65536 pixels each way.
		Assert.Equal(Screen.width, (png[18] << 8) | png[19]);
		Assert.Equal(Screen.height, (png[22] << 8) | png[23]);
	}

	[Fact]
	public void J36_singleton_is_found_in_the_scene_or_made_and_a_second_one_destroys_itself()
	{
		EngineHost.BeginBuild();
		SceneSingleton inScene = make("Store", Vector3.zero, typeof(SceneSingleton)).GetComponent<SceneSingleton>();
		// Another script's Awake may look one up before that one's own Awake has run: it stays.
		EarlySingleton early = make("Early", Vector3.zero, typeof(EarlySingleton)).GetComponent<EarlySingleton>();
		Assert.Same(early, EarlySingleton.Instance);
		EngineHost.EndBuild();
		Assert.Same(inScene, SceneSingleton.Instance);

		MadeSingleton made = MadeSingleton.Instance;
		Assert.NotNull(made);
		// The made singleton is hidden and not saved, which also keeps it alive across the scene
		// load below.
		Assert.Equal(HideFlags.HideAndDontSave, made.gameObject.hideFlags);
		Assert.Same(made, MadeSingleton.Instance);

		// Made outside a build while an instance exists; by the next frame it has destroyed
		// itself.
		GameObject second = make("Second", Vector3.zero, typeof(MadeSingleton));
		EngineHost.Frame();
		Assert.True(second == null);
		// The early one was the instance all along, so it is kept.
		Assert.True(early != null);
		// The load builds nothing new, so only what survives it remains.
		EngineHost.SceneBuilder = name => { };
		EngineHost.LoadScene("Menus");
		Assert.True(inScene == null);
		Assert.Same(made, MadeSingleton.Instance);
		Assert.True(made != null);
	}

	[Fact]
	public void J31_camera_shakes_and_settles_moves_on_arrows_flies_the_waypoints_and_aims_by_drag()
	{
		EngineHost.BeginBuild();
		CameraShake shake = make("Shake", new Vector3(1, 2, 3), typeof(CameraShake)).GetComponent<CameraShake>();
		shake.shake = 0.5f;
		GameObject mover = make("Mover", new Vector3(0, 5, 0), typeof(CameraMove));
		GameObject path = make("Path", new Vector3(0, 0, 40), typeof(WaypointCam));
		make("Point", new Vector3(40, 0, 40)).transform.parent = path.transform;
		GameObject fly = make("Fly", Vector3.zero, typeof(FlyCam));
		fly.GetComponent<FlyCam>().rotateSpeed = 4f;
		GameObject aim = make("Aim", Vector3.zero, typeof(AimScript));
		EngineHost.EndBuild();

		shake.shakeCamera();
		EngineHost.Frame();
		Vector3 shaken = shake.transform.position;
		Assert.NotEqual(new Vector3(1, 2, 3), shaken);
		// Moved by the shake, but no more than 0.7 from its start with shake at 0.5.
		near(new Vector3(1, 2, 3), shaken, 0.7f);

		EngineHost.KeyDown(KeyCode.LeftArrow);
		EngineHost.Run(1f);
		EngineHost.KeyUp(KeyCode.LeftArrow);
		EngineHost.KeyDown(KeyCode.UpArrow);
		EngineHost.Run(0.5f);
		EngineHost.KeyUp(KeyCode.UpArrow);
		near(new Vector3(-10, 10, 10), mover.transform.position, 0.5f);
		// By now the shake has settled back to exactly its start.
		Assert.Equal(new Vector3(1, 2, 3), shake.transform.position);

		// The flying camera reaches the path's first point, then the second, then the first again.
		int reached = 0;
		Vector3[] points = { new Vector3(0, 0, 40), new Vector3(40, 0, 40) };
		// Caps the search at 1800 frames; reached % 2 alternates between the Path object's
		// position and its child Point's.
		for (int frame = 0; frame < 30 * 60 && reached < 3; frame++)
		{
			EngineHost.Frame();
			if (Vector3.Distance(fly.transform.position, points[reached % 2]) < 10f) reached++;
		}
		Assert.Equal(3, reached);

		// Only a held drag turns the aim, by the pointer's move in degrees (an upward drag turns left).
		EngineHost.MouseButton(0, true);
		EngineHost.Frame();
		EngineHost.MousePosition(new Vector3(0, 20, 0));
		EngineHost.Frame();
		EngineHost.MouseButton(0, false);
		EngineHost.Frame();
		EngineHost.MousePosition(new Vector3(300, 300, 0));
		EngineHost.Frame();
		// The move to y 20 while held turned it 20 degrees left, which eulerAngles reads as 340;
		// the move with the button up changed nothing.
		near(new Vector3(0, 340, 0), aim.transform.eulerAngles, 0.5f);
		// Pressed again elsewhere, the aim holds until the pointer moves.
		EngineHost.MouseButton(0, true);
		EngineHost.Frame();
		near(new Vector3(0, 340, 0), aim.transform.eulerAngles, 0.5f);
	}

	[Fact]
	public void J31_orbit_rotate_scale_hold_and_chase_run_at_their_speeds()
	{
		EngineHost.BeginBuild();
		make("Cube", Vector3.zero).tag = "Cube";
		GameObject plane = make("Plane", new Vector3(5, 0, 0), typeof(PlaneAroundScript));
		GameObject spinner = make("Spinner", Vector3.zero, typeof(Rotate));
		GameObject held = make("Held", Vector3.zero, typeof(FixedRotation));
		held.transform.parent = spinner.transform;
		ScaleAnimation pulse = make("Pulse", Vector3.zero, typeof(ScaleAnimation)).GetComponent<ScaleAnimation>();
		pulse.limit = 0.5f;
		GameObject target = make("Target", new Vector3(20, 0, 0));
		AI chaser = make("Chaser", Vector3.zero, typeof(AI), typeof(NavMeshAgent)).GetComponent<AI>();
		chaser.target = target.transform;
		chaser.self = chaser.GetComponent<NavMeshAgent>();
		// At 5 per second it covers 5 units in the 30 frames below, so those frames make one
		// second.
		chaser.self.speed = 5f;
		EngineHost.EndBuild();

		EngineHost.Frame();
		Vector3 start = plane.transform.position;
		float smallest = 1f;
		for (int i = 0; i < 29; i++)
		{
			EngineHost.Frame();
			smallest = Mathf.Min(smallest, pulse.transform.localScale.x);
		}
		// The plane ends 2 units from the Cube tagged at the origin and has swept 75 to 80 degrees
		// in the last 29 frames.
		Assert.Equal(2f, plane.transform.position.magnitude, 1);
		Assert.InRange(Vector3.Angle(start, plane.transform.position), 75f, 80f);
		// 100 degrees in the 30 frames, one second as the chaser shows.
		Assert.Equal(100f, spinner.transform.localEulerAngles.y, 0);
		// The child keeps its world rotation at identity while its parent spins.
		Assert.Equal(Quaternion.identity, held.transform.rotation);
		near(new Vector3(5, 0, 0), chaser.transform.position, 0.1f);
		Assert.Equal(0.5f, smallest, 1);
		// The pulse shrinks x towards its 0.5 limit but leaves z alone.
		Assert.Equal(1f, pulse.transform.localScale.z);

		target.transform.position = new Vector3(5, 0, 10);
		EngineHost.Run(1f);
		// Heading straight for (5,0,10) at speed 5, one second takes it 5 units along z.
		near(new Vector3(5, 0, 5), chaser.transform.position, 0.1f);

		pulse.enabled = false;
		// Disabling the pulse puts its scale back to one.
		Assert.Equal(Vector3.one, pulse.transform.localScale);

		// Turning to face a target that looks elsewhere ends once facing it, and calls back.
		GameObject looker = make("Looker", new Vector3(0, 0, -10));
		bool faced = false;
		Methods.lookAtTarget(chaser, looker, target, 10f, false, () => faced = true);
		EngineHost.Run(1f);
		Assert.True(faced);
		// From (0,0,-10) facing +z the target at (5,0,10) is about 14 degrees off; within a second
		// it is within 5.
		Assert.InRange(Vector3.Angle(looker.transform.forward, target.transform.position - looker.transform.position), 0f, 5f);
	}
}
