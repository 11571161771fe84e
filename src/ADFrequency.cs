using UnityEngine;

public class ADFrequency : MonoBehaviour {

	void Awake()
	{
		if( _applicationStarted == false )
		{
			PlayerPrefs.SetInt( "StartUps", PlayerPrefs.GetInt( "StartUps" ) + 1 );

			#if WEBPLAYER && DEBUG_LOCAL
			_applicationStarted = false;
			#else
			_applicationStarted = true;
			#endif
		}

		if( PlayerPrefs.GetInt( "StartUps" ) < 4 )
		{
			PlayerPrefs.SetInt( "AdFrequency", 4 );
		}
		else if( PlayerPrefs.GetInt( "StartUps" ) > 4 && PlayerPrefs.GetInt( "StartUps" ) < 8 )
		{
			PlayerPrefs.SetInt( "AdFrequency", 3 );
		}
		else if( PlayerPrefs.GetInt( "StartUps" ) >= 8 )
		{
			PlayerPrefs.SetInt( "AdFrequency", 2 );
		}

		GoogleAnalytics.Client.SendEventHit( "Ad Frequency", PlayerPrefs.GetInt( "AdFrequency" ).ToString(), string.Empty );
	}

	static bool _applicationStarted = false;
}
