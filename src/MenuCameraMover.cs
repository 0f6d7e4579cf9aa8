using UnityEngine;

/// <summary>
/// Lives on the menu camera. In the garage plane tab a horizontal drag slides the camera along the
/// plane carousel; otherwise the camera glides to the selected plane.
/// </summary>
public class MenuCameraMover : MonoBehaviour
{
	private bool isDragging = false;
	private float dragStartPointerX;
	private float dragStartPlaneX;
	
	void Awake()
	{
		SetPlaneX(Globals.selectedPlane.index * MenuGlobals.planeDistance);
	}
	
	void Update()
	{
		bool isPressed = false;
		float pointerX = 0.0f;
		if (Input.touchCount > 0)
		{
			isPressed = true;
			pointerX = Input.touches[0].position.x;
		}
		else if (Input.GetMouseButton(0))
		{
			isPressed = true;
			pointerX = Input.mousePosition.x;
		}
		
		if (isPressed && MenuGlobals.menuState == MenuState.GarageMenu && MenuGlobals.activeGaragePanel == GaragePanel.Plane)
		{
			if (!isDragging)
			{
				isDragging = true;
				dragStartPointerX = pointerX;
				dragStartPlaneX = GetPlaneX();
			}
			
			// Dragging half the screen width moves one plane; dragging left moves to the next plane.
			float planeX = dragStartPlaneX - (pointerX - dragStartPointerX) / (Screen.width * 0.5f) * MenuGlobals.planeDistance;
			SetPlaneX(Mathf.Clamp(planeX, 0.0f, (MenuGlobals.planeCount - 1) * MenuGlobals.planeDistance));
		}
		else
		{
			if (isDragging)
			{
				isDragging = false;
				Globals.selectedPlane.index = Mathf.RoundToInt(GetPlaneX() / MenuGlobals.planeDistance);
			}
			
			// Glide to the selected plane and end exactly on it.
			float targetX = Globals.selectedPlane.index * MenuGlobals.planeDistance;
			float newX = Mathf.Lerp(GetPlaneX(), targetX, 8.0f * Time.deltaTime);
			if (Mathf.Abs(targetX - newX) < 0.01f)
				newX = targetX;
			SetPlaneX(newX);
		}
	}
	
	// Carousel position the camera looks at: plane i is at i * planeDistance.
	private float GetPlaneX()
	{
		return transform.position.x - MenuGlobals.cameraXOffset;
	}
	
	private void SetPlaneX(float planeX)
	{
		Vector3 pos = transform.position;
		pos.x = planeX + MenuGlobals.cameraXOffset;
		transform.position = pos;
	}
}
