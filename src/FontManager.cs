/*
 * Fills in localized texts and fonts for the current scene from PlayerPrefs. Every Text in the
 * bold, extraBold and regular lists gets englishOnly when SelectedLanguage is English, French,
 * Spanish, Spanish (Latin), German or Portuguese. Any other language gets the matching otherLang
 * font. Bold texts in the MoreInfo scene use moreInfoEnglish instead. The method runs in both
 * Awake and Start and is public, so other code can run it again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FontManager : MonoBehaviour {

	public Font englishOnly;
	public Font moreInfoEnglish;

	public Font otherLangBold;
	public Font otherLangExtraBold;
	public Font otherLangRegular;

	public List<Text> bold;
	public List<Text> extraBold;
	public List<Text> regular;

	public Text watchAds4LifeDeath, watchAds4LifeNext;

	void Awake()
	{
		SetLanaugeFont();
	}

	void Start()
	{
		SetLanaugeFont();
	}

	public void SetLanaugeFont()
	{
		// In InGame both watch-ad Text fields must be assigned, and in Home extraBold needs at
		// least one entry, because both are used without checks.
		if( Application.loadedLevelName == "InGame" )
		{
			watchAds4LifeDeath.text = PlayerPrefs.GetString( "DeathWatch4Lives" );
			watchAds4LifeNext.text = PlayerPrefs.GetString( "NextWatch4Lives" );
		}


		if( Application.loadedLevelName == "Home" )
		{
			// The first extraBold entry gets the tag line text here and its font in the loop
			// below.
			extraBold[ 0 ].text = PlayerPrefs.GetString( "TagLine" );
		}

		if( bold.Count > 0 )
		{
			foreach( Text text in bold )
			{
				if( PlayerPrefs.GetString( "SelectedLanguage" ) == "English" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "French" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "Spanish" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "Spanish (Latin)" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "German" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "Portuguese" )
				{
					// Only bold texts switch font by scene; extraBold and regular texts use
					// englishOnly in MoreInfo too.
					if( Application.loadedLevelName != "MoreInfo" )
					{
						text.font = englishOnly;
					}
					else if( Application.loadedLevelName == "MoreInfo" )
					{
						text.font = moreInfoEnglish;
					}
				}
				else 
				{
					text.font = otherLangBold;
				}
			}
		}

		if( extraBold.Count > 0 )
		{
			foreach( Text text in extraBold )
			{
				if( PlayerPrefs.GetString( "SelectedLanguage" ) == "English" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "French" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "Spanish" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "Spanish (Latin)" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "German" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "Portuguese" )
				{
					text.font = englishOnly;
				}
				else
				{
					text.font = otherLangExtraBold;
				}
			}
		}

		if( regular.Count > 0 )
		{
			foreach( Text text in regular )
			{
				if( PlayerPrefs.GetString( "SelectedLanguage" ) == "English" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "French" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "Spanish" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "Spanish (Latin)" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "German" ||
				   PlayerPrefs.GetString( "SelectedLanguage" ) == "Portuguese" )
				{
					text.font = englishOnly;
				}
				else
				{
					text.font = otherLangRegular;
				}
			}
		}
	}
}
