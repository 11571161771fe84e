using UnityEngine;
using UnityEngine.UI;

public class MuteControl : MonoBehaviour 
{
	#region Variables
	// Public Variables
	public Sprite mute;
	public Sprite unmute;
	
	// Private Variables
	private Image _muteImageHolder;
	#endregion

	#region Setup
	// Use this for initialization and setup
	void Awake()
	{
		_muteImageHolder = GameObject.Find("AudioSymbol").GetComponent<Image>();
	}

	// Set proper mute setting
	void Start()
	{
		if(PlayerPrefs.GetInt ("Mute") == 0)
		{
			_muteImageHolder.sprite = unmute;
		}
		else if(PlayerPrefs.GetInt ("Mute") == 1)
		{
			_muteImageHolder.sprite = mute;
		}
	}
	#endregion
	
	#region Games
	/* Mute */
	// Mute Audio
	public void Mute()
	{
		if(_muteImageHolder.sprite == unmute)
		{
			_muteImageHolder.sprite = mute;                        // Set the Image to Mute
			PlayerPrefs.SetInt ("Mute" , 1);                       // Set the playerpref to mute
		}
		else if(_muteImageHolder.sprite == mute)
		{
			_muteImageHolder.sprite = unmute;                      // Set the Image to Unmute
			PlayerPrefs.SetInt ("Mute", 0);                        // Set the playerpref to Unmute
		}

		GameObject.Find ("AudioManager").GetComponent<AudioManager>().Mute (PlayerPrefs.GetInt ("Mute") == 1);
	}
	#endregion
}
