using UnityEngine;

/// <summary>
/// Lives on "Input Manager" with a JoystickController and hands its axes to the plane each frame.
/// </summary>
public class InGameInputManager : MonoBehaviour
{
	[HideInInspector] public float horizontalTilt;
	[HideInInspector] public float verticalTilt;

	private JoystickController joystickController;

	void Awake()
	{
		joystickController = GetComponent<JoystickController>();
	}

	void Update()
	{
		horizontalTilt = joystickController.horizontalAxis;
		verticalTilt = Globals.controlSettings.verticalInvert ? -joystickController.verticalAxis : joystickController.verticalAxis;
	}
}
