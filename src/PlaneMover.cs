/*
 * Flies the player's plane along a track that bends in quarter turns. Each frame, Update moves a
 * centre point forward along lookDirection at speed, then places the plane at a sideways and
 * vertical offset from that point, both driven by tilt input. FixedUpdate eases the speed and
 * drives the engine, fire and alarm audio. When the plane nears the centre of a bending terrain
 * piece, TurnLeft or TurnRight slerps lookDirection through 90 degrees over several frames;
 * horizontalMoveDirection marks a turn in progress, and speed is held for its length. Once the
 * plane is dead, both loops only coast, sink and wind the audio down.
 */
using UnityEngine;

public class PlaneMover : MonoBehaviour 
{
	// ------------------------------------------------------------------------------------

	[HideInInspector] public float resetTimer = 0f;
	/// <summary>
	/// Seconds since the last visibility toggle while isNewlyReseted is set; the renderers flip
	/// each time it passes 0.1 s, and resetTimer ends the blinking after 5 s.
	/// </summary>
	[HideInInspector] public float resetBlinkTimer = 0f;
	private float currentElevateVelocity = 0f;

	/// <summary>
	/// Base cruising speed. Start sets it from the selected plane's initialSpeed, and FixedUpdate
	/// raises it by 0.3 per second while no turn is in progress.
	/// </summary>
	[HideInInspector] public float trivialSpeed = 150f;
	/// <summary>
	/// Actual forward speed in units per second. It rises toward its target at speedAcceleration
	/// per second and falls at five times that rate, so dropping from 500 back to 150 takes 0.7 s.
	/// </summary>
	[HideInInspector] public float speed = 150f;
	[HideInInspector] public float speedAcceleration = 100f;
	/// <summary>
	/// Sideways offset from startPositon along strafeDirection. Input stops pushing it past
	/// ±maxStrafeDistance, though one frame's step can carry it slightly beyond. Its sign also
	/// picks the direction of a player-steered turn.
	/// </summary>
	[HideInInspector] public float strafeDist = 0f;
	/// <summary>
	/// Height offset added to startElevateDist. UpdateControlInput eases it toward vertical tilt
	/// times maxElevateDistance, so it stays within ±5.5 for tilt between -1 and 1.
	/// </summary>
	[HideInInspector] public float elevateDist = 0f;
	/// <summary>
	/// Roll in degrees about the forward axis, eased toward targetRotation by UpdateRotation.
	/// </summary>
	[HideInInspector] public float rollRot = 0f;
	[HideInInspector] public float pitchRot = 0f;
	/// <summary>
	/// Unit forward vector. strafeDirection is rebuilt each frame as Cross(up, look), which points
	/// to the plane's right: (0,0,1) gives (1,0,0).
	/// </summary>
	[HideInInspector] public Vector3 lookDirection = new Vector3(0.0f, 0f, 1f);
	[HideInInspector] public Vector3 strafeDirection = new Vector3(1f, 0f, 0f);
	[HideInInspector] public Vector3 upDirection	 = new Vector3(0.0f, 1f, 0f);

	/// <summary>
	/// Also sets the altitude statistics bands: elevateDist at or above 3.5 counts as high flight,
	/// and at or below -3.5 as low flight.
	/// </summary>
	private float maxElevateDistance = 5.5f;
	private float maxStrafeDistance = 10.0f;
	/// <summary>
	/// Turns aim the roll at 1.5 times this value, which is 37.5 degrees.
	/// </summary>
	private float maxRotation = 25f;
	/// <summary>
	/// Used as a Lerp factor of 9 * deltaTime, so at 60 fps the roll closes about 15% of its
	/// remaining gap each frame.
	/// </summary>
	private float rotationDamping = 9f;
	private float targetRotation = 0.0f;

	/// <summary>
	/// Recomputed while flying straight as quarter-circle arc length over speed: π/2 × 150 ≈ 235.6
	/// units, which takes about 1.57 s at speed 150 or 0.47 s at 500.
	/// </summary>
	private float totalTurnTime = 0.8f;
	private float currentTurnTime = 0f;

	/// <summary>
	/// Point on the track centre line that advances along lookDirection each frame. The plane's x
	/// and z are this point plus strafeDist along strafeDirection; its y comes from
	/// startElevateDist instead.
	/// </summary>
	[HideInInspector] public Vector3 startPositon;
	/// <summary>
	/// Base flight height; after death it sinks by 3 per second to a floor of 0.5.
	/// </summary>
	[HideInInspector] public float startElevateDist = 10f;

