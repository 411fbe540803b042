/*
 * Multiplies a transform's local scale by each ancestor's, axis by axis, so a child (2,1,1) under
 * (0.5,3,1) gives (1,3,1).
 */
using UnityEngine;

public static class Extensions
{
	public static Vector3 GetGlobalScale (this Transform t)
	{
		var scale = t.localScale;
		while (t.parent != null)
		{
			t = t.parent;
			scale.x = scale.x * t.localScale.x;
			scale.y = scale.y * t.localScale.y;
			scale.z = scale.z * t.localScale.z;
		}
		return scale;
	}
}
