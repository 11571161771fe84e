/*
 * Divides orthographicSize by the aspect ratio over targetAspect on narrower screens, keeping the
 * target width visible; for example, a ratio of 0.5 doubles the size.
 */
using UnityEngine;

public class AspectRatioFixing : MonoBehaviour 
{
	public float targetAspect;

	void Start()
	{
		float windowaspect = (float)Screen.width / (float)Screen.height;

		float scaleheight = windowaspect / targetAspect;

		// get the component in order to adjust its size
		Camera camera = GetComponent<Camera>();

		if( scaleheight < 1.0f )
		{
			camera.orthographicSize /= scaleheight;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
