/*
 * Slides this layer sideways by accelerometer tilt, at a speed and direction chosen by its object
 * name, then keeps its x inside bounds derived from the screen.
 */
using UnityEngine;

public class HomeControl : MonoBehaviour {
	private RectTransform layerRect;
	private Vector2 _leftScreenLocation;
	private Vector2 _rightScreenLocation;

	void Awake () {
		// Bounds sit at 10% and 97% of screen width; only their x values are used, in the clamp
		// below.
		_leftScreenLocation = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width*0.1f, Screen.height*(-0.1f)));
		_rightScreenLocation = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width*0.97f, Screen.height*(-0.1f)));
		layerRect = GetComponent<RectTransform>();
	}

	// Update is called once per frame
	void Update () {
		switch (gameObject.name) {
		case "BlueAndRed":
			layerRect.Translate(Input.acceleration.x*6*Time.deltaTime, 0, 0);
			break;
		case "GreenAndYellow":
			layerRect.Translate(Input.acceleration.x*4*Time.deltaTime, 0, 0);
			break;
		case "BlocksBackground":
			layerRect.Translate(-Input.acceleration.x*2*Time.deltaTime, 0, 0);
			break;
		}

		layerRect.position = new Vector3(Mathf.Clamp(layerRect.position.x, _leftScreenLocation.x, _rightScreenLocation.x), layerRect.position.y, 0);
	}
}