	/// <summary>
	/// Slerp endpoints, fixed when a turn begins and reset to (0,0,1) when it completes.
	/// </summary>
	private Vector3 targetTurnDirection = new Vector3(0f, 0f, 1f);
	private Vector3 startLookDirection = new Vector3(0f, 0f, 1f);

	/// <summary>
	/// Once set, Update starts no further turns. This class sets it only when the player reaches a
	/// bend within 3 units of the centre line, and never clears it.
	/// </summary>
	[HideInInspector] public bool turnPointPassed = false;
	/// <summary>
	/// None while flying straight; Left or Right from the frame a turn begins until it completes.
	/// While it is not None, speed and totalTurnTime stay frozen.
	/// </summary>
	[HideInInspector] public HorizontalMoveDirection horizontalMoveDirection = HorizontalMoveDirection.None;

	private float turnDistance = 0f;
	/// <summary>
	/// Serves both as the radius of the quarter arc used for turn timing and as the distance from
	/// the terrain centre at which the turn check begins.
	/// </summary>
	private float turnRadius = 150f;

	/// <summary>
	/// A player-steered turn starts only when |strafeDist| exceeds 3; the sign of strafeDist
	/// chooses left or right.
	/// </summary>
	private float turnStrafeTreshold = 3f;

	private float planeAudioPitch = 1f;
	/// <summary>
	/// flyDistance at which the next distance event fires; it rises by 5 after each event. A jump
	/// past several targets fires only one event per frame.
	/// </summary>
	private float nextDistanceDisplayTarget = 5f;

	// ------------------------------------------------------------------------------------

	private GameObject propeller;
	/// <summary>
	/// Either propeller may be absent, so every toggle checks it for null first.
	/// </summary>
	private GameObject propeller2;

	private InGameInputManager inputManager = null;
	private LandscapeManager landscapeManager = null;
	private AudioManager audioManager = null;
	private EventDisplayer eventDisplayer = null;
	private MessageBoxManager messageBoxManager = null;

	/// <summary>
	/// Last terrain direction seen by the turn-tutorial check; it is updated only while one of
	/// those tutorials is still unshown.
	/// </summary>
	private TerrainDirection oldTerrainDirection = TerrainDirection.Straight;
	
	// ------------------------------------------------------------------------------------

	void Start() 
	{
		// GameObject.Find returns null for a missing name, and GetComponent on that null then
		// throws. These objects must therefore exist under exactly these names.
		inputManager = GameObject.Find("Input Manager").GetComponent<InGameInputManager>();
		landscapeManager = GameObject.Find("Landscape Manager").GetComponent<LandscapeManager>();
		audioManager = GameObject.Find("Audio Manager").GetComponent<AudioManager>();
		GameObject gameManager = GameObject.Find("Game Manager");
		eventDisplayer = gameManager.GetComponent<EventDisplayer>();
		messageBoxManager = gameManager.GetComponent<MessageBoxManager>();

		propeller = GameObject.Find("Propeller");
		propeller2 = GameObject.Find("Propeller2");
		
		startPositon = this.transform.position;

		AudioManager.AirplaneType airplaneType = AudioManager.AirplaneType.Biplane;
		// Plane index 12 and up gets the Spaceship sound, 9 to 11 the Jet sound, and any lower
		// index the Biplane sound.
		if(Globals.selectedPlane.index >= 12)
			airplaneType = AudioManager.AirplaneType.Spaceship;
		else if(Globals.selectedPlane.index >= 9)
			airplaneType = AudioManager.AirplaneType.Jet;

		audioManager.SetAirplaneType(airplaneType);
		audioManager.InGameMusicPlay();
		audioManager.FireSetIntensity(0f);
		audioManager.AlarmSetIntensity(0f);
		audioManager.StartLoopSfx();

		trivialSpeed = Globals.selectedPlane.initialSpeed;
		// Speed starts at its target, so no ramp-up happens at launch.
		speed = trivialSpeed;
	}

