// Replacement for the community Mathfx helper (its Sinerp and Berp only), own code, compiled with the scripts.
using UnityEngine;

public static class Mathfx
{
	// Eases out along a quarter sine; gives end exactly once value reaches 1.
	public static float Sinerp (float start, float end, float value)
	{
		value = Mathf.Clamp01 (value);
		return value == 1f ? end : Mathf.Lerp (start, end, Mathf.Sin (value * Mathf.PI / 2));
	}

	// Overshoots end and settles on it in a damped bounce; gives end exactly once value reaches 1.
	public static float Berp (float start, float end, float value)
	{
		value = Mathf.Clamp01 (value);
		// This damped cosine differs from the community Berp's curve.
		float bounce = 1f - Mathf.Cos (value * Mathf.PI * 2.5f) * (1f - value) * (1f - value);
		return value == 1f ? end : start + (end - start) * bounce;
	}
}
