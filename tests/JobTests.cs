/*
 * Drives the enemy scripts through Program's Setup and Step and checks the enemy's pitch, alert
 * sound, movement and sight line, the wall's effect, the control-type flags and the rocket's
 * launch and hit. Each test first calls Setup, which rebuilds the scene, and then runs frames with
 * Step, directly or through Run.
 */
using UnityEngine;
using Xunit;
using static Program;

// One class, as the scripts' flags are static.
public class JobTests {
	/// <summary>
	/// xUnit builds a new instance for each test, but static flags survive between tests and Setup
	/// doesn't reset them, so they are cleared here.
	/// </summary>
	public JobTests() => EnemyVision.roketat = Olum.oyuncuoldu = Olum.tankgorunmez = Menu.tiltacik = Menu.steeracik = false;

	static LineRenderer Line => enemy.GetComponent<LineRenderer>();
	static bool LineHidden => Line.GetPosition(0).Equals(Line.GetPosition(1));
	/// <summary>
	/// SingleOrDefault throws if two rockets exist, so a second launch fails the test.
	/// </summary>
	static GameObject Rocket => GameObject.scene.SingleOrDefault(g => g.GetComponent<RoketScript>() != null);
	/// <summary>
	/// done is checked before each frame, so the run stops as soon as it holds, even before the
	/// first frame.
	/// </summary>
	static void Run(int frames, Func<bool> done = null) {
		while (frames-- > 0 && done?.Invoke() != true) Step();
	}

	[Theory]
	[InlineData(110, 0.5f, true)]
	[InlineData(90, 1f, true)]
	[InlineData(60, 1.5f, false)]
	public void EachBandSetsPitchAndAlertTurnsClosesInAndDrawsTheSightLine(float distance, float pitch, bool alert) {
		Setup(distance, false);
		var audio = enemy.audio;
		// Zeroed before the first frame, so a matching pitch later shows a band set it.
		audio.pitch = 0;
		Run(1);
		var clip = audio.clip;
		Run(9);
		var at = enemy.transform.position;
		var target = player.transform.position;
		// The player sits at x = 3, so a forward with positive x shows the enemy turned toward
		// them.
		Assert.True(audio.pitch == pitch && enemy.transform.forward.x > 0.001f && audio.clip == clip);
		Assert.Equal(alert, audio.isPlaying && audio.loop && clip.name == "tankalert");
		// The enemy has closed 0.7 units of the gap in 10 frames.
		Assert.Equal(target.magnitude - 0.7f, (target - at).magnitude, 2);
		Assert.Equal(new[] { at, target }, new[] { Line.GetPosition(0), Line.GetPosition(1) });
	}

	[Theory]
	[InlineData(110)]
	[InlineData(90)]
	[InlineData(60)]
	public void WallHidesTheSightLineAndHoldsTheEnemy(float distance) {
		Setup(distance, true);
		Run(10);
		Assert.True(LineHidden && enemy.transform.position.Equals(new Vector3()));
	}

	[Fact]
	public void LeavingTheSightSphereHidesTheLine() {
		Setup(110, false);
		Run(5);
		// Beyond 152 from the enemy, so the next Step sends OnTriggerExit.
		player.transform.position = new Vector3(0, 0, 400);
		Run(1);
		Assert.True(LineHidden);
	}

	[Fact]
	public void TiltHidesTheWheelAndSteerShowsIt() {
		Menu.tiltacik = true;
		Setup(110, false);
		Assert.False(olum.direksiyon.activeSelf);
		Menu.steeracik = true;
		// Start runs again so that it reads the new steer flag.
		olum.gameObject.SendMessage("Start");
		Assert.True(olum.direksiyon.activeSelf);
	}

	[Fact]
	public void RocketLaunchesOnceAfterAllThreeBandsAndItsHitKillsThePlayer() {
		Setup(110, false);
		Run(1500, () => Rocket != null);
		var tank = enemy.transform;
		// At launch the player is at most 50 units ahead along the tank's forward.
		Assert.True(Vector3.Dot(tank.forward, player.transform.position - tank.position) <= 50);
		Assert.True(Rocket.transform.position.Equals(tank.position) && (Rocket.rigidbody.velocity - tank.forward * 100).magnitude < 0.01f);
		Assert.False(Rocket.rigidbody.useGravity || enemy.audio.isPlaying);
		// At 2 units a frame, 100 frames cover 200 units, past the player.
		Run(100);
		Assert.Null(Rocket);
		// the hit: the player is dead, Olum shows the death screen, and the tank hangs still, hidden
		Assert.Equal("butonmenu tank yazi", Showing());
		Assert.True(player.rigidbody.isKinematic);
	}

	[Fact]
	public void NoRocketBeforeAllThreeBandsWereSeen() {
		// Starting at 60, the enemy still advances, but no rocket is fired.
		Setup(60, false);
		Run(400);
		Assert.True(enemy.transform.position.z > 9 && !EnemyVision.roketat);
	}

	[Fact]
	public void RocketIntoTheWallKillsNobody() {
		Setup(40, true);
		// The enemy aims straight at the player and fires at once, and the wall halfway between
		// them lies in the rocket's path.
		enemy.transform.rotation = Quaternion.LookRotation(player.transform.position);
		enemy.GetComponent<EnemyVision>().Roketat();
		Run(50);
		Assert.True(Rocket == null && !Olum.oyuncuoldu);
	}
}