	void FixedUpdate()
	{
		if(!Globals.selectedPlane.isAlive)
		{
			// After death, the engine pitch falls by 1 per second of physics time to a floor of
			// 0.4. Every other step in this method is skipped.
			planeAudioPitch = Mathf.Max(0.4f, planeAudioPitch - Time.fixedDeltaTime);
			audioManager.AirplaneSetPitch(planeAudioPitch);
			audioManager.AlarmSetIntensity(0);
			return;
		}		

		// ------------------------------------------------------------------------------------------
		// 								Speed
		// ------------------------------------------------------------------------------------------
		
		if(horizontalMoveDirection == HorizontalMoveDirection.None)
		{
			trivialSpeed += Time.fixedDeltaTime * 0.3f;
			// With autopilot active and not wearing off, the target is the larger of 500 and base
			// speed plus 50. A base of 200 gives 500; a base of 480 gives 530.
			float localSpeed = (Globals.selectedPlane.shieldMode == ShieldMode.AutoPilot && !Globals.selectedPlane.isShieldWearingOff)
									? Mathf.Max(500f, trivialSpeed + 50f) : trivialSpeed;

			// Inside FixedUpdate, Unity reports Time.deltaTime as the fixed step, so these rates
			// are per second.
			if(localSpeed > speed)
				speed = Mathf.Min(localSpeed, speed + speedAcceleration * Time.deltaTime);
			else
				speed = Mathf.Max(localSpeed, speed - (5.0f * speedAcceleration * Time.deltaTime));
		}

		// ------------------------------------------------------------------------------------------
		// 								Audio
		// ------------------------------------------------------------------------------------------

		planeAudioPitch = 0.7f - (Mathf.Abs(rollRot) * 0.005f) - (currentElevateVelocity * 0.01f);
		// A 37.5-degree roll during a turn lowers the pitch from 0.7 to about 0.51.
		audioManager.AirplaneSetPitch(planeAudioPitch);

		// Fire sound grows as health is lost: at 30 of 100 health, intensity is 0.7.
		audioManager.FireSetIntensity(1f - (Globals.selectedPlane.currentHealth / Globals.selectedPlane.maxHealth));
		float fuelPercent = Globals.selectedPlane.currentFuel / Globals.selectedPlane.maxFuel;
		// The alarm starts below 25% fuel and scales linearly: 10% fuel gives 0.6, and empty gives
		// 1.
		audioManager.AlarmSetIntensity(fuelPercent < 0.25f ? (0.25f-fuelPercent) * 4f: 0f);

		// ------------------------------------------------------------------------------------------
		// 								Tutorials
		// ------------------------------------------------------------------------------------------

		if(!Globals.tutorialManager.shownTurnLeftTutorial || !Globals.tutorialManager.shownTurnRightTutorial)
		{
			// Reacting only when the terrain direction changes means each bend is checked once,
			// and at most one tutorial opens per change.
			if(landscapeManager.currentTerrainDirection != oldTerrainDirection)
			{
				if(!Globals.tutorialManager.shownTurnLeftTutorial && landscapeManager.currentTerrainDirection == TerrainDirection.Left)
				{
					messageBoxManager.MoveIn(MessageBoxType.Tutorial, LanguageHelper.GetTurnLeftTutorialText(), LanguageHelper.GetMessageBoxOKText());
					Globals.tutorialManager.shownTurnLeftTutorial = true;
					SaveManager.SaveTutorialManager();
				}
				else if(!Globals.tutorialManager.shownTurnRightTutorial && landscapeManager.currentTerrainDirection == TerrainDirection.Right)
				{
					messageBoxManager.MoveIn(MessageBoxType.Tutorial, LanguageHelper.GetTurnRightTutorialText(), LanguageHelper.GetMessageBoxOKText());
					Globals.tutorialManager.shownTurnRightTutorial = true;
					SaveManager.SaveTutorialManager();
				}

				// Recorded even when no tutorial opened, so the same bend does not trigger the
				// check again.
				oldTerrainDirection = landscapeManager.currentTerrainDirection;
			}		
		}
	}
	
	// ------------------------------------------------------------------------------------
	
