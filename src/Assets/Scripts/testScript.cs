using UnityEngine;

public class testScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // Zooms onto this object over 0.45 s. After 1 s, Return recentres on the origin at the
        // default scale.
        CameraContainerBehaviour.Get().CenterAt(this.transform.position, 0.45f);
        CameraContainerBehaviour.Get().ScaleTo(1.5f, 0.45f);

        Invoke("Return", 1);
    }

    void Return()
    {
        CameraContainerBehaviour.Get().CenterAt(new Vector3(0, 0, 0), 0.8f);
        CameraContainerBehaviour.Get().ScaleTo(CameraContainerBehaviour.DEFAULT_SCALE, 0.8f);
    }
	// Update is called once per frame
	void Update ()
	{
	}
}
