using UnityEngine;

/// <summary>
/// The game's one door to the pointer: the first mouse button (on phones the engine hands the first
/// touch to it), the "SW" zoom axis (the scroll wheel) and rays from the main camera through the
/// pointer.
/// </summary>
public static class GameInput
{
	/// <summary>
	/// The ground is layer 9 (mask 512), as for the ray from the screen centre in BuildingManager.
	/// </summary>
	private const int GROUND_LAYER_MASK = 512;
	private const float RAY_DISTANCE = 200f;

	public static Vector3 mousePosition
	{
		get { return Input.mousePosition; }
	}

	public static bool GetMouseButtonDown()
	{
		return Input.GetMouseButtonDown(0);
	}

	public static bool GetMouseButton()
	{
		return Input.GetMouseButton(0);
	}

	public static bool GetMouseButtonUp()
	{
		return Input.GetMouseButtonUp(0);
	}

	/// <summary>
	/// "SW" is the zoom axis, read from the scroll wheel; any other name is the engine's own axis.
	/// </summary>
	public static float GetAxis(string axisName)
	{
		return Input.GetAxis(axisName == "SW" ? "Mouse ScrollWheel" : axisName);
	}

	/// <summary>
	/// True while the zoom axis moves; it breaks off a camera drag.
	/// </summary>
	public static bool isGetAxis()
	{
		return GetAxis("SW") != 0;
	}

	/// <summary>
	/// The nearest collider the main camera sees under the pointer.
	/// </summary>
	public static bool GetHitObjectByRaycast(out RaycastHit hit)
	{
		Camera cam = Camera.main;
		return Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, RAY_DISTANCE, cam.cullingMask);
	}

	/// <summary>
	/// The ground point under the pointer.
	/// </summary>
	public static bool GetHitGroundByRaycast(out RaycastHit hit)
	{
		return Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, RAY_DISTANCE, GROUND_LAYER_MASK);
	}
}