	void Update() 
	{
		if(!Globals.selectedPlane.isAlive)
		{
			// While dead, the plane coasts to a stop at 80 units per second² (150 stops in about
			// 1.9 s) and sinks. Strafe, elevation and turns are frozen, but placement follows the
			// same formula as the live path.
			speed = Mathf.Max(0f, speed - 80f * Time.deltaTime);
			startElevateDist = Mathf.Max(0.5f, startElevateDist - 3f * Time.deltaTime);

			strafeDirection = Vector3.Cross(upDirection, lookDirection).normalized;
			startPositon = new Vector3(	startPositon.x + lookDirection.x * speed * Time.deltaTime,
										startPositon.y + lookDirection.y * speed * Time.deltaTime,
										startPositon.z + lookDirection.z * speed * Time.deltaTime);

			this.transform.position = new Vector3(startPositon.x + (strafeDist * strafeDirection.x),
			                                      startElevateDist + elevateDist,
		        	                              startPositon.z + (strafeDist * strafeDirection.z));
			this.transform.rotation = Quaternion.LookRotation(lookDirection);
			this.transform.Rotate(pitchRot, 0f, rollRot);

			return;
		}

		// For 5 s after a reset the plane blinks. During that time, bends are also taken
		// automatically, as they are under autopilot.
		if(Globals.gameStats.isNewlyReseted)
		{
			resetTimer += Time.deltaTime;
			
			if(resetTimer > 5f)
			{
				resetTimer = 0f;
				resetBlinkTimer = 0f;
				Globals.gameStats.isNewlyReseted = false;
				
				// Visibility is restored explicitly because the toggling can end on a hidden
				// frame.
				this.renderer.enabled = true;
				if(propeller != null)
					propeller.renderer.enabled = true;
				
				if(propeller2 != null)
					propeller2.renderer.enabled = true;
			}
			else
			{
				resetBlinkTimer += Time.deltaTime;
				if( resetBlinkTimer > 0.1f )
				{
					this.renderer.enabled = !this.renderer.enabled ;
					resetBlinkTimer = 0f;
					
					if(propeller != null)
						propeller.renderer.enabled = !propeller.renderer.enabled;
					
					if(propeller2 != null)
						propeller2.renderer.enabled = !propeller2.renderer.enabled;
				}
			}
		}

		float localStrafeSpeed = inputManager.horizontalTilt;
		if(Globals.selectedPlane.shieldMode == ShieldMode.Drunk) // DRUK invert
			localStrafeSpeed *= -1f;

		// Maneuverability 100 gives a sensitivity of 17.5, so full tilt strafes at 17.5 units per
		// second.
		float localStrafeSensitivity = (Globals.selectedPlane.maneuverability / 20f) + 12.5f;
		float targetStrafeSpeed = localStrafeSpeed * localStrafeSensitivity;

		// Only outward motion is stopped at the edge; input back toward the centre still passes.
		if( targetStrafeSpeed < 0 && strafeDist <= -maxStrafeDistance )
			targetStrafeSpeed = 0f;
		else if( targetStrafeSpeed > 0 && strafeDist >= maxStrafeDistance )
			targetStrafeSpeed = 0f;

		// The plane banks against its strafe: 17.5 units per second gives a -31.5-degree roll
		// target. An active turn overwrites this below.
		targetRotation = -targetStrafeSpeed * 1.8f;
		strafeDist += targetStrafeSpeed * Time.deltaTime;

		UpdateControlInput();

		if(!turnPointPassed)
		{
			if(horizontalMoveDirection == HorizontalMoveDirection.None)
			{
				// Recomputed only while straight, so a turn's duration uses the speed at the
				// moment it began.
				turnDistance = (Mathf.PI / 2.0f) * turnRadius;
				totalTurnTime = turnDistance / speed;

				// The distance is measured in 3D, so height offset counts toward the turnRadius
				// check.
				float distTurnCenter = Vector3.Distance(landscapeManager.currentTerrainCenter, this.transform.position);
				if(landscapeManager.currentTerrainDirection != TerrainDirection.Straight && distTurnCenter <= turnRadius)
				{
					// A positive dot product means the centre is still ahead; once the plane has
					// passed it, no turn starts.
					if(Vector3.Dot(lookDirection, (landscapeManager.currentTerrainCenter - this.transform.position)) > 0.0f)
					{
						// After a reset or under autopilot, the turn follows the terrain direction
						// whatever the strafe offset.
						if(Globals.gameStats.isNewlyReseted  || Globals.selectedPlane.shieldMode == ShieldMode.AutoPilot)
						{
							if(landscapeManager.currentTerrainDirection == TerrainDirection.Left)
							{
								// Cleared so the slerp starts from the beginning of the arc.
								currentTurnTime = 0f;
								TurnLeft();
							}
							else if(landscapeManager.currentTerrainDirection == TerrainDirection.Right)
							{
								currentTurnTime = 0f;		
								TurnRight();
							}
						}
						else if(strafeDist < -turnStrafeTreshold)
						{
							currentTurnTime = 0f;
							TurnLeft();
						}
						else if(strafeDist > turnStrafeTreshold)
						{
							currentTurnTime = 0f;
							TurnRight();
						}
						else
							turnPointPassed = true;
					}
				}
			}
			else if(horizontalMoveDirection == HorizontalMoveDirection.Left)
			{
				// Continues an active turn each frame until TurnLeft resets the direction to None.
				TurnLeft();
			}
			else if(horizontalMoveDirection == HorizontalMoveDirection.Right)
			{
				TurnRight();
			}
		}

		UpdateRotation(targetRotation);

		// Rebuilt after the turn step, because lookDirection may have changed this frame.
		strafeDirection = Vector3.Cross(upDirection, lookDirection).normalized;

		startPositon = new Vector3(	startPositon.x + lookDirection.x * speed * Time.deltaTime,
									startPositon.y + lookDirection.y * speed * Time.deltaTime,
									startPositon.z + lookDirection.z * speed * Time.deltaTime);
		
		// Height comes from startElevateDist plus elevateDist, not from startPositon.y.
		this.transform.position = new Vector3(startPositon.x + (strafeDist * strafeDirection.x),
		                                      startElevateDist + elevateDist,
		                                      startPositon.z + (strafeDist * strafeDirection.z));
		this.transform.rotation = Quaternion.LookRotation(lookDirection);
		// Pitch and roll are applied about the local axes after facing lookDirection.
		this.transform.Rotate(pitchRot, 0f, rollRot);
		
		// ----------------------------------------------------------------------------------
		// 							Drop fuel
		// ----------------------------------------------------------------------------------

		float perKmFuelConsumption = 0.05f + ((Globals.gameStats.selectedDifficulty + 3) / 4f);

		if(Globals.selectedPlane.shieldMode != ShieldMode.Invulnerable)
		{
			float powerMultiplier = (Globals.selectedPlane.shieldMode == ShieldMode.AutoPilot) ? 0.5f : 1f;

			// At speed 150 and difficulty 1, this drains 1.05 × 150 / 100 ≈ 1.58 fuel per second;
			// autopilot halves it, and Invulnerable skips it.
			Globals.selectedPlane.DropFuel(powerMultiplier * perKmFuelConsumption * speed * Time.deltaTime / 100f);
		}

		// ------------------------------------------------------------------------------------------
		// 								Tutorials
		// ------------------------------------------------------------------------------------------

		if(!Globals.tutorialManager.shownLowFuelTutorial && Globals.selectedPlane.currentFuel/Globals.selectedPlane.maxFuel < 0.3f)
		{
			messageBoxManager.MoveIn(MessageBoxType.Tutorial, LanguageHelper.GetLowFuelTutorialText(), LanguageHelper.GetMessageBoxOKText());
			Globals.tutorialManager.shownLowFuelTutorial = true;
			SaveManager.SaveTutorialManager();
		}
		if(!Globals.tutorialManager.shownLowHitPointTutorial && Globals.selectedPlane.currentHealth/Globals.selectedPlane.maxHealth < 0.4f)
		{
			messageBoxManager.MoveIn(MessageBoxType.Tutorial, LanguageHelper.GetLowHitPointTutorialText(), LanguageHelper.GetMessageBoxOKText());
			Globals.tutorialManager.shownLowHitPointTutorial = true;
			SaveManager.SaveTutorialManager();
		}
		if(!Globals.tutorialManager.shownLowArmorTutorial && Globals.selectedPlane.currentArmor/Globals.selectedPlane.maxArmor < 0.5f)
		{
			messageBoxManager.MoveIn(MessageBoxType.Tutorial, LanguageHelper.GetLowArmorTutorialText(), LanguageHelper.GetMessageBoxOKText());
			Globals.tutorialManager.shownLowArmorTutorial = true;
			SaveManager.SaveTutorialManager();
		}

		// ------------------------------------------------------------------------------------------
		// 								Distance
		// ------------------------------------------------------------------------------------------

		float localDistance = (speed * Time.deltaTime)/1000f;
		Globals.gameStats.flyDistance += localDistance;

		if(elevateDist >= (maxElevateDistance-2f))
			Globals.gameStats.highAltitudeFlyDistance += localDistance;
		else if(elevateDist <= -(maxElevateDistance-2f))
			Globals.gameStats.lowAltitudeFlyDistance += localDistance;

		if(Globals.selectedPlane.shieldMode == ShieldMode.Drunk)
		{
			Globals.gameStats.drunkFlyDistance += localDistance;
		}

		if(Globals.gameStats.flyDistance >= nextDistanceDisplayTarget)
		{
			eventDisplayer.DisplayEvent(LanguageHelper.GetDistanceText(Globals.gameStats.flyDistance), EventDisplayType.InfoEvent);
			nextDistanceDisplayTarget += 5f;
		}
	}

