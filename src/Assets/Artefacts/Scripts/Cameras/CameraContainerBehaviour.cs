/*
 * Eases this container to a target position and its child camera to a target orthographic size.
 * CenterAt and ScaleTo record the start value, target, duration and start time, and Update
 * interpolates each frame with Mathfx.Sinerp on the unscaled realtimeSinceStartup clock, snapping
 * to the target once within BORDER.
 */
using UnityEngine;

public class CameraContainerBehaviour : BehaviourSingleton<CameraContainerBehaviour>
{
	public const float DEFAULT_SCALE = 3.78f;
	
	Vector3 destinedPosition;
	Vector3 lastDestinedPosition;
	float positionChangeDuration;
	float positionChangeStartTime;
	
	float destinedScale;
	float lastDestinedScale;
	float scaleChangeDuration;
	float scaleChangeStartTime;
	
	Camera containedCamera;
	
	const float BORDER = 0.01f;
	
	void Awake ()
	{
		this.containedCamera = this.transform.GetComponentInChildren<Camera> ();
		if (this.containedCamera == null) {
			Debug.LogError ("CameraContainerBehaviour: Couldn't find Camera component!"); 
		}
		
		// Targets start at the current values, so Update does nothing until CenterAt or ScaleTo is
		// called.
		this.destinedPosition = this.lastDestinedPosition = this.transform.position;
		this.destinedScale = this.lastDestinedScale = this.containedCamera.orthographicSize;
	}
	
	void Update ()
	{
		if (this.transform.position != this.destinedPosition) {
			Vector3 pos = this.transform.position;
			// The fraction is elapsed time over duration, so half a second into a 1 s move it is
			// 0.5.
			pos.x = Mathfx.Sinerp (this.lastDestinedPosition.x, this.destinedPosition.x, (Time.realtimeSinceStartup - this.positionChangeStartTime) / this.positionChangeDuration);
			pos.y = Mathfx.Sinerp (this.lastDestinedPosition.y, this.destinedPosition.y, (Time.realtimeSinceStartup - this.positionChangeStartTime) / this.positionChangeDuration);
			this.transform.position = pos;
			
			if (Vector2.Distance (this.transform.position, this.destinedPosition) < BORDER) {
				// Only x and y are eased, and this snap also copies the target's z, so the
				// positions then compare equal and the move ends.
				this.transform.position = this.destinedPosition;
			}
		}
		
		if (this.containedCamera.orthographicSize != this.destinedScale) {
			this.containedCamera.orthographicSize = Mathfx.Sinerp(this.lastDestinedScale, this.destinedScale, (Time.realtimeSinceStartup - this.scaleChangeStartTime) / this.scaleChangeDuration);
			
			if (Mathf.Abs (this.containedCamera.orthographicSize - this.destinedScale) < BORDER) {
				this.containedCamera.orthographicSize = this.destinedScale;
			}
		}
	}
	
	public void CenterAt (Vector3 destination, float duration = 1.0f)
	{
		// Starting from the current position lets a new call take over mid-move without a jump.
		this.lastDestinedPosition = this.transform.position;
		this.destinedPosition = destination;
		this.positionChangeDuration = duration;
		this.positionChangeStartTime = Time.realtimeSinceStartup;
	}
	
	public void ScaleTo (float destination, float duration = 1.0f)
	{
		this.lastDestinedScale = this.containedCamera.orthographicSize;
		this.destinedScale = destination;
		this.scaleChangeDuration = duration;
		this.scaleChangeStartTime = Time.realtimeSinceStartup;
	}
}
