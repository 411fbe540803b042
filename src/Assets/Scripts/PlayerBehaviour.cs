/*
 * Holds one player's side, keys and leg controllers, and each frame forwards key input to
 * MainLegController according to state, which TurnManager sets. When state differs from lastState
 * it calls Changed first, so each switch is noticed once, on the next Update. Awake gives both
 * controllers a reference back to this player.
 */
using UnityEngine;

public class PlayerBehaviour : MonoBehaviour
{
    public enum PlayerSide
    {
        LEFT,
        RIGHT
    }

    public enum PlayerState
    {
        IDLE, ATTACKING, DEFENDING
    }

    public PlayerSide side;
    public KeyCode raiseButton;
    public KeyCode shootButton;
    public MainLegController mainLegController;
    public SecondLegController characterController;
    public GameObject stretchPartPrefab;

    [HideInInspector]
    public PlayerState state = PlayerState.IDLE;
    [HideInInspector]
    public PlayerState lastState = PlayerState.IDLE;

    void Awake()
    {
        mainLegController.parentPlayer = this;
        characterController.parentPlayer = this;
    }

    void Update()
    {
        if (lastState != state)
        {
            mainLegController.Changed();
            // Updated right after Changed so the switch isn't reported again on later frames.
            lastState = state;
        }

        if (state == PlayerState.ATTACKING)
        {
            UpdateDuringAttack();
        }
        else if(state == PlayerState.DEFENDING)
        {
            UpdateDuringDefence();
        }
        else
        {
            UpdateDuringIdle();
        }
    }

    public void UpdateDuringAttack()
    {
        mainLegController.UpdateDuringAttack(Input.GetKey(raiseButton), Input.GetKey(shootButton));
    }
    public void UpdateDuringDefence()
    {
        mainLegController.UpdateDuringDefence(Input.GetKey(raiseButton));
    }
    public void UpdateDuringIdle()
    {
        mainLegController.UpdateDuringIdle();
        characterController.GetComponent<Animator>().enabled = false;
    }
}
