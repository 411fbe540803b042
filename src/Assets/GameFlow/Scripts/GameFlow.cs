/*
 * Runs a round on timers: music after superMusicDelay, the curtain animation and a camera shake
 * after startWait, and gameplay with key input gameplayDelay later. Once TurnManager reports the
 * end, it waits two seconds, forgets the cached singletons and loads the restart level.
 */
using UnityEngine;

public class GameFlow : BehaviourSingleton<GameFlow>
{
	public Transform sheet;
	public float startWait = 1.0f;
	public float sheetSpeed = 2.0f;
	public float superMusicDelay = 1.0f;
	public float gameplayDelay = 1.0f;
	bool ended = false;

	void Start () {
		this.Invoke ("PlaySuperMusicTheme", this.superMusicDelay);
		this.Invoke ("ReleaseTheCurtains", startWait);
	}

	void ReleaseTheCurtains() {
		this.sheet.GetComponent<Animator> ().speed = this.sheetSpeed;
		this.sheet.GetComponent<Animator> ().enabled = true;
		CameraShakes.Get ().Shake (
			new SimpleShake (0.07f, 0.7f, false)
		);
		// With default values gameplay begins two seconds after Start.
		this.Invoke ("StartTheGameNow", this.gameplayDelay);
	}

	void PlaySuperMusicTheme () {
		BehaviourSingleton<AudioManager>.Get ().PlayGameplayMusic ();
	}

	void StartTheGameNow() {
		BehaviourSingleton<TurnManager>.Get ().StartGameplay ();
		GameObject.Find ("Keys").GetComponent<KeysManager> ().enabled = true;
	}

	void Update () {
		if (!ended && BehaviourSingleton<TurnManager>.Get().end) {
			// The flag keeps GoToRestart from being scheduled again on later frames.
			ended = true;
			this.Invoke ("GoToRestart", 2.0f);
		}
	}

	void GoToRestart () {
		HumansAnimatorsController.Clear ();
		// A static Clear called through a derived class name reaches BehaviourSingleton of that
		// class, so the next Get searches the new level.
		CameraBounds.Clear ();
		CameraContainerBehaviour.Clear ();
		CameraShakes.Clear ();
		BloodPuddleGenerator.Clear ();
		HealthDependedGameObjectsManager.Clear ();
		BehaviourSingleton<ShakeControl>.Clear ();
		AudioManager.Clear ();

		BehaviourSingleton<TurnManager>.Clear ();
		BehaviourSingleton<FootShotGenerator>.Clear ();
		BehaviourSingleton<HumansAnimatorsController>.Clear ();
		BehaviourSingleton<MainLegController>.Clear ();
		BehaviourSingleton<SecondLegController>.Clear ();
		BehaviourSingleton<Players>.Clear ();
		GameFlow.Clear ();
		
		Application.LoadLevel ("restart");
	}
}
