/*
 * Activates the intro object while IntroMovieWatched is unset, then forces the time scale back to
 * 1 every frame until AnimationEvents.BeginTutorial clears allowTime.
 */
using UnityEngine;

public class PlayIntroMovie : MonoBehaviour 
{
	[SerializeField]
	GameObject _introMovie;

	[SerializeField]
	ParticleSystem _shipThrusterPart;

	public bool allowTime = false;

	void Awake()
	{
	}

	void OnEnable()
	{
		if( PlayerPrefs.GetInt( "IntroMovieWatched" ) == 0 )
		{
			_introMovie.SetActive( true );

			allowTime = true;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if( allowTime == true )
		{
			Time.timeScale = 1;
		}
	}
}
