/*
 * Exposes the last CameraShakes to wake through Get; after Clear, Get returns null until another
 * wakes.
 */
using UnityEngine;

public class CameraShakes : ShakeControl
{
	private static CameraShakes singleton;
	
	public static CameraShakes Get ()
	{
		return singleton;
	}
	
	protected override void Awake ()
	{
		base.Awake ();
		singleton = this;
	}
	
	public static void Clear ()
	{
		singleton = null;
	}
}
