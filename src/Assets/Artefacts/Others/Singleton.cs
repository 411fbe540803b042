using System;
using UnityEngine;

/// <summary>
/// The instance is never reset, unlike BehaviourSingleton, which has Clear.
/// </summary>
public class Singleton<T> where T : class, new ()  // Class constraint & new constraint (so we can create a new T when necessary)
{
	private static T singleton;

	/// <summary>
	/// The first call creates the instance and later calls reuse it.
	/// </summary>
	public static T Get ()
	{
		if (singleton == null)  // Lazy instanciation (also called instanciation on demand)
		{                       // This can cause problems if multiple singletons are created in there constructors,
			singleton = new T();  // so beware of that.
			return singleton;
		} 
		else
		{
			return singleton;
		}
	}
}
