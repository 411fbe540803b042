/*
 * Loads the "gameplay" level delay seconds after this object starts, one second by default.
 */
using UnityEngine;

public class GetBackToGameplay : MonoBehaviour
{
    public float delay = 1;
	// Use this for initialization
	void Start () 
    {
        Invoke("GetBack", delay);
	}

    void GetBack()
    {
        Application.LoadLevel("gameplay");
    }
}
