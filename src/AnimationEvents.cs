/*
 * Receives animation events for the intro. BeginTutorial clears PlayIntroMovie.allowTime, records
 * the intro as watched and pauses time. Each BoosterSize call raises the booster particles' start
 * speed to 8, 10 and then 12; after that every call sets speed 2 and size 1.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour {

	[SerializeField]
	PlayIntroMovie _playIntroMovie;

	[SerializeField]
	ParticleSystem _shipBoostPS;

	int _boosterPhase = 0;

	public void BeginTutorial()
	{
		_playIntroMovie.allowTime = false;
		PlayerPrefs.SetInt( "IntroMovieWatched", 1 );
		Time.timeScale = 0;
	}

	public void BoosterSize()
	{
		switch( _boosterPhase )
		{
		case 0:
			_shipBoostPS.startSpeed = 8;
			_boosterPhase = 2;
			Debug.Log( "Ran 1" );
			break;
		case 2:
			_shipBoostPS.startSpeed = 10;
			_boosterPhase = 3;
			Debug.Log( "Ran 2" );
			break;
		case 3:
			_shipBoostPS.startSpeed = 12;
			_boosterPhase = 4;
			Debug.Log( "Ran 3" );
			break;
		case 4:
			_shipBoostPS.startSpeed = 2;
			_shipBoostPS.startSize = 1;
			Debug.Log( "Ran 4" );
			break;
		default:
			break;
		}
	}
}
