/*
 * Finds the two players by name in Awake and runs the turns. StartGameplay makes left attack and
 * right defend, then swaps once or twice; SwapStates exchanges the roles and sends AIM and DEFENCE
 * actions. attacker and defender are derived from the players' states, not stored. PlayerDead
 * idles both players, zooms toward the dying calf and starts slow motion. Update ends it after
 * slowmoDuration real seconds and spawns the checkmate, and after another slowmoDuration the
 * camera returns and end becomes true.
 */
using System;
using UnityEngine;

public class TurnManager : BehaviourSingleton<TurnManager>
{
    [HideInInspector]
    public bool end = false;

    [HideInInspector]
    public PlayerBehaviour playerLeft;
    [HideInInspector]
    public PlayerBehaviour playerRight;

    float zoomFrom;
    bool playerEnding = false;
    float playerEndingEndTime;

    public float slowmoScale = 0.5f;
    public float slowmoDuration = 2;

    public float zoomTo = 2;
    public float slowmoZoomDuration = 1;

    /// <summary>
    /// If neither player is ATTACKING, e.g. both IDLE, this returns playerRight; defender falls
    /// back the same way.
    /// </summary>
    public PlayerBehaviour attacker
    {
        get
        {
            if (playerLeft.state == PlayerBehaviour.PlayerState.ATTACKING)
                return playerLeft;
            return playerRight;
        }
    }
    public PlayerBehaviour defender
    {
        get
        {
            if (playerLeft.state == PlayerBehaviour.PlayerState.DEFENDING)
                return playerLeft;
            return playerRight;
        }
    }

    void Awake()
    {
        playerLeft = GameObject.Find("PlayerLeft").GetComponent<PlayerBehaviour>();
        playerRight = GameObject.Find("PlayerRight").GetComponent<PlayerBehaviour>();
    }
    
    public void StartGameplay()
    {
        playerLeft.state = PlayerBehaviour.PlayerState.ATTACKING;
        playerRight.state = PlayerBehaviour.PlayerState.DEFENDING;

        // Random.Range is rolled again at each check. At i=0 any roll passes, and at i=1 only a
        // roll of 2 passes, so there are one or two swaps with equal chance, leaving right or left
        // as the first attacker.
        for (int i = 0; i < UnityEngine.Random.Range(1, 3); i++)
        {
            SwapStates();
        }
    }

    void Update()
    {
        if (playerEnding)
        {
            if(Time.realtimeSinceStartup > playerEndingEndTime)
            {
                PlayerDeadEnd();
                playerEnding = false;
            }
        }
    }

    public void SwapStates()
    {
        // Captured first because the properties are derived: after the next line both players are
        // DEFENDING and defender would return playerLeft.
        PlayerBehaviour newAttacker = defender;

        attacker.state = PlayerBehaviour.PlayerState.DEFENDING;
        newAttacker.state = PlayerBehaviour.PlayerState.ATTACKING;

        // The states are already swapped here, so attacker is the new attacker.
        HumansAnimatorsController.Get().Action(attacker.side, HumansAnimatorsController.HumanActionType.AIM);
        HumansAnimatorsController.Get().Action(defender.side, HumansAnimatorsController.HumanActionType.DEFENCE);
    }

    public void ForceSwapStates()
    {
        SwapStates();
    }

    public void PlayerDead(PlayerBehaviour beh)
    {
        AudioManager.Get().fadeOut = true;

        attacker.state = PlayerBehaviour.PlayerState.IDLE;
        defender.state = PlayerBehaviour.PlayerState.IDLE;

        // The path is relative to the dead player's transform.
        Transform calfTransform = beh.transform.FindChild("character/calf");

        Vector3 focusPoint = calfTransform.renderer.bounds.center;

        // Scaling by 0.7 pulls the focus toward the origin, e.g. a calf center of (5,2,0) gives
        // (3.5,1.4,0).
        CameraContainerBehaviour.Get().CenterAt(focusPoint*0.7f, slowmoZoomDuration);
        // The current zoom is saved so PlayerDeadEndReturn can restore it.
        zoomFrom = Camera.main.orthographicSize;
        CameraContainerBehaviour.Get().ScaleTo(zoomTo, slowmoZoomDuration);

        AudioManager.Get().globalPitch = 1;

        // Uses real time because timeScale is lowered, so slowmoDuration counts real seconds.
        playerEndingEndTime = Time.realtimeSinceStartup + slowmoDuration;
        playerEnding = true;

        Time.timeScale = slowmoScale;
        // Scaling fixedDeltaTime with timeScale keeps physics stepping at the same real-time rate,
        // e.g. 0.02 becomes 0.01 at 0.5; PlayerDeadEnd divides it back.
        Time.fixedDeltaTime *= slowmoScale;
    }

    void PlayerDeadEnd()
    {
        Instantiate(Players.Get().checkmatePrefab, Camera.main.transform.position, new Quaternion());

        AudioManager.Get().globalPitch = 1;

        Time.timeScale = 1;
        Time.fixedDeltaTime /= slowmoScale;

        // timeScale is back to 1 here, so this delay is slowmoDuration real seconds.
        Invoke("PlayerDeadEndReturn", slowmoDuration);
    }

    void PlayerDeadEndReturn()
    {
        CameraContainerBehaviour.Get().CenterAt(new Vector3(0, 0, 0), 1f);
        CameraContainerBehaviour.Get().ScaleTo(zoomFrom, 1);

        end = true;
    }
}
