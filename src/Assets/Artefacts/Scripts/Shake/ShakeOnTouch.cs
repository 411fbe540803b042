/*
 * A hit from one of the listed layers rotates this object, shakes the camera at a fifteenth of the
 * power and duration, and plays kickTable.
 */
using UnityEngine;

[RequireComponent(typeof(ShakeControl))]
public class ShakeOnTouch : MonoBehaviour 
{
	public string[] layersNamesToReact;
	public float shakePower = 1.0f;
	public float shakeDuration = 1.0f;

	void OnCollisionEnter2D (Collision2D col)
	{
		bool isToBeShakenAtByCollision = false;
		foreach (string layerName in this.layersNamesToReact) {
			if (layerName == LayerMask.LayerToName(col.collider.gameObject.layer)) {
				isToBeShakenAtByCollision = true;
			}
		}
		if (isToBeShakenAtByCollision) {
			var ctrl = this.GetComponent<ShakeControl>();
			// Passing true replaces any rotation shake still running, so repeated hits restart
			// rather than stack.
			ctrl.Shake(new RotationShake(shakePower, shakeDuration, true), true);
			CameraShakes.Get ().Shake (
				new SimpleShake (shakePower / 15, shakeDuration / 15, true)
			);
			BehaviourSingleton<AudioManager>.Get ().PlaySound ("kickTable");
		}
	}
}
