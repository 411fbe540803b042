/*
 * Lets a GameObject forward a sound name to the scene's AudioManager.
 */
using UnityEngine;

public class BehaviourWhichPlaysSoundsAndNothingMore : MonoBehaviour {
	void PlaySound (string name) {
		BehaviourSingleton<AudioManager>.Get ().PlaySound (name);
	}
}
