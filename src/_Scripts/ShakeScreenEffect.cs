/*
 * Shakes the object this is on for half a second after Shake. Each frame it offsets the local
 * position by up to 0.2 in x and y from the rest position taken in Awake. The static methods reach
 * the last instance that ran Awake.
 */
using UnityEngine;

public class ShakeScreenEffect : MonoBehaviour
{
	private const float SHAKE_TIME = 0.5F;
	private const float SHAKE_AMOUNT = 0.2F;

	private static ShakeScreenEffect m_inst = null;

	private Vector3 m_restPosition;
	private float m_shakeTime;

	void Awake()
	{
		m_inst = this;
		m_restPosition = transform.localPosition;
	}

	void Update()
	{
		if (m_shakeTime <= 0.0F)
			return;

		m_shakeTime -= Time.deltaTime;
		// The frame that runs the timer down to zero or below puts the object back at rest, and
		// later frames return early.
		if (m_shakeTime > 0.0F)
		{
			transform.localPosition = m_restPosition + new Vector3(Random.Range(-SHAKE_AMOUNT, SHAKE_AMOUNT), Random.Range(-SHAKE_AMOUNT, SHAKE_AMOUNT), 0.0F);
		}
		else
		{
			transform.localPosition = m_restPosition;
		}
	}

	//Jolts the camera for a moment
	public static void Shake()
	{
		m_inst.m_shakeTime = SHAKE_TIME;
	}

	//Puts the camera back
	public static void StopShake()
	{
		m_inst.m_shakeTime = 0.0F;
		m_inst.transform.localPosition = m_inst.m_restPosition;
	}
}
