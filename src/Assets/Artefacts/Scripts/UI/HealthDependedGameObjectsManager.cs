/*
 * Shows and hides scene objects according to a player's hp. Start hides every
 * HealthDependedGameObject and files it as waiting; Update enables those whose side's hp enters
 * their range and moves them to the shown list, then disables shown ones whose hp has left it.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealthDependedGameObjectsManager : BehaviourSingleton<HealthDependedGameObjectsManager>
{
	private List<HealthDependedGameObject> notStarted = new List<HealthDependedGameObject> ();
	private List<HealthDependedGameObject> waitingToDestroy = new List<HealthDependedGameObject> ();

	void Start ()
	{
		foreach (HealthDependedGameObject obj in GameObject.FindObjectsOfType<HealthDependedGameObject>()) {
			notStarted.Add (obj);
			this.ChangeState (false, obj);
		}
	}

	void Update ()
	{
		List<HealthDependedGameObject> toChange = new List<HealthDependedGameObject> ();
		PlayerBehaviour pBehaviour;
		foreach (HealthDependedGameObject script in notStarted) {
			if (script.side == PlayerBehaviour.PlayerSide.LEFT)
				pBehaviour = TurnManager.Get ().playerLeft;
			else
				pBehaviour = TurnManager.Get ().playerRight;
			// Both bounds are inclusive, so hpFrom 3 and hpTo 5 show the object at 3, 4 and 5 hp.
			if (pBehaviour.characterController.hp >= script.hpFrom 
			    && pBehaviour.characterController.hp <= script.hpTo) {
				this.ChangeState (true, script);
				toChange.Add (script);
			}
					
		}
		// Moves happen after each loop because changing a list inside its own foreach throws.
		foreach (HealthDependedGameObject script in toChange) {
			waitingToDestroy.Add (script);
			notStarted.Remove (script);
		}
		toChange.Clear ();
		foreach (HealthDependedGameObject script in waitingToDestroy) {
			if (script.side == PlayerBehaviour.PlayerSide.LEFT)
				pBehaviour = TurnManager.Get ().playerLeft;
			else
				pBehaviour = TurnManager.Get ().playerRight;
			if (pBehaviour.characterController.hp < script.hpFrom 
			    || pBehaviour.characterController.hp > script.hpTo) {
				this.ChangeState (false, script);
				toChange.Add (script);
			}
		}
		foreach (HealthDependedGameObject script in toChange) {
			notStarted.Remove (script);
		}
		toChange.Clear ();
	}

	private void ChangeState (bool enabled, Component c)
	{
		// Toggles every Behaviour and Renderer on the object itself, including the marker
		// component, but not on its children.
		foreach (var behaviour in c.GetComponents<Behaviour>()) {
			behaviour.enabled = enabled;
		}
		foreach (var renderer in c.GetComponents<Renderer>()) {
			renderer.enabled = enabled;
		}
	}
}
