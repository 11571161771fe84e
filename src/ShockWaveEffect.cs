/*
 * Image effect that records the last left-click screen position and seconds since it, and passes
 * them with intensity to a material blitted over the rendered frame; zero intensity copies the
 * frame unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ShockWaveEffect : MonoBehaviour
{
	[Range(0,1)]
	public float intensity;
	public Material material;
	Vector3 mouseClickPos;
	private float time;
	void Awake ()
	{
		
	}
	
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			mouseClickPos = Input.mousePosition;
			time = 0;
		}
		else
		{
			time += Time.deltaTime;
		}
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		if(intensity == 0)
		{
			Graphics.Blit(source, destination);
			return;
		}
		
		material.SetFloat("_AmbientIntensity",intensity);
		// Time restarts at 0 on each click, so the shader receives elapsed seconds since the last
		// click.
		material.SetFloat("_Bollocks", time);
		material.SetVector("_Center", mouseClickPos);
		material.SetVector("_ShockParams", new Vector3(10f,0.8f,0.1f));
		
		Graphics.Blit(source, destination,material);
	}
}
