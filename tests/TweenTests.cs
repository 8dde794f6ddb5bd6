/*
 * Checks tween-driven scene components by building objects between EngineHost.BeginBuild and
 * EndBuild, advancing simulated time with Run or Frame, and comparing transforms against expected
 * values within a tolerance. Preferences are set before each build, so they are already in place
 * when components start. Euler readings pass through angle() before comparison, so a wrapped value
 * compares as a signed one. FiringCopter stands in for the copter so that fire and end
 * notifications can be counted.
 */
using UnityEngine;
using Xunit;

public class TweenTests : GameTest
{
	/// <summary>
	/// Counts notifications instead of acting on them. AnimationEnded is private and nothing in
	/// this class calls it, so the later count of 1 depends on the path walker invoking it on its
	/// object by name.
	/// </summary>
	class FiringCopter : EnemyCopterScript
	{
		public int fired, ended;

		public override void OnStartingFire()
		{
			fired++;
		}

		void AnimationEnded()
		{
			ended++;
		}
	}

	/// <summary>
	/// Folds an angle into -180..180. Because % keeps the sign of its input, 350 becomes -10 and
	/// -270 becomes 90, while 180 stays as it is.
	/// </summary>
	static float angle(float degrees)
	{
		degrees %= 360f;
		return degrees > 180f ? degrees - 360f : degrees < -180f ? degrees + 360f : degrees;
	}

