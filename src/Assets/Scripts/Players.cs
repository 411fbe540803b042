/*
 * Shared tuning read through Players.Get(): leg height speeds per second on a 0..1 scale, shot
 * speed and acceleration, the return multiplier and the checkmate prefab.
 */
using UnityEngine;

public class Players : BehaviourSingleton<Players>
{
    public GameObject checkmatePrefab;

    public float raisingMaxSpeed = 4;
    public float fallingMaxSpeed = 5;
    public float fallingAcceleration = 20;
    public float shootSpeed = 5;
    public float shotAcceleration = 2;
    public float footReturnSpeedMultiplier = 4;
}
