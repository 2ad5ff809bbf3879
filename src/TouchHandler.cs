using UnityEngine;

/// <summary>
/// The shared touch dispatcher. Each frame it raises one event for every touch, by its phase.
/// While stimulateMouseTouches is set and no finger touches, mouse button 0 acts as finger 0.
/// </summary>
public class TouchHandler : MonoBehaviour
{
	public delegate void TTouches (int fingerId, Vector2 position);

	public event TTouches onTouchesBegin, onTouchesMoved, onTouchesStationary, onTouchesEnded, onTouchesCancelled;

	public static bool stimulateMouseTouches;

	private static TouchHandler handler;

	private Vector2 lastMouse;

	// The one handler, made on its own object at the first call.
	public static TouchHandler SharedHandler ()
	{
		if (!handler)
		{
			handler = new GameObject("TouchHandler").AddComponent<TouchHandler>();
		}
		return handler;
	}

	// Update is called once per frame
	private void Update ()
	{
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				this.Raise(touch.phase, touch.fingerId, touch.position);
			}
		}
		else if (stimulateMouseTouches)
		{
			Vector2 pos = Input.mousePosition;
			if (Input.GetMouseButtonDown(0))
			{
				this.Raise(TouchPhase.Began, 0, pos);
			}
			else if (Input.GetMouseButton(0))
			{
				this.Raise(pos.x != lastMouse.x || pos.y != lastMouse.y ? TouchPhase.Moved : TouchPhase.Stationary, 0, pos);
			}
			else if (Input.GetMouseButtonUp(0))
			{
				this.Raise(TouchPhase.Ended, 0, pos);
			}
			this.lastMouse = pos;
		}
	}

	private void Raise (TouchPhase phase, int fingerId, Vector2 pos)
	{
		TTouches touches = phase == TouchPhase.Began ? onTouchesBegin
			: phase == TouchPhase.Moved ? onTouchesMoved
			: phase == TouchPhase.Stationary ? onTouchesStationary
			: phase == TouchPhase.Ended ? onTouchesEnded
			: onTouchesCancelled;
		if (touches != null)
		{
			touches(fingerId, pos);
		}
	}
}
