/*
 * Measures the camera's visible world rectangle by converting the screen's corner pixels to world
 * points. first is captured once in Awake, while every read of current recomputes it, so current
 * follows camera moves and zooms.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
public class CameraBounds : BehaviourSingleton<CameraBounds>
{
	public class CameraBound
	{
		public Vector2 center;
		public float top, bottom, left, right, width, height;
	}
	
	[HideInInspector]
	public float left, right, top, bottom;
	[HideInInspector]
	public Vector2 center;
	[HideInInspector]
	public float width, height;
	private CameraBound firstBound = new CameraBound ();
	private CameraBound currentBound = new CameraBound ();
	
	public CameraBound first {
		get { return firstBound; }
	}
	
	public CameraBound current {
		get { 
			this.UpdateBound (currentBound);				
			return currentBound;
		}
	}
	
	void Awake ()
	{
		this.UpdateBound (this.firstBound);
	}
	
	void UpdateBound (CameraBound bound)
	{
		// This is the center of the normalized viewport rect, not a world position.
		bound.center = this.camera.rect.center;
		bound.top = this.camera.ScreenToWorldPoint (new Vector3 (0, this.camera.pixelRect.yMax, 0)).y;
		bound.bottom = this.camera.ScreenToWorldPoint (new Vector3 (0, 0, 0)).y;
		bound.left = this.camera.ScreenToWorldPoint (new Vector3 (0, 0, 0)).x;
		bound.right = this.camera.ScreenToWorldPoint (new Vector3 (this.camera.pixelRect.xMax, 0, 0)).x;
		bound.width = bound.right - bound.left;
		// An orthographic camera of size 5 at aspect 2 gives height 10 and width 20.
		bound.height = bound.top - bound.bottom;
	}
}
