/*
 * Destroys its GameObject once the renderer's center is over 20 units from the world origin,
 * calling Destroy only once.
 */
using UnityEngine;

public class DestroyIfNotVisible : MonoBehaviour
{	
	private bool destroyed = false;

	void Update()
	{
		if (this.renderer != null && !this.destroyed)
		{
			if (this.renderer.bounds.center.magnitude > 20)
			{
				GameObject.Destroy(this.gameObject);
				this.destroyed = true;
			}
		}	
	}
}
