/*
 * Caches one component per type T: Get finds one in the scene or creates a GameObject carrying it,
 * and Clear forgets the cache.
 */
using UnityEngine;

public class BehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T singleton;
	
	public static T Get()
	{
		if (singleton == null) {
			singleton = (T)GameObject.FindObjectOfType(typeof(T));
			if (singleton == null) {
				singleton = new GameObject(typeof(T).ToString()).AddComponent<T>();
			}
			return singleton;
		} else {
			return singleton;
		}
	}
	
	public static void Clear ()
	{
		singleton = null;
	}
}
