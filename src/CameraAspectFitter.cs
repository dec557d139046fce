using UnityEngine;
 
[RequireComponent(typeof(Camera))]
public class CameraAspectFitter : MonoBehaviour {
	
	[SerializeField]
	private float wantedAspectRatio = 16f / 9f;

	Vector2 oldScreenSize = Vector3.zero;

	public void Refresh()
	{
		var screenSize = GetMainGameViewSize();
		// The viewport is only recomputed when the screen size changes, so the per-frame call
		// stays cheap.
		if (screenSize == oldScreenSize)
			return;

		oldScreenSize = screenSize;

		// A zero screen height would make this division infinite.
		float currentAspectRatio = screenSize.x / screenSize.y;
		Debug.Log ("Aspect ratio changed: " + wantedAspectRatio + " > " + currentAspectRatio);

		// If the current aspect ratio is higher than the desired one the resulting image will appear
		// horizontally stretched so we need to fit the height
		if (currentAspectRatio > wantedAspectRatio)
		{
			// Calculate the horizontal inset of the viewport in relative values.
			// The height should be 1, e.g. 100% of the screen height.
			float width = 1f - (wantedAspectRatio / currentAspectRatio);
			
			// Change the viewport of the camera to inset it by width/2 on the left and right side.
			// The first two numbers are the coordinates for the origin of the rect on the screen (lower left corner) in relative values.
			// The third number is the remaining width.
			// The fourth number is the height.
			camera.rect = new Rect(width / 2f, 0f, 1f - width, 1f);
		}
		// If the current aspect ratio is lower than we want (the image would appear vertically stretched)
		// we need to fit the width
		else
		{
			// The calculation of the viewport height is done the same way as the width calculation above
			float height = 1f - (currentAspectRatio / wantedAspectRatio);
			// Example: a 4:3 screen against 16:9 gives height 1 - 1.333/1.778 = 0.25, which leaves
			// a 12.5% bar at the top and the bottom.
			camera.rect = new Rect(0, height / 2f, 1, 1f - height);
		}
	}

	public static Vector2 GetMainGameViewSize()
	{
		return new Vector2(Screen.width, Screen.height);
	}
	
	/// <summary>
	/// Polled every frame, so window resizes are picked up without any event.
	/// </summary>
	void Update()
	{
		Refresh();
	}
}
