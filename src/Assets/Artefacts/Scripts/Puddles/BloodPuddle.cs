/*
 * Grows a puddle from zero width and height to a random scale between 0.4 and 1, driving both axes
 * through Mathfx.Berp over 0.3 seconds from spawn.
 */
using UnityEngine;

public class BloodPuddle : MonoBehaviour
{
	private const float SCALE_OFFSET = 0.6f;
	private const float SCALE_DURATION = 0.3f;

	private float destinedScale;
	private float spawnTime;

	void Awake ()
	{
		this.destinedScale = Random.Range (1f - SCALE_OFFSET, 1f);
		this.transform.localScale = new Vector3 (0, 0, 1);
		this.spawnTime = Time.time;
	}

	void Update ()
	{
		// Growth stops only when x lands exactly on the target.
		if (this.transform.localScale.x != destinedScale) {
			Vector3 pos = this.transform.localScale;
			pos.x = Mathfx.Berp (0, destinedScale, (Time.time - this.spawnTime) / SCALE_DURATION);
			pos.y = Mathfx.Berp (0, destinedScale, (Time.time - this.spawnTime) / SCALE_DURATION);
			this.transform.localScale = pos;
		}
	}
}
