/*
 * Drops blood puddles onto colliders in the leaveBloodOn layers, each drawn just above and
 * parented to the surface it lands on.
 */
using UnityEngine;

public class BloodPuddleGenerator : BehaviourSingleton<BloodPuddleGenerator>
{
	public LayerMask leaveBloodOn;
	public GameObject puddlePrefab;

	public void SingleSpawn (Vector2 position)
	{
		Collider2D col = Physics2D.OverlapPoint (position, this.leaveBloodOn);
		// Points that miss any such collider, or hit one without a renderer, spawn nothing.
		if (col != null && col.renderer != null) {
			Transform trans = 
				(GameObject.Instantiate (this.puddlePrefab, 
				                         position, 
				                         Quaternion.Euler (0, 0, Random.Range (0, 359))) 
				as GameObject).transform;
			trans.renderer.sortingLayerName = col.renderer.sortingLayerName;
			trans.renderer.sortingOrder = col.renderer.sortingOrder + 1;	
			trans.parent = col.transform;
		}
	}

	public void Splash (Vector2 position, float radius = 3.0f, int howMany = -1)
	{
		// A value of -1 asks for a random count from 30 to 49, as the integer Range excludes its
		// maximum.
		if (howMany == -1)
			howMany =  Random.Range (30, 50);
		for (int i = 0; i < howMany; ++i)
			this.SingleSpawn (position + Random.insideUnitCircle * radius);
	}
}
