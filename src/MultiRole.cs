using UnityEngine;

/// <summary>
/// Swipe detector driven by TouchHandler events. It logs "right" or "left" once a continuous drag
/// has built up more than 30 units in that direction.
/// </summary>
public class MultiRole : MonoBehaviour
{
	
	private Vector4 Previous;
	
	private Vector4 Current;
	
	private Vector4 Mag;
	
	// Use this for initialization
	private void Start ()
	{
		TouchHandler.stimulateMouseTouches = true;
		TouchHandler.SharedHandler().onTouchesBegin += this.TouchBegan;
		TouchHandler.SharedHandler().onTouchesEnded += this.TouchEnded;
		TouchHandler.SharedHandler().onTouchesCancelled += this.TouchCancelled;
		TouchHandler.SharedHandler().onTouchesMoved += this.TouchMoved;
		TouchHandler.SharedHandler().onTouchesStationary += this.TouchStationary;
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}
	
	private void TouchBegan (int fid, Vector2 pos)
	{
		// Mag resets on begin, end, cancel and stationary, so only an uninterrupted drag adds up.
		this.Mag = Vector2.zero;
		this.Previous = pos;
	}
	
	private void TouchEnded (int fid, Vector2 pos)
	{
		this.Mag = Vector2.zero;
	}
	
	private void TouchCancelled (int fid, Vector2 pos)
	{
		this.Mag = Vector2.zero;
	}
	
	private void TouchMoved (int fid, Vector2 pos)
	{
		if (Input.GetButton("Fire1"))
		{
			this.Current = pos;
			// The move counts before the test: with moves of +20 and +15, Mag reaches 35 and
			// "right" prints on the second.
			// Vector2 positions widen to Vector4 with z and w set to zero.
			this.Mag = this.Mag + (this.Current - this.Previous);
			if (this.Current.x > this.Previous.x && this.Mag.x > 30f)
			{
				print("right");
			}
			if (this.Current.x < this.Previous.x && this.Mag.x < -30f)
			{
				print("left");
			}
			this.Previous = this.Current;
		}
	}
	
	private void TouchStationary (int fid, Vector2 pos)
	{
		this.Mag = Vector2.zero;
	}
	
	private void OnDestroy ()
	{
		// Handlers are removed so the shared TouchHandler stops calling this component after it is
		// destroyed.
		TouchHandler.SharedHandler().onTouchesBegin -= this.TouchBegan;
		TouchHandler.SharedHandler().onTouchesEnded -= this.TouchEnded;
		TouchHandler.SharedHandler().onTouchesCancelled -= this.TouchCancelled;
		TouchHandler.SharedHandler().onTouchesMoved -= this.TouchMoved;
		TouchHandler.SharedHandler().onTouchesStationary -= this.TouchStationary;
	}
	
}
