/*
 * Plays the clip named in clipName through AudioManager each time a 2D collision comes from an
 * object on the Legs layer.
 */
using UnityEngine;

public class PlaySomethingOnLegTouch : MonoBehaviour
{
    public string clipName;

    void OnCollisionEnter2D(Collision2D col)
    {
        if (LayerMask.LayerToName(col.gameObject.layer) == "Legs")
        {
            AudioManager.Get().PlaySound(clipName);
        }
    }
}
