/*
 * Keeps one frame-time display across scenes. Update smooths the frame time with a moving average
 * weighted 0.1, and OnGUI draws milliseconds and frames per second in white at 2% of the screen
 * height.
 */
using UnityEngine;

public class FpsCounter : MonoBehaviour 
{
	float deltaTime = 0.0f;

	void Awake()
	{
		DontDestroyOnLoad( gameObject );
	}

	void Update()
	{
		deltaTime += ( Time.deltaTime - deltaTime ) * 0.1f;
	}

	void OnGUI()
	{
		int w = Screen.width;
		int h = Screen.height;
		
		GUIStyle style = new GUIStyle();
		
		Rect rect = new Rect( 0, 0, w, h * 2 / 100 );
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 100;
		style.normal.textColor = Color.white;
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format( "{0:0.0} ms ({1:0.} fps)", msec, fps );
		GUI.Label( rect, text, style );
	}
}
