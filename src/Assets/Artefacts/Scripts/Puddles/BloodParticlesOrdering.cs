/*
 * Sets the renderer's sort at wake: the foreground layer at order 0, or the Default layer at order
 * 9999 when superOnTopSuper is set.
 */
using UnityEngine;

public class BloodParticlesOrdering : MonoBehaviour
{
	public bool superOnTopSuper = false;

	void Awake ()
	{
		if (!superOnTopSuper) {
			this.renderer.sortingLayerName = "foreground";
			this.renderer.sortingOrder = 0;
		} else {
			this.renderer.sortingLayerName = "Default";
			this.renderer.sortingOrder = 9999;
		}
	}
}
