using UnityEngine;

public class ControlSettings
{
	public ControllerMode horizontalControllerMode = ControllerMode.Static;
	public ControllerMode verticalControllerMode = ControllerMode.Static;
	public bool verticalInvert = false;
	public ScreenHalf joystickLocation = ScreenHalf.Right;
	public float calibrationOffsetX = 0f;
	public float calibrationOffsetY = -0.7f;
	public float sensitivity = 0.5f;
	// Steer with the mouse instead of touches (editor and desktop players).
	public bool useMouse = false;
}
