/*
 * Shake holds offsets that ShakeControl sums each frame and a duration that subclasses count down
 * in UpdateShake until HasEnded. SimpleShake jitters position, RotationShake jitters angle, and
 * DirectionShake pushes out and back.
 */
using UnityEngine;

public class Shake
{
	public float angleOffset;
	public Vector2 positionOffset = new Vector2 (0, 0);
	public float scaleOffset;
	public float duration;

	public virtual void UpdateShake ()
	{

	}

	public bool HasEnded ()
	{
		return duration <= 0;
	}
}

public class SimpleShake : Shake
{
	private float power;
	private float powerOffset;

	private bool decreasingPower;

	public SimpleShake (float power, float duration, bool decreasingPower = true)
	{
		this.power = power;
		this.duration = duration;

		this.decreasingPower = decreasingPower;
		// Power falls to zero just as duration runs out, so power 0.07 over 0.7 s drops by 0.1 per
		// second.
		this.powerOffset = power / duration;
	}

	public override void UpdateShake ()
	{
		duration -= Time.deltaTime;
		if (this.decreasingPower)
			this.power -= this.powerOffset * Time.deltaTime;
		this.positionOffset = Random.insideUnitCircle * power;
	}
}

public class RotationShake : Shake
{
	private float power;
	private float powerOffset;

	private bool decreasingPower;

	public RotationShake (float power, float duration, bool decreasingPower)
	{
		this.power = power;
		this.duration = duration;

		this.decreasingPower = decreasingPower;
		this.powerOffset = power / duration;
	}

	public override void UpdateShake ()
	{
		duration -= Time.deltaTime;
		if (this.decreasingPower)
			this.power -= this.powerOffset * Time.deltaTime;
		// The angle is in degrees, so power 1 gives up to half a degree either way.
		this.angleOffset = Random.Range (-power / 2, power / 2);
	}
}

public class DirectionShake : Shake
{
	private Vector2 offsetTo;
	private Vector2 offsetFrom;
	private float durationTo;
	private bool reached;

	public DirectionShake (Vector2 destination, float durationTo, float durationFrom)
	{
		this.durationTo = durationTo;
		this.duration = durationTo + durationFrom;
		this.offsetTo = destination / durationTo;
		// Each rate covers the distance in its phase: destination (1,0) with 0.2 s out and 0.5 s
		// back gives 5 units per second out and 2 back.
		this.offsetFrom = -destination / durationFrom;
	}

	public override void UpdateShake ()
	{
		duration -= Time.deltaTime;
		if (!this.reached) {
			this.positionOffset += this.offsetTo * Time.deltaTime;
			this.durationTo -= Time.deltaTime;
			if (durationTo <= 0)
				this.reached = true;
		} else {
			this.positionOffset += this.offsetFrom * Time.deltaTime;
		}
	}
}
