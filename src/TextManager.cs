using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TextManager : MonoBehaviour
{
	/*Public Variables*/
	public string playerPrefText;

	/*Private Variables*/
	private Text _text;
	public bool changeText;

	// Use this for initialization
	// Script to change the string on a UI text from a stored player pref
	void Awake () 
	{
		_text = GetComponent<Text>();
	}

	void Start()
	{
		StartCoroutine (BeginText ());
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(changeText)
		{
			StartCoroutine (ChangeText ());
		}
	}

	/*Poor function naming on my part but this function waits until it is told to change the text*/
	IEnumerator ChangeText()
	{
		if(changeText)
		{
			_text.text = PlayerPrefs.GetString (playerPrefText);
			yield return new WaitForSeconds(1.0f);
			changeText = false;
		}
	}

	IEnumerator BeginText()
	{
		yield return new WaitForSeconds (0.01f);
        _text.text = PlayerPrefs.GetString(playerPrefText);
	}
}
