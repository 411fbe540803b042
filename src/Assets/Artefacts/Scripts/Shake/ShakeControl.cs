/*
 * Sums the offsets of all active Shake objects every frame and applies them to this transform
 * around the local position captured in Awake. Shake adds a new one, optionally first dropping all
 * current shakes or those of the same runtime type.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShakeControl : MonoBehaviour
{
	private Vector2 firstPosition;
	private List<Shake> shakes;

	private Vector2 positionOffsetSum;
	private float angleOffsetSum;

	protected virtual void Awake ()
	{
		firstPosition = this.transform.localPosition;
		shakes = new List<Shake> ();
	}

	void Update ()
	{
		positionOffsetSum = new Vector2 (0, 0);
		angleOffsetSum = 0;

		Shake shake;
		// Walking backwards lets RemoveAt run without skipping items; a shake that ends during its
		// update still counts this frame and is dropped on the next one.
		for (int i = shakes.Count - 1; i >= 0; --i) {
			shake = shakes [i];
			if (shake.HasEnded ()) {
				shakes.RemoveAt (i);
			} else {
				shake.UpdateShake ();
				positionOffsetSum += shake.positionOffset;
				angleOffsetSum += shake.angleOffset;
			}
		}

		this.transform.localPosition = firstPosition + positionOffsetSum;
		this.transform.localRotation = Quaternion.Euler (0, 0, angleOffsetSum);
	}

	public void Shake (Shake newShake)
	{
		this.Shake (newShake, false, false);
	}

	public void Shake (Shake newShake, bool removeType)
	{
		this.Shake (newShake, removeType, false);
	}

	public void Shake (Shake newShake, bool removeType, bool removeAll)
	{
		if (removeAll) {
			shakes.Clear ();
		} else if (removeType) {
			for (int i = shakes.Count - 1; i >= 0; i--) {
				if (shakes [i].GetType () == newShake.GetType ()) {
					shakes.RemoveAt (i);
				}
			}
		}
		shakes.Add (newShake);
	}

	public void StopShakes ()
	{
		this.shakes.Clear ();
	}
}
