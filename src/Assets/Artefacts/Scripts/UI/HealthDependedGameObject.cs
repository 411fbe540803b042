/*
 * Marks an object shown only while one player's hp lies within hpFrom to hpTo.
 */
using UnityEngine;

public class HealthDependedGameObject : MonoBehaviour
{
	public PlayerBehaviour.PlayerSide side;
	public int hpFrom = -1;
	public int hpTo = -1;
}