	// ------------------------------------------------------------------------------------
	
	void UpdateRotation(float targetRotation)
	{
		// Approaches the target exponentially. The parameter shadows the field of the same name.
		rollRot = Mathf.Lerp(rollRot, targetRotation, rotationDamping * Time.deltaTime);
	}

	// ------------------------------------------------------------------------------------
	
	void TurnLeft()
	{
		// The first call records the turn's endpoints; TurnLeft then advances the same turn on
		// that call and on later ones.
		if(horizontalMoveDirection == HorizontalMoveDirection.None)
		{
			horizontalMoveDirection = HorizontalMoveDirection.Left;
			targetTurnDirection = -strafeDirection;
			startLookDirection = lookDirection;
		}

		if(horizontalMoveDirection == HorizontalMoveDirection.Left)
		{
			if(currentTurnTime < totalTurnTime)
			{
				currentTurnTime += Time.deltaTime;
				// Vector3.Slerp clamps its fraction, so overshooting totalTurnTime on the last
				// step cannot rotate past the target.
				lookDirection = Vector3.Slerp(startLookDirection, targetTurnDirection, currentTurnTime / totalTurnTime).normalized;
			}
			else
			{
				currentTurnTime = 0f;
				horizontalMoveDirection = HorizontalMoveDirection.None;
				// lookDirection is snapped exactly to the target, and the state is reset so speed
				// updates and turn detection resume.
				lookDirection = targetTurnDirection;
				targetTurnDirection = new Vector3(0f, 0f, 1f);
				startLookDirection = new Vector3(0f, 0f, 1f);
			}

			// Holds the bank at 37.5 degrees on every turn frame, including the last one,
			// overriding the strafe-derived roll.
			targetRotation = 1.5f * maxRotation;
		}
	}
	
