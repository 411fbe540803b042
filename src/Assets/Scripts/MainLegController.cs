/*
 * Drives one player's leg animator from the turn state that PlayerBehaviour passes in each frame.
 * In defence it enables the feet collider and lets the raise key move the leg height. In attack it
 * disables the collider and either fires through FootShotGenerator or moves the height, and does
 * neither while a shot is in flight. Changed runs on every state switch and blocks shooting for
 * 0.2 seconds.
 */
using UnityEngine;

public class MainLegController : MonoBehaviour
{
    [HideInInspector]
    public PlayerBehaviour parentPlayer;

    private Animator animator;
    private Transform defendingFeet;

    private float heightCurrent = 0;
    private float heightVelocity = 0;

    private bool shootingBlockade = false;

    void Awake()
    {
        animator = GetComponent<Animator>();
        defendingFeet = transform.FindChild("feet");
    }

    public void UpdateDuringDefence(bool raiseButtonDown)
    {
        animator.SetBool("attacking", false);
        animator.SetBool("defending", true);
        animator.SetBool("idle", false);

        // The feet collider is solid only in defence; attack and idle switch it off.
        defendingFeet.collider2D.enabled = true;

        UpdateLegHeight(raiseButtonDown);
    }
    public void UpdateDuringAttack(bool raiseButtonDown, bool shootButtonDown)
    {
        animator.SetBool("attacking", true);
        animator.SetBool("defending", false);
        animator.SetBool("idle", false);

        defendingFeet.collider2D.enabled = false;

        // While a shot is in flight, the leg height is frozen as well.
        if (!FootShotGenerator.Get().shooting)
        {
            if (shootButtonDown)
            {
                // Holding shoot during the blockade neither fires nor updates the height.
                if (!shootingBlockade)
                {
                    Shoot();
                    HumansAnimatorsController.Get().Action(parentPlayer.side, HumansAnimatorsController.HumanActionType.ATTACK);
                }
            }
            else
            {
                UpdateLegHeight(raiseButtonDown);
            }
        }

    }
    public void UpdateDuringIdle()
    {
        animator.SetBool("attacking", false);
        animator.SetBool("defending", false);
        animator.SetBool("idle", true);

        defendingFeet.collider2D.enabled = false;
    }

    public void Changed()
    {
        animator.SetTrigger("changed");

        shootingBlockade = true;
        Invoke("DropShootingBlockade", 0.2f);
    }
    void DropShootingBlockade()
    {
        shootingBlockade = false;
    }

    private void UpdateLegHeight(bool raiseButtonDown)
    {
        // Raising moves at a constant raisingMaxSpeed; releasing stops it at once. After that,
        // velocity drops by fallingAcceleration per second down to -fallingMaxSpeed, e.g. 20/s to
        // -5 over 0.25 s.
        if (raiseButtonDown)
        {
            heightVelocity = Players.Get().raisingMaxSpeed;
        }
        else if (heightVelocity > 0)
        {
            heightVelocity = 0;
        }
        else if (heightVelocity > -Players.Get().fallingMaxSpeed )
        {
            heightVelocity = Mathf.Max(heightVelocity - Time.deltaTime * Players.Get().fallingAcceleration, -Players.Get().fallingMaxSpeed);
        }

        // Height is clamped to 0..1; at the default raise speed of 4 it goes from 0 to 1 in 0.25
        // seconds.
        heightCurrent = Mathf.Clamp(heightCurrent + heightVelocity*Time.deltaTime, 0, 1);
        animator.SetFloat("height", heightCurrent);
    }

    void Shoot()
    {
        // This is the same "feet" child that Awake stores as defendingFeet.
        Transform mainFoot = transform.FindChild("feet");

        FootShotGenerator.Get().Shoot(mainFoot, parentPlayer);
    }
}
