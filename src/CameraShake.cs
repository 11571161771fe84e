/*
 * Shake records the current pose, unless a shake is already running, and a starting intensity. Each frame, Update offsets the position
 * inside a sphere of that radius, jitters the raw rotation components, and then lowers the
 * intensity. When the intensity reaches zero or below, the recorded pose is restored once.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	Vector3 originPosition;
	Quaternion originRotation;
	float shakeDecay;
	float shakeIntensity;
	Transform thisTransform;
	bool shaking = false;

	void Start()
	{
		thisTransform = transform;
	}

	void Update()
	{
		if( shakeIntensity > 0 )
		{
			thisTransform.position = originPosition + Random.insideUnitSphere * shakeIntensity;
			thisTransform.rotation = new Quaternion( originRotation.x + Random.Range( -shakeIntensity, shakeIntensity ) * .2f, 
			                                        originRotation.y + Random.Range( -shakeIntensity, shakeIntensity ) * .2f, 
			                                        originRotation.z + Random.Range( -shakeIntensity, shakeIntensity ) * .2f, 
			                                        originRotation.w + Random.Range( -shakeIntensity, shakeIntensity ) * .2f );
			// The decay is applied per frame, not per second. Example: intensity 1 with decay 0.1
			// shakes for about ten frames, so the duration depends on frame rate.
			shakeIntensity -= shakeDecay;
		}
		else if( shaking == true )
		{
			thisTransform.position = originPosition;
			thisTransform.rotation = originRotation;
			shaking = false;
		}
	}

	public void Shake( float intensity, float decay )
	{
		if( shaking == false )
		{
			originPosition = thisTransform.position;
			originRotation = thisTransform.rotation;
		}
		shakeIntensity = intensity;
		shakeDecay = decay;
		shaking = true;
	}
}