	static void near(float expected, float actual, float tolerance)
	{
		// Both ends of the range are inclusive.
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	static void near(Vector3 expected, Vector3 actual, float tolerance)
	{
		// Compares by straight-line distance, not axis by axis, and the failure message shows both
		// vectors.
		Assert.True(Vector3.Distance(expected, actual) <= tolerance, expected + " expected, was " + actual);
	}

	/// <summary>
	/// Makes a parent with one child per point, added in argument order. The waypoint list and the
	/// walkers rely on that child order as the route order.
	/// </summary>
	static GameObject path(string name, params Vector3[] points)
	{
		GameObject source = SceneKit.Make(name, null);
		foreach (Vector3 point in points)
		{
			SceneKit.Make("Point", source).transform.position = point;
		}
		return source;
	}

	[Fact]
	public void J31_wobble_fins_tail_and_jaws_ping_pong_and_walkers_follow_their_paths()
	{
		// The test expects stability 3 to give a wobbleSpeed of 7 once startWobble runs.
		PreferenceManager.setShipStability(3);
		Vector3 a = Vector3.zero, b = new Vector3(10, 0, 0), c = new Vector3(10, 0, 10);
		EngineHost.BeginBuild();
		ShipWobble ship = SceneKit.Add<ShipWobble>("Ship", null);
		Transform fin = SceneKit.Add<SideFinRotation>("Fin", null).transform;
		Transform tail = SceneKit.Add<TailOscillation>("Tail", null).transform;
		Transform lower = SceneKit.Add<OpenMouthLowerJaw>("LowerJaw", null).transform;
		Transform upper = SceneKit.Add<OpenMouthUpperJaw>("UpperJaw", null).transform;
		// The route runs a to b to c, which gives two legs of 10 units each.
		GameObject source = path("Path", a, b, c);
		RandomMovement walker = SceneKit.Add<RandomMovement>("Walker", null);
		walker.source = source;
		walker.time = 1f;
		// The walker waits 0.5 s before it starts moving.
		walker.delay = 0.5f;
		walker.copter = SceneKit.Add<FiringCopter>("Copter", null);
		RandomMovement looper = SceneKit.Add<RandomMovement>("Looper", null);
		looper.source = source;
		looper.time = 2f;
		looper.useSourceAsPath = true;
		looper.loop = true;
		RandomMovement once = SceneKit.Add<RandomMovement>("Once", null);
		once.source = source;
		once.time = 1f;
		once.useSourceAsPath = true;
		FiringCopter onceEnd = once.gameObject.AddComponent<FiringCopter>();
		Animation clips = SceneKit.Add<Animation>("Crocodile", null);
		clips.AddClip(new AnimationClip(), "Idle");
		clips.AddClip(new AnimationClip(), "Die");
		CrocodileAnimator crocodile = clips.gameObject.AddComponent<CrocodileAnimator>();
		F22Script jet = SceneKit.Add<F22Script>("F22", null);
		jet.WayPoints = new[] { source.transform.GetChild(0), source.transform.GetChild(1), source.transform.GetChild(2) };
		EngineHost.EndBuild();

		ship.startWobble();
		Assert.Equal(7f, ship.wobbleSpeed);
		EngineHost.Run(1f);
		near(-70f, angle(lower.localEulerAngles.z), 3f);
		near(40f, angle(upper.localEulerAngles.z), 3f);
		near(-2.5f, angle(fin.eulerAngles.y), 0.5f);
		near(15f, angle(tail.localEulerAngles.y), 1f);
		// At 1 s the walker is 0.5 s into its first 1 s leg, so it should be halfway along it, at
		// x = 5.
		near(5f, walker.transform.position.x, 1f);
		// Half of the looped path's length (10 + 10 + 14.1) lies on its second leg.
		near(new Vector3(10, 0, 7.07f), looper.transform.position, 1f);
		// With a tolerance of 0.01, the jet must already sit exactly on its last waypoint after 1
		// s.
		near(c, jet.transform.position, 0.01f);
		EngineHost.Run(0.75f);
		// At 1.75 s the walker sits on b, and its copter has not fired yet.
		near(b, walker.transform.position, 0.01f);
		Assert.Equal(0, ((FiringCopter)walker.copter).fired);
		// At 2 s the jaws are back at 0, and the fin and tail reach twice their 1 s angles.
		EngineHost.Run(0.25f);
		near(0f, angle(lower.localEulerAngles.z), 3f);
		near(0f, angle(upper.localEulerAngles.z), 3f);
		near(-5f, angle(fin.eulerAngles.y), 0.5f);
		near(30f, angle(tail.localEulerAngles.y), 1f);
		// By 4 s the fin and tail are back at rest, the walker has reached c, and its copter has
		// fired exactly once.
		EngineHost.Run(2f);
		near(0f, angle(fin.eulerAngles.y), 0.5f);
		near(0f, angle(tail.localEulerAngles.y), 1f);
		near(c, walker.transform.position, 0.01f);
		Assert.Equal(1, ((FiringCopter)walker.copter).fired);
		// A path that does not loop tells its end once.
		Assert.Equal(1, onceEnd.ended);
		// The crocodile plays the clip of the state asked for.
		crocodile.PlayAnimation(CrocodileAnimator.AnimationState.DIE, false);
		Assert.True(clips["Die"].enabled);
		EngineHost.Run(3f);
		// At 7 s the ship leans 15 degrees, and by 14 s it has settled back to 0.
		near(15f, angle(ship.transform.localEulerAngles.z), 0.5f);
		EngineHost.Run(7f);
		near(0f, angle(ship.transform.localEulerAngles.z), 0.5f);
	}

	[Fact]
	public void J28_guns_recoil_and_return_and_checkpoint_shows_the_selected_gun()
	{
		// Gun 3 corresponds to index 2 in the guns array.
		PreferenceManager.setSelectedGun(3);
		EngineHost.BeginBuild();
		GunAnimScript anim = SceneKit.Add<GunAnimScript>("Gun4", null);
		anim.Gun1Parent = SceneKit.Make("Gun1Parent", null);
		anim.Gun2Parent = SceneKit.Make("Gun2Parent", null);
		anim.Gun2Parent.transform.localPosition = new Vector3(0, 0, 1.9f);
		anim.transform.localPosition = new Vector3(0, 0, -0.07119f);
		CheckPointGuns checkpoint = SceneKit.Add<CheckPointGuns>("CheckPoint", null);
		GameObject[] guns = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			guns[i] = SceneKit.Make("Gun" + (i + 1), checkpoint.gameObject);
		}
		checkpoint.Gun1 = guns[0];
		checkpoint.Gun2 = guns[1];
		checkpoint.Gun3 = guns[2];
		checkpoint.Gun4 = guns[3];
		checkpoint.Gun5 = guns[4];
		EngineHost.EndBuild();

		Assert.Equal(new[] { false, false, true, false, false }, System.Array.ConvertAll(guns, g => g.activeSelf));
		checkpoint.HideCheckPointGun();
		Assert.False(guns[2].activeSelf);
		PreferenceManager.setSelectedGun(5);
		// Toggling the object off and on makes the checkpoint read the new preference again, so
		// gun 5 is now the one shown.
		checkpoint.gameObject.SetActive(false);
		checkpoint.gameObject.SetActive(true);
		Assert.Equal(new[] { false, false, false, false, true }, System.Array.ConvertAll(guns, g => g.activeSelf));

		anim.Gun1Call();
		anim.Gun2Call();
		anim.Gun4Call();
		// The starting values are the rest positions, so Min records only backward travel. For
		// example, gun 2 recoils from 1.9 to 1.85.
		float gun1 = 0f, gun2 = 1.9f, gun4 = 0f;
		// Thirty frames cover both the recoil and the return. Afterwards each part must be back at
		// the position it started from.
		for (int frame = 0; frame < 30; frame++)
		{
			EngineHost.Frame();
			gun1 = Mathf.Min(gun1, anim.Gun1Parent.transform.localPosition.z);
			gun2 = Mathf.Min(gun2, anim.Gun2Parent.transform.localPosition.z);
			gun4 = Mathf.Min(gun4, anim.transform.localPosition.z);
		}
		near(-0.0377f, gun1, 0.0001f);
		near(1.85f, gun2, 0.0001f);
		near(-0.07259f, gun4, 0.0001f);
		near(0f, anim.Gun1Parent.transform.localPosition.z, 0.0001f);
		near(1.9f, anim.Gun2Parent.transform.localPosition.z, 0.0001f);
		near(-0.07119f, anim.transform.localPosition.z, 0.0001f);
	}

