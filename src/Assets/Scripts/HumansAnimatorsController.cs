/*
 * Maps high-level human actions to the Animator registered for each side by setting animator
 * parameters and triggers, and plays the matching sounds. The animators and lastAction maps are
 * static, so they persist beyond this instance and must be emptied with Clear before the sides
 * register again. Action ignores a repeat of a side's last action and does nothing once either
 * side's last action is DEATH. ThisIsHuman registers animators in Awake; TurnManager, FootShot,
 * MainLegController and SecondLegController send the actions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HumansAnimatorsController : BehaviourSingleton<HumansAnimatorsController>
{
    static private Dictionary<PlayerBehaviour.PlayerSide, Animator> animators = new Dictionary<PlayerBehaviour.PlayerSide, Animator>();
    /// <summary>
    /// The last action accepted per side; registration sets it to IDLED.
    /// </summary>
    static private Dictionary<PlayerBehaviour.PlayerSide, HumanActionType> lastAction = new Dictionary<PlayerBehaviour.PlayerSide, HumanActionType>();

    static public void Clear()
    {
        animators.Clear();
        lastAction.Clear();
    }

    public enum HumanActionType
    {
        REPEAT,
        IDLED,
        AIM,
        ATTACK,
        DEFENCE,
        LAST_MOVE,
        HURTED,
        DEATH
    }

    public void Action(PlayerBehaviour.PlayerSide side, HumanActionType action)
    {
        Debug.Log("Action! Side: " + side + " action: " + action);
        if (animators.ContainsKey(side))
        {
            // Both sides must be registered, or the lookup of the other side throws
            // KeyNotFoundException. A second REPEAT in a row is also ignored, because REPEAT is
            // stored as the last action.
            if (lastAction[side] != action && lastAction[side] != HumanActionType.DEATH && lastAction[OtherSide(side)] != HumanActionType.DEATH)
            {
                // The current hp is pushed before every accepted action so the animator can read
                // it when it handles the new state.
                UpdateAnimatorHp(side);

                // The "state" integer values used are 0 idle, 1 defence, 2 aim, 3 this side dies
                // and 4 for the survivor.
                switch (action)
                {
                    case HumanActionType.REPEAT:
                        animators[side].SetTrigger("changedState");
                        break;
                    case HumanActionType.IDLED:
                        animators[side].SetInteger("state", 0);
                        animators[side].SetTrigger("changedState");
                        break;
                    case HumanActionType.AIM:
                        animators[side].SetInteger("state", 2);
                        animators[side].SetTrigger("changedState");
                        break;
                    case HumanActionType.ATTACK:
                        animators[side].SetTrigger("attacked");
                        // Integer Random.Range excludes its maximum, so this plays e.g.
                        // "leftAttacking0" or "leftAttacking1".
                        AudioManager.Get().PlaySound(side.ToString().ToLower() + "Attacking" + UnityEngine.Random.Range(0, 2));
                        break;
                    case HumanActionType.DEFENCE:
                        animators[side].SetInteger("state", 1);
                        animators[side].SetTrigger("changedState");
                        break;
                    case HumanActionType.LAST_MOVE:
                        animators[side].SetTrigger("lastMoveFaster");
                        break;
                    case HumanActionType.HURTED:
                        animators[side].SetTrigger("hurted");

                        AudioManager.Get().PlaySound(side.ToString().ToLower() + "Hurt1");
                        break;
                    case HumanActionType.DEATH:
                        animators[side].SetInteger("state", 3);
                        animators[side].SetTrigger("changedState");
                        animators[OtherSide(side)].SetInteger("state", 4);
                        animators[OtherSide(side)].SetTrigger("changedState");
                        if (side == PlayerBehaviour.PlayerSide.LEFT)
                        {
                            // A zero-delay Invoke plays the death sound later through Unity's
                            // invoke scheduling instead of inside this call.
                            Invoke("LeftDeathSoundDelayed", 0);
                        }
                        if (side == PlayerBehaviour.PlayerSide.RIGHT)
                        {
                            Invoke("RightDeathSoundDelayed", 0);
                        }
                        break;
                }

                lastAction[side] = action;
            }
        }
        else
        {
            // Reached when an action arrives before ThisIsHuman has registered that side.
            Debug.LogWarning("animator not set yet! " + side);
        }
    }

    void LeftDeathSoundDelayed()
    {
        AudioManager.Get().PlaySound("leftDie");
    }

    void RightDeathSoundDelayed()
    {
        AudioManager.Get().PlaySound("rightDie");
    }

    private PlayerBehaviour.PlayerSide OtherSide(PlayerBehaviour.PlayerSide side)
    {
        return side == PlayerBehaviour.PlayerSide.LEFT ? PlayerBehaviour.PlayerSide.RIGHT : PlayerBehaviour.PlayerSide.LEFT;
    }

    public void SetAnimator(PlayerBehaviour.PlayerSide side, Animator animator)
    {
        // Dictionary.Add throws on a side that is already registered, so Clear must run before
        // re-registering.
        animators.Add(side, animator);
        lastAction.Add(side, HumanActionType.IDLED);
    }

    void UpdateAnimatorHp(PlayerBehaviour.PlayerSide side)
    {
        // hp comes from the player's SecondLegController, reached through TurnManager's players.
        PlayerBehaviour player = side == PlayerBehaviour.PlayerSide.LEFT
            ? TurnManager.Get().playerLeft
            : TurnManager.Get().playerRight;

        animators[side].SetInteger("hp", player.characterController.hp);
    }

}
