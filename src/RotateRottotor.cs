/*
 * Spins this object about its local Z axis every frame, faster as the absolute value of
 * TouchSteering's motorValue grows.
 */
using UnityEngine;

public class RotateRottotor : MonoBehaviour
{
	Transform _transform;
	
	public float rotationSpeed = 90f;
	
	void Awake()
	{
		_transform = transform;
	}
	
	void Update()
	{
		 // Degrees per second equal rotationSpeed plus 1000 times |motorValue|, so 90 and -0.5
		 // give 590.
		 _transform.localRotation *= Quaternion.Euler(0, 0, (rotationSpeed + 1000 * Mathf.Abs(TouchSteering.instance.motorValue)) * Time.deltaTime);
	}
}
