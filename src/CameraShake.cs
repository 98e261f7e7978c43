/*
 * Jitters the camera around the local position captured on enable while shakeDuration counts down,
 * then pins it back there; setting shakeDuration above zero starts a shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public Transform camTransform;
	public float shakeDuration = 0f;
	public float shakeAmount = 0.7F;
	public float decreaseFactor = 1.0F;

	Vector3 originalPos;

	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent<Transform>();
		}
	}

	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}

	void Update()
	{
		if (shakeDuration > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

			// Counts down in scaled seconds; decreaseFactor 2 makes a duration of 0.5 last a
			// quarter second.
			shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shakeDuration = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
