/*
 * Drives one fired foot from launch to return. Start aims it along its z rotation at shootSpeed,
 * and each Update speeds it up and stretches the newest StretchPartBehaviour segment to its
 * position, so a chain of segments traces its path. A LegsBlocker hit mirrors its vertical
 * velocity and starts a new segment, while a LegsHealth or LegsDefence hit puts it into returning
 * mode. When returning, it flies back toward the first segment's start and, within 0.5 units,
 * destroys itself and that segment and tells FootShotGenerator the shot is over. FootShotGenerator
 * sets the public fields right after Instantiate, before Start runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class FootShot : MonoBehaviour
{
    [HideInInspector]
    public Transform firstStretchParent;
    [HideInInspector]
    public GameObject stretchPartPrefab;
    [HideInInspector]
    public PlayerBehaviour.PlayerSide side;

    private Transform tempPartsParent;
    
    private Vector2 footVelocity =  new Vector2();
    private List<StretchPartBehaviour> stretchParts = new List<StretchPartBehaviour>();

    private bool gettingBack = false;

	// Use this for initialization
	void Start()
	{
	    Vector3 velo = new Vector3();

        velo.x = Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.Deg2Rad) * Players.Get().shootSpeed;
        velo.y = Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad) * Players.Get().shootSpeed;

        // The RIGHT side reverses the direction, so a foot with rotation 0 and shootSpeed 5 moves
        // at (-5, 0) instead of (5, 0).
        footVelocity = side == PlayerBehaviour.PlayerSide.LEFT ? velo : -velo;

        // The first segment starts as a zero-length line at the spawn point and keeps its bottom
        // there, which is why stretchParts[0] is the return target.
        NewStretch(transform.position);
	}
	
	// Update is called once per frame
	void Update()
	{
	    if (!gettingBack)
	    {
	        // Keeps the direction but adds shotAcceleration to the speed per second; with the
	        // defaults 5 and 2 the speed is 7 after one second.
	        footVelocity = footVelocity.normalized*(footVelocity.magnitude + Time.deltaTime*Players.Get().shotAcceleration);
	    }
	    else
	    {
	        // Recomputed every frame so the foot homes in on the start at twice shootSpeed,
	        // replacing the speed GetBack set from the first returning frame on.
	        footVelocity = (stretchParts[0].GetStartPosition() - transform.position).normalized*Players.Get().shootSpeed*2;
            if(Vector2.Distance(stretchParts[0].GetStartPosition(), transform.position) < 0.5f)
            {
                Complete();
                // Complete has emptied stretchParts, so falling through to the code below would
                // index an empty list.
                return;
            }
	    }

        rigidbody2D.velocity = footVelocity;
	    
        // Only the last segment follows the foot; earlier segments stay fixed between bounce
        // points.
        stretchParts[stretchParts.Count- 1].StretchTo(transform.position);
	}

    void OnCollisionEnter2D(Collision2D col)
    {
        // Collisions while returning are ignored; GetBack also disables the collider.
        if (!gettingBack)
        {
            if (LayerMask.LayerToName(col.collider.gameObject.layer) == "LegsBlocker")
            {
                BounceFeetY(col);
            }
            else if (LayerMask.LayerToName(col.collider.gameObject.layer) == "LegsHealth")
            {
                GetBack();
            }
            else if (LayerMask.LayerToName(col.collider.gameObject.layer) == "LegsDefence")
            {
                AudioManager.Get().PlaySound("hit2");
                GetBack();
            }
        }

    }

    /// <summary>
    /// Mirrors only y, so a blocker acts as a horizontal wall, then re-aims the sprite from the new
    /// velocity (plus 180 degrees for RIGHT, matching Start). It closes the current segment at the
    /// bounce point and starts a new one there.
    /// </summary>
    void BounceFeetY(Collision2D col)
    {
        footVelocity.y = -footVelocity.y;
        var angleDeg = Mathf.Atan2(footVelocity.y, footVelocity.x)*Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, angleDeg);
        if (side == PlayerBehaviour.PlayerSide.RIGHT)
        {
            transform.Rotate(new Vector3(0, 0, 180));
        }
        
        stretchParts[stretchParts.Count- 1].StretchTo(transform.position);
        NewStretch(transform.position);
    }

    void GetBack()
    {
        // The defending side gets LAST_MOVE when the shot ends.
        HumansAnimatorsController.Get().Action(TurnManager.Get().defender.side, HumansAnimatorsController.HumanActionType.LAST_MOVE);

        collider2D.enabled = false;
        
        // There is no increment because RemoveAt shifts the next segment into index 1; the loop
        // runs until only segment 0 remains.
        for (int i = 1; i < stretchParts.Count; )
        {
            Destroy(stretchParts[i].gameObject);
            stretchParts.RemoveAt(i);
        }

        footVelocity = (stretchParts[0].GetStartPosition() - transform.position).normalized * Players.Get().shootSpeed * Players.Get().footReturnSpeedMultiplier;
        // The added 180 degrees makes the foot face away from its travel direction.
        var angleDeg = Mathf.Atan2(footVelocity.y, footVelocity.x) * Mathf.Rad2Deg + 180;
        transform.rotation = Quaternion.Euler(0, 0, angleDeg);


        gettingBack = true;

    }

    void Complete()
    {
        // Destroy takes effect at the end of the frame, so the lines below still run.
        Destroy(gameObject);
        Destroy(stretchParts[0].gameObject);
        stretchParts.Clear();

        FootShotGenerator.Get().ShootComplete();
    }

    private StretchPartBehaviour NewStretch(Vector3 start)
    {
        GameObject newStretch = Instantiate(stretchPartPrefab) as GameObject;
        StretchPartBehaviour newStretchBeh = newStretch.GetComponent<StretchPartBehaviour>();
        newStretchBeh.TransformIntoLine(start, start);
        stretchParts.Add(newStretchBeh);

        return newStretchBeh;
    }

}
