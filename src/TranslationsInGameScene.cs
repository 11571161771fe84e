using UnityEngine;

public class TranslationsInGameScene : MonoBehaviour 
{
	#region Games
	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
	}
	#endregion
}
