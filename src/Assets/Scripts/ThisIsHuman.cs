/*
 * Registers this object's Animator for its side with HumansAnimatorsController in Awake. It
 * forwards PlaySound to AudioManager, and ForceTurnSwap defers TurnManager.ForceSwapStates through
 * a zero-delay Invoke.
 */
using UnityEngine;

public class ThisIsHuman : MonoBehaviour
{
    public PlayerBehaviour.PlayerSide side;
    

	// Use this for initialization
	void Awake ()
	{
	    HumansAnimatorsController.Get().SetAnimator(side, GetComponent<Animator>());
	}
	
	void PlaySound (string name)
	{
	    AudioManager.Get().PlaySound(name);
	}

    void ForceTurnSwap()
    {
        Invoke("Swap", 0);
    }

    void Swap()
    {
        TurnManager.Get().ForceSwapStates();
    }
}
