/*
 * Spawns the foot projectile for a player. It hides the main foot, instantiates the side's
 * FootShot prefab at that foot's pose on the Legs layer, and passes on the player's side and
 * stretch prefab. shooting stays true until the FootShot calls ShootComplete, which shows the
 * remembered foot again. MainLegController reads the flag so there is one shot at a time.
 */
using UnityEngine;

public class FootShotGenerator : BehaviourSingleton<FootShotGenerator>
{
    public GameObject footShotPrefabLeft;
    public GameObject footShotPrefabRight;

    private Transform lastMainFoot;
    [HideInInspector]
    public bool shooting = false;

    public void Shoot(Transform mainFoot, PlayerBehaviour playerBehaviour)
    {
        mainFoot.renderer.enabled = false;

        lastMainFoot = mainFoot;

        GameObject theFoot = Instantiate(playerBehaviour.side == PlayerBehaviour.PlayerSide.LEFT ? footShotPrefabLeft : footShotPrefabRight, mainFoot.position, mainFoot.rotation) as GameObject;
        var theFootTransform = theFoot.transform;
        // On the Legs layer, SecondLegController and PlaySomethingOnLegTouch treat contacts with
        // the projectile as leg hits.
        theFootTransform.gameObject.layer = LayerMask.NameToLayer("Legs");

        theFootTransform.localScale = mainFoot.localScale;
        theFootTransform.parent = transform;

        theFootTransform.GetComponent<FootShot>().firstStretchParent = mainFoot;
        theFootTransform.GetComponent<FootShot>().stretchPartPrefab = playerBehaviour.stretchPartPrefab;
        theFootTransform.GetComponent<FootShot>().side = playerBehaviour.side;

        shooting = true;
    }
    public void ShootComplete()
    {
        shooting = false;
        // lastMainFoot holds only the latest foot, so this relies on a single shot being in
        // flight.
        lastMainFoot.renderer.enabled = true;
    }

}