	// ------------------------------------------------------------------------------------
	
	void TurnRight()
	{
		if(horizontalMoveDirection == HorizontalMoveDirection.None)
		{
			horizontalMoveDirection = HorizontalMoveDirection.Right;
			// Mirror of TurnLeft: it heads toward strafeDirection, the plane's right, and banks at
			// -37.5 degrees.
			targetTurnDirection = strafeDirection;
			startLookDirection = lookDirection;
		}

		if(horizontalMoveDirection == HorizontalMoveDirection.Right)
		{
			if(currentTurnTime < totalTurnTime)
			{
				currentTurnTime += Time.deltaTime;
				lookDirection = Vector3.Slerp(startLookDirection, targetTurnDirection, currentTurnTime / totalTurnTime).normalized;
			}
			else
			{
				currentTurnTime = 0f;
				horizontalMoveDirection = HorizontalMoveDirection.None;
				lookDirection = targetTurnDirection;
				targetTurnDirection = new Vector3(0f, 0f, 1f);
				startLookDirection = new Vector3(0f, 0f, 1f);
			}

			targetRotation = -1.5f * maxRotation;
		}
	}

	// ------------------------------------------------------------------------------------


	void UpdateControlInput()
	{
		float verticalSpeed = inputManager.verticalTilt;
		if(Globals.selectedPlane.shieldMode == ShieldMode.Drunk) // DRUK invert
			verticalSpeed *= -1f;

		// Maneuverability 100 gives about 2.37, so elevation closes roughly 4% of its gap per
		// frame at 60 fps.
		float smoothSpeed = 1.8f + (Globals.selectedPlane.maneuverability / 175f);

		float targetElevateDist = verticalSpeed * maxElevateDistance;
		elevateDist = Mathf.Lerp(elevateDist, targetElevateDist, smoothSpeed * Time.deltaTime);
		// Pitch is proportional to how far the plane still has to climb or dive. At full up tilt
		// from level flight, the target is (0 - 5.5) × 3.8 = -20.9 degrees; a negative X rotation
		// raises the nose in Unity. Pitch fades to zero as elevateDist reaches its target.
		pitchRot = Mathf.Lerp(pitchRot, (elevateDist - targetElevateDist) * 3.8f, 7.5f * Time.deltaTime);
	}
}