	[Fact]
	public void J32_background_shark_swims_its_curves_toward_the_boat_and_circling_jumps()
	{
		EngineHost.BeginBuild();
		GameObject boat = SceneKit.Make("Boat", null, typeof(MeshRenderer));
		GameObject player = SceneKit.Make("Player", boat, true, "Player");
		player.transform.localPosition = new Vector3(0, 2, 0);
		SharkMovement shark = SceneKit.Add<SharkMovement>("Shark", null);
		// The shark starts 60 units to the side of the boat's line, which runs along z = 60.
		shark.transform.position = new Vector3(-60, 0, 60);
		// One whose curves start within the boat's reach, and one far off that always hits.
		SharkMovement close = SceneKit.Add<SharkMovement>("CloseShark", null);
		close.transform.position = new Vector3(-55, 0, 10);
		SharkMovement far = SceneKit.Add<SharkMovement>("FarShark", null);
		far.transform.position = new Vector3(0, 0, 300);
		far.HitOuttaMoveProbability = 1f;
		far.CircleMovementOuttaMoveProbability = 0f;
		EngineHost.EndBuild();

		// 60 units at a speed of 50: the shark reaches the boat's line in 1.2 s, at its swimming depth.
		EngineHost.Run(0.6f);
		near(new Vector3(-30, -1.5f, 60), shark.transform.position, 2f);
		EngineHost.Run(0.5f);
		near(new Vector3(-5, -1.5f, 60), shark.transform.position, 2f);
		float sideways = 0f, onward = 0f, deepest = 0f;
		// For 3.5 s this tracks the widest sideways and onward departures, checks that the shark
		// stays at depth -1.5, and records how deep the close shark dips.
		for (float t = 0f; t < 3.5f; t += EngineHost.FrameSeconds)
		{
			EngineHost.Frame();
			sideways = Mathf.Max(sideways, Mathf.Abs(shark.transform.position.x));
			onward = Mathf.Max(onward, Mathf.Abs(shark.transform.position.z - 60f));
			near(-1.5f, shark.transform.position.y, 0.01f);
			deepest = Mathf.Min(deepest, close.transform.position.y);
		}
		Assert.True(sideways > 10f && onward > 15f, "curve " + sideways + " by " + onward);
		// Within the boat's reach one MoveAround at a time dips it a frame's step below its curve.
		Assert.InRange(deepest, -3.5f, -2f);

		// Circling as Move starts it: the shark keeps its distance while it goes round the player.
		shark.StopAllCoroutines();
		// StopAllCoroutines does not stop LeanTween tweens, so they are cancelled separately
		// before Circle starts.
		LeanTween.cancel(shark.gameObject);
		// A probability of 0 keeps the shark circling without jumping.
		shark.JumpAttackOuttaCircleProbability = 0f;
		shark.StartCoroutine("Circle");
		Vector3 before = shark.transform.position - player.transform.position;
		EngineHost.Run(1f);
		Vector3 after = shark.transform.position - player.transform.position;
		near(before.magnitude, after.magnitude, 0.5f);
		// In one second the shark should sweep between 40 and 60 degrees around the player.
		Assert.InRange(Vector3.Angle(before, after), 40f, 60f);

		// Once a jump is certain, the shark must rise above -1 and end up closer to the player
		// than it was while circling.
		shark.JumpAttackOuttaCircleProbability = 1f;
		EngineHost.Run(1f);
		Assert.True(shark.transform.position.y > -1f, "jumping at " + shark.transform.position);
		Assert.True((shark.transform.position - player.transform.position).magnitude < after.magnitude);

		// Far off, the one that always hits turns to the boat, dives under it and comes up beyond.
		for (float t = 0f; t < 15f && far.transform.position.y > -10f; t += EngineHost.FrameSeconds)
		{
			EngineHost.Frame();
		}
		for (float t = 0f; t < 5f && far.transform.position.y < -2f; t += EngineHost.FrameSeconds)
		{
			EngineHost.Frame();
		}
		near(new Vector3(0, -1.5f, -118), far.transform.position, 3f);

		// Touching the boat sends a shark 50 on from where it is.
		close.StopAllCoroutines();
		LeanTween.cancel(close.gameObject);
		// Moving the boat to x = 100 isolates the collision from the other sharks. Identity
		// rotation means the push runs along +z, so z = 0.5 becomes 50.5, and the shark also drops
		// to its swimming depth.
		boat.transform.position = new Vector3(100, 0, 0);
		boat.AddComponent<BoxCollider>();
		close.gameObject.AddComponent<BoxCollider>();
		close.transform.rotation = Quaternion.identity;
		close.transform.position = new Vector3(100, 0, 0.5f);
		EngineHost.Frame();
		near(new Vector3(100, -1.5f, 50.5f), close.transform.position, 0.1f);
	}
}
