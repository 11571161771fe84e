using UnityEngine;

public class WatchAdForLives : MonoBehaviour {
	
	#region Variables
	// Reference to our Game to get paused/unpaused states
	private Game _game;
	
	public enum TypeOfAd
	{
		None = 0,
		NextLevel = 1,
		Restart = 2
	}
	
	// Are we playing a video for a lifeline?
	public bool lifeLine;
	
	public TypeOfAd typeofAds;
	#endregion
	
	#region Setup
	void Awake()
	{
		lifeLine = true;
		
		// Make it persist in the game, we don't know how long this will take 
		DontDestroyOnLoad (gameObject);
		
		_game = GameObject.Find ("GameController").GetComponent<Game>();
	}
	#endregion
	
	#region Games
	void Update()
	{
		// Destroy it if we return to the main menu
		if (Application.loadedLevelName != "InGame")
		{
			Destroy (this.gameObject);
		}	
		// Check to see if we need to find the Game object
		else if(_game == null)
		{
			_game = GameObject.Find ("GameController").GetComponent<Game>();
		}
	}
	#endregion
}
