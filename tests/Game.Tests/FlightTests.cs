/*
 * Drives the flight scene frame by frame through the Player, World and Scenes hosts and asserts on
 * the live plane, track, item pools, audio and input managers, each found by object name. The job
 * tests follow a whole run. The rule tests pin down one case, either by calling SelectedPlane.Hit
 * directly or by overwriting track and plane fields after a single frame. Tests that fly boot
 * their own world first. FlyUntil caps every wait at 6000 frames, so a condition that never comes
 * true fails the test instead of hanging it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The flight scene as the host builds it (Scenes.Flight after the garage's Play), then frames and pointer input.
/// Random.seed 1 lays a straight third piece.
/// </summary>
public class FlightTests
{
	// ---- jobs ----

	[Fact]
	public void PlaneSpeedsUpBurnsFuelCountsDistanceAndDrivesTheEngineSounds()
	{
		World.PlayFromGarage();
		Scenes.Flight();
		PlaneMover plane = Plane();
		AudioManager audio = World.Get<AudioManager>("Audio Manager");
		// This is ten seconds at 60 frames a second (the power-up test counts 60 frames as one
		// second), followed by one more second to show the speed is still climbing past 150.
		Player.Frames(600);
		float speed = plane.speed;
		Player.Frames(60);

		Assert.True(speed > 150f && plane.speed > speed);
		// The first plane starts with 100 fuel (see the garage Play test), so 660 frames of flight
		// burn between 14 and 20 of it.
		Assert.InRange(Globals.selectedPlane.currentFuel, 80f, 86f);
		// Distance is kept in thousands of units, so a plane at z 2500 reads 2.5.
		Assert.Equal(plane.transform.position.z / 1000f, Globals.gameStats.flyDistance, 2);
		Assert.True(audio.airplaneLoop.isPlaying);
		// 0.7 is the engine pitch in flight; the fuel test expects a dead plane's engine to drop
		// to 0.4.
		Assert.Equal(0.7f, audio.airplaneLoop.pitch, 3);

		Globals.selectedPlane.Hit(DamageSide.Left, 50f);
		Player.Frames(2);
		// The fire loop grows with lost health: at 70 health it would sit at 0.3. The two frames
		// let the audio manager pick up the hit.
		Assert.Equal(1f - Globals.selectedPlane.currentHealth / 100f, audio.fireLoop.volume, 3);

		// One distance event each 5 (thousand units), shown for 2 s.
		FlyUntil(() => Globals.gameStats.flyDistance >= 5f);
		Assert.True(Obj("lblEventDisplayer").activeSelf);
		// 150 frames is 2.5 s, which is past the 2 s the event label stays up.
		Player.Frames(150);
		Assert.False(Obj("lblEventDisplayer").activeSelf);
	}

	[Fact]
	public void FuelRunsOutThePlaneDiesSlowsAndSinksAndTheLowFuelHintShowsOnce()
	{
		World.PlayFromGarage();
		Scenes.Flight();
		PlaneMover plane = Plane();
		AudioManager audio = World.Get<AudioManager>("Audio Manager");

		// The low-fuel hint opens a message box with the tutorial text, and the OK message sent to
		// the Game Manager dismisses it before the flight goes on.
		FlyUntil(() => Globals.tutorialManager.shownLowFuelTutorial);
		Assert.Equal(LanguageHelper.GetLowFuelTutorialText(), Obj("lblMessageBoxText").GetComponent<UILabel>().text);
		GameObject.Find("Game Manager").SendMessage("OnMessageBoxOKClicked");
		// At or under a tenth of the tank, the alarm loop is expected to sit near 0.6 volume.
		FlyUntil(() => Globals.selectedPlane.currentFuel <= 0.1f * Globals.selectedPlane.maxFuel);
		Assert.InRange(audio.alarmLoop.volume, 0.55f, 0.65f);

		FlyUntil(() => !Globals.selectedPlane.isAlive);
		// Death closes any open message box. After 300 frames (5 s) the wreck has stopped, settled
		// at height 0.5 and silenced its alarm.
		Assert.False(Obj("panelMessageBox").activeSelf);
		Player.Frames(300);
		Assert.Equal(0f, plane.speed);
		Assert.Equal(0.5f, plane.transform.position.y, 3);
		Assert.Equal(0.4f, audio.airplaneLoop.pitch, 3);
		Assert.Equal(0f, audio.alarmLoop.volume);

		// The engine saves on quit; the next run knows the hint was shown.
		PlayerPrefs.Save();
		World.Restart();
		Assert.True(Globals.tutorialManager.shownLowFuelTutorial);
	}

	[Fact]
	public void TrackLaysTheNextPieceAheadParksTheOldestAndPutsItemsAndAKamikazeOnIt()
	{
		World.PlayFromGarage();
		Random.seed = 1;
		Scenes.Flight();
		LandscapeManager track = World.Get<LandscapeManager>("Landscape Manager");
		GameObject first = track.currentTerrain, second = track.lastTerrain;
		// Pieces are 300 long and laid with their origin 20 to the left of the centre line: the
		// first at z 0, the second at z 300.
		Assert.Equal(new Vector3(-20, 0, 0), first.transform.position);
		Assert.Equal(new Vector3(-20, 0, 300), second.transform.position);

		// 150 frames carry the plane into the second piece, which lays the third and parks the
		// first.
		Player.Frames(150);

		Assert.Same(second, track.currentTerrain);
		Assert.False(first.activeSelf);
		// A parked piece is inactive and moved to the origin.
		Assert.Equal(Vector3.zero, first.transform.position);
		Assert.True(track.lastTerrain.activeSelf);
		Assert.Equal(TerrainDirection.Straight, track.lastTerrainDirection);
		// The third piece's origin is at z 600; its centre is 150 further on, at z 750, and back
		// on x 0.
		Assert.Equal(new Vector3(-20, 0, 600), track.lastTerrain.transform.position);
		Assert.Equal(new Vector3(0, 0, 750), track.lastTerrainCenter);

		ItemPoolManager items = World.Get<ItemPoolManager>("Main Manager");
		Vector3 coin = items.coinPool[0].transform.position, fuel = items.fuelPool[0].transform.position;
		// Ten coins (pool indices 0 to 9) and one fuel can are placed on the new piece, while coin
		// 10 stays parked.
		Assert.True(items.coinPool[9].activeSelf && items.fuelPool[0].activeSelf);
		Assert.False(items.coinPool[10].activeSelf);
		Assert.Equal(630f, coin.z, 3);
		Assert.Equal(840f, fuel.z, 3);
		// The fuel can sits on the opposite side of the centre line from the first coin.
		Assert.Equal(-coin.x, fuel.x, 3);
		// The kamikaze waits over the piece's centre at height 10, the plane's starting height
		// (the drag test expects 10 plus elevateDist).
		Assert.Equal(new Vector3(0, 10, 750), Kamikaze().transform.position);
	}

	[Fact]
	public void MouseDragStrafesClimbsAndBanksAndEasesBackOnRelease()
	{
		World.PlayFromGarage();
		Scenes.Flight();
		PlaneMover plane = Plane();
		InGameInputManager input = World.Get<InGameInputManager>("Input Manager");
		Player.Frames(10);

		// The drag starts at 640,360 and moves to 900,500. That is 260 across and 140 up, each
		// taken over 720, giving tilts of about 0.361 and 0.194.
		Input.SetMouse(true, 640, 360);
		Player.Frame();
		Input.SetMouse(true, 900, 500);
		Player.Frames(60);
		Assert.Equal(260f / 720f, input.horizontalTilt, 3);
		Assert.Equal(140f / 720f, input.verticalTilt, 3);
		// One second of that tilt strafes about 5 units and climbs about 1; the negative roll is
		// the bank.
		Assert.InRange(plane.strafeDist, 5f, 5.5f);
		Assert.InRange(plane.elevateDist, 0.8f, 1.07f);
		Assert.True(plane.rollRot < -9f);
		// The height stays at the start height of 10 plus the climb.
		Assert.Equal(10f + plane.elevateDist, plane.transform.position.y, 3);

		// Releasing the button eases both tilts back to near zero within two seconds.
		Input.SetMouse(false, 900, 500);
		Player.Frames(120);
		Assert.InRange(input.horizontalTilt, 0f, 0.01f);
		Assert.InRange(input.verticalTilt, 0f, 0.01f);
	}

	[Fact]
	public void KamikazeMarkersBlinkWhileFarAndItsSoundPlaysOnceAbout1Point3SecondsAway()
	{
		World.PlayFromGarage();
		Random.seed = 1;
		Scenes.Flight();
		PlaneMover plane = Plane();
		AudioSource sound = World.Get<AudioManager>("Audio Manager").kamikazeSfx;
		Player.Frames(150);
		GameObject kamikaze = Kamikaze();
		Renderer marker = kamikaze.transform.GetChild(0).renderer;

		// shown and hidden record whether the marker was ever seen in each state while the plane
		// was more than 100 units away; on any frame inside 100 units the marker must be off.
		bool shown = false, hidden = false;
		int plays = 0;
		float secondsAway = 0f;
		while (plane.transform.position.z < kamikaze.transform.position.z)
		{
			Player.Frame();
			float distance = Vector3.Distance(plane.transform.position, kamikaze.transform.position);
			if (distance > 100f)
			{
				shown |= marker.enabled;
				hidden |= !marker.enabled;
			}
			else
				Assert.False(marker.enabled);
			// The sound is stopped as soon as it is seen, so a second trigger would play again and
			// push plays above 1. secondsAway turns the trigger distance into seconds at the
			// current speed.
			if (sound.isPlaying)
			{
				plays++;
				secondsAway = distance / plane.speed;
				sound.Stop();
			}
		}

		Assert.True(shown && hidden);
		Assert.Equal(1, plays);
		Assert.InRange(secondsAway, 1.25f, 1.3f);
	}

	[Fact]
	public void ItemPoolsAreCreatedOnceAndTheNextFlightParksThemAgain()
	{
		World.PlayFromGarage();
		// The pool manager is fetched before the flight and reused after the second Scenes.Flight,
		// so both checks read the same pools.
		ItemPoolManager items = World.Get<ItemPoolManager>("Main Manager");
		Random.seed = 1;
		Scenes.Flight();
		Player.Frames(150);
		// After the third piece is laid, the indices point past the 10 coins and 1 fuel can it
		// used.
		Assert.Equal(10, items.coinPoolIndex);
		Assert.Equal(1, items.fuelPoolIndex);

		// Loading the flight again keeps the pool sizes, rewinds both indices and parks every item
		// inactive at height 100000.
		Scenes.Flight();

		Assert.Equal(11, items.fuelPool.Count);
		Assert.Equal(191, items.coinPool.Count);
		Assert.Equal(0, items.coinPoolIndex);
		Assert.Equal(0, items.fuelPoolIndex);
		Assert.All(items.coinPool.Concat(items.fuelPool), item => Assert.False(item.activeSelf));
		Assert.All(items.coinPool.Concat(items.fuelPool), item => Assert.Equal(100000f, item.transform.position.y));
	}

	[Fact]
	public void GemsAndPowerUpsFromTheirPoolsStandOnLaidPiecesAndAPlacedPowerUpSpins80DegreesASecond()
	{
		LandscapeManager track = AutopilotFlight(1);
		ItemPoolManager items = World.Get<ItemPoolManager>("Main Manager");
		// An item counts as placed when it is active and within 150 (half a piece length) of the
		// centre of the newest or the current piece.
		System.Func<GameObject, bool> onTrack = item => item.activeSelf
			&& (Vector3.Distance(item.transform.position, track.lastTerrainCenter) < 150f || Vector3.Distance(item.transform.position, track.currentTerrainCenter) < 150f);

		FlyUntil(() => items.gemPool.Any(onTrack) && items.powerUpPool.Concat(items.powerDownPool).Any(onTrack));
		Transform powerUp = items.powerUpPool.Concat(items.powerDownPool).First(onTrack).transform;
		float turned = powerUp.eulerAngles.z;
		Player.Frames(60);

		// 60 frames is one second, so the spin adds 80 degrees around z, wrapped at 360, and
		// leaves x untouched.
		Assert.Equal((turned + 80f) % 360f, powerUp.eulerAngles.z, 1);
		Assert.Equal(0f, powerUp.eulerAngles.x, 1);
	}

	// ---- rules ----

	[Fact]
	public void ArmourCutsAHitAndShieldsOverrideIt()
	{
		// With 110 armour, a 20-point hit is cut to 15 and wears 3 armour, so health falls from
		// 100 to 85.
		SelectedPlane plane = new SelectedPlane { maxHealth = 100f, currentArmor = 110f };
		plane.Reset();

		plane.Hit(DamageSide.Left, 20f);
		Assert.Equal(15f, plane.damageLeft, 3);
		Assert.Equal(85f, plane.currentHealth, 3);
		Assert.Equal(107f, plane.currentArmor, 3);

		// The Invulnerable and AutoPilot shields both take the hit with no damage and no armour
		// wear.
		plane.shieldMode = ShieldMode.Invulnerable;
		plane.Hit(DamageSide.Right, 20f);
		plane.shieldMode = ShieldMode.AutoPilot;
		plane.Hit(DamageSide.Right, 20f);
		Assert.Equal(0f, plane.damageRight);
		Assert.Equal(107f, plane.currentArmor, 3);

		// Skull lets the full 20 through and wears 4 armour: health goes from 85 to 65 and armour
		// from 107 to 103.
		plane.shieldMode = ShieldMode.Skull;
		plane.Hit(DamageSide.Right, 20f);
		Assert.Equal(20f, plane.damageRight, 3);
		Assert.Equal(65f, plane.currentHealth, 3);
		Assert.Equal(103f, plane.currentArmor, 3);
	}

	[Fact]
	public void EmptyHealthKillsThePlaneAndADeadPlaneTakesNoMoreHits()
	{
		SelectedPlane plane = new SelectedPlane { maxHealth = 100f };
		plane.Reset();

		// A hit larger than the health clamps it at 0 rather than letting it go negative.
		plane.Hit(DamageSide.Right, 150f);
		Assert.False(plane.isAlive);
		Assert.Equal(0f, plane.currentHealth);

		// Once the plane is dead, Hit records nothing more.
		plane.Hit(DamageSide.Left, 10f);
		Assert.Equal(0f, plane.damageLeft);
	}

	[Theory]
	[InlineData(TerrainDirection.Left, -1)]
	[InlineData(TerrainDirection.Right, 1)]
	public void TurnPieceLeadsAQuarterTurnToItsSide(TerrainDirection direction, int side)
	{
		LandscapeManager track = AutopilotFlight(1);

		Vector3 enter = Vector3.zero, heading = Vector3.zero;
		// Until a piece with the wanted turn is laid, each call notes the exit point and heading
		// of the newest piece; the last values noted become the turn's entry.
		FlyUntil(() =>
		{
			if (track.lastTerrainDirection == direction)
				return true;
			enter = track.lastTerrainExitPosition;
			heading = track.lastTerrainExitDirection;
			return false;
		});

		// Right of a heading in the engine's left-handed axes (y up): +z -> +x, +x -> -z.
		Vector3 right = new Vector3(heading.z, 0, -heading.x);
		// For a turn entered heading +z, the origin lies 150 to the left of the entry, the local
		// -x axis runs along the heading, and the centre is 150 ahead. The exit heads along ±x by
		// side, 150 ahead and 150 to that side of the entry.
		Near(enter - right * 150f, track.lastTerrain.transform.position);
		Near(heading, track.lastTerrain.transform.rotation * new Vector3(-1, 0, 0));
		Near(enter + heading * 150f, track.lastTerrainCenter);
		Near(right * side, track.lastTerrainExitDirection);
		Near(enter + heading * 150f + right * side * 150f, track.lastTerrainExitPosition);

		// A straight piece laid across x after the turn is still one length long, and the next
		// piece is laid as the plane enters it.
		FlyUntil(() => track.lastTerrainDirection == TerrainDirection.Straight && track.lastTerrainEnterDirection.z == 0f);
		GameObject straight = track.lastTerrain;
		Vector3 center = track.lastTerrainEnterPosition + track.lastTerrainEnterDirection * 150f;
		Near(center, track.lastTerrainCenter);
		Near(center + track.lastTerrainEnterDirection * 150f, track.lastTerrainExitPosition);
		FlyUntil(() => track.currentTerrain == straight);
		// The piece becomes current while the plane is still more than 100 from its centre, that
		// is at its entry rather than midway.
		Assert.True(Vector3.Distance(Plane().transform.position, center) > 100f);
	}

	/// <summary>
	/// A strafe of ±5 picks its own side. A strafe of 2 picks no side, and the plane passes the
	/// turn point still looking along +z. A centre 100 behind the plane means no turn and no pass.
	/// Autopilot or a fresh reset follows the piece's turn whatever the strafe.
	/// </summary>
	[Theory]
	[InlineData(5f, false, false, TerrainDirection.Right, 100f, 1f, false)]
	[InlineData(-5f, false, false, TerrainDirection.Right, 100f, -1f, false)]
	[InlineData(2f, false, false, TerrainDirection.Right, 100f, 0f, true)]
	[InlineData(5f, false, false, TerrainDirection.Right, -100f, 0f, false)]
	[InlineData(-5f, true, false, TerrainDirection.Right, 100f, 1f, false)]
	[InlineData(5f, false, true, TerrainDirection.Left, 100f, -1f, false)]
	public void TurnSideComesFromTheStrafeSideOrFromThePieceOnAutopilotOrAfterAReset(
		float strafe, bool autopilot, bool reset, TerrainDirection piece, float centerAhead, float lookX, bool passed)
	{
		World.PlayFromGarage();
		Scenes.Flight();
		PlaneMover plane = Plane();
		LandscapeManager track = World.Get<LandscapeManager>("Landscape Manager");
		Player.Frame();

		// Each row sets the shield, the reset flag, the strafe, the current piece's turn and where
		// its centre lies relative to the start, then flies 110 frames.
		Globals.selectedPlane.shieldMode = autopilot ? ShieldMode.AutoPilot : ShieldMode.NoShield;
		Globals.gameStats.isNewlyReseted = reset;
		plane.strafeDist = strafe;
		track.currentTerrainDirection = piece;
		track.currentTerrainCenter = plane.startPositon + new Vector3(0, -10, centerAhead);
		Player.Frames(110);

		// A lookX of 0 means looking straight along +z; otherwise the look points fully along ±x.
		Near(new Vector3(lookX, 0, lookX == 0f ? 1f : 0f), plane.lookDirection);
		Assert.Equal(passed, plane.turnPointPassed);
	}

	[Fact]
	public void TrackRunsOnThroughRunsOfTurnsWithoutReusingTheLaidPiece()
	{
		LandscapeManager track = AutopilotFlight(0);

		int pieces = 0;
		GameObject last = track.lastTerrain;
		// 6000 frames is 100 s, and more than 100 pieces must be laid in that time.
		for (int i = 0; i < 6000; i++)
		{
			Player.Frame();
			if (track.lastTerrain != last)
			{
				// Every newly laid piece must differ from the piece the plane is on, and that
				// piece must still be active.
				Assert.NotSame(track.currentTerrain, track.lastTerrain);
				Assert.True(track.currentTerrain.activeSelf);
				last = track.lastTerrain;
				pieces++;
			}
		}
		Assert.True(pieces > 100);
	}

	[Fact]
	public void TouchDragSteersAndVerticalInvertFlipsTheClimb()
	{
		World.PlayFromGarage();
		Globals.controlSettings.useMouse = false;
		Globals.controlSettings.verticalInvert = true;
		Scenes.Flight();
		InGameInputManager input = World.Get<InGameInputManager>("Input Manager");
		Player.Frame();

		// The touch moves from 640,360 to 460,180: 180 left and 180 down, each over 720, give
		// -0.25 for both tilts, and the vertical invert turns the climb into +0.25.
		Touch(TouchPhase.Began, 640, 360);
		Player.Frame();
		Touch(TouchPhase.Moved, 460, 180);
		Player.Frame();
		Assert.Equal(-0.25f, input.horizontalTilt, 3);
		Assert.Equal(0.25f, input.verticalTilt, 3);

		// A stationary finger holds the tilt; only lifting it (no touches at all) lets it ease
		// back.
		Touch(TouchPhase.Stationary, 460, 180);
		Player.Frames(30);
		Assert.Equal(-0.25f, input.horizontalTilt, 3);

		Input.SetTouches(null);
		Player.Frames(120);
		Assert.InRange(input.horizontalTilt, -0.01f, 0f);
	}

	// ---- helpers ----

	private static void FlyUntil(System.Func<bool> done)
	{
		// 6000 frames is 100 s. done is checked again after the loop, so a timeout fails the test.
		for (int i = 0; i < 6000 && !done(); i++)
			Player.Frame();
		Assert.True(done());
	}

	/// <summary>
	/// A flight after the garage's Play on autopilot with fuel to spare: the plane takes every turn.
	/// </summary>
	private static LandscapeManager AutopilotFlight(int seed)
	{
		World.PlayFromGarage();
		Random.seed = seed;
		Scenes.Flight();
		Globals.selectedPlane.shieldMode = ShieldMode.AutoPilot;
		// The fuel is set far beyond the 100 tank, so long autopilot runs do not stop for fuel.
		Globals.selectedPlane.currentFuel = 1e6f;
		return World.Get<LandscapeManager>("Landscape Manager");
	}

	private static PlaneMover Plane()
	{
		// Planes are tagged "Plane" followed by the selected plane's index.
		return GameObject.FindGameObjectWithTag("Plane" + Globals.selectedPlane.index).GetComponent<PlaneMover>();
	}

	private static GameObject Obj(string name)
	{
		return Player.sceneObjects.First(obj => obj.name == name);
	}

	private static GameObject Kamikaze()
	{
		// Single fails unless exactly one active object is named Kamikaze.
		return Player.sceneObjects.Single(obj => obj.name == "Kamikaze" && obj.activeSelf);
	}

	private static void Touch(TouchPhase phase, float x, float y)
	{
		Input.SetTouches(new[] { new Touch { position = new Vector2(x, y), phase = phase } });
	}

	private static void Near(Vector3 expected, Vector3 actual)
	{
		// Vectors within 0.01 count as equal, and on failure the message shows both.
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
	}
}
