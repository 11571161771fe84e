/*
 * Picks a random end-of-stage message when the object wakes. It reads nine success strings and
 * twelve failure strings from PlayerPrefs into two lists. It then writes one of them into the Text
 * on the same GameObject. The GameObject's name decides which list is used: a name containing
 * "Win" draws from the success list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EndScreenMsg : MonoBehaviour {
    private Text _endMsg;
    private List<string> _success = new List<string>(9);
    private List<string> _failure = new List<string>(12);
   
	void Awake ()
	{
        // The Text must sit on this same GameObject; otherwise GetComponent returns null and the
        // assignments below throw.
        _endMsg = GetComponent<Text>();

	    // PlayerPrefs.GetString returns an empty string for a missing key, so an absent key
	    // becomes a blank entry rather than an error.
	    _success.Add(PlayerPrefs.GetString("CompleteA"));
        _success.Add(PlayerPrefs.GetString("CompleteB"));
        _success.Add(PlayerPrefs.GetString("CompleteC"));
        _success.Add(PlayerPrefs.GetString("CompleteD"));
        _success.Add(PlayerPrefs.GetString("CompleteE"));
        _success.Add(PlayerPrefs.GetString("CompleteF"));
        _success.Add(PlayerPrefs.GetString("CompleteG"));
        _success.Add(PlayerPrefs.GetString("CompleteH"));
        _success.Add(PlayerPrefs.GetString("CompleteI"));

        _failure.Add(PlayerPrefs.GetString("FailedA"));
        _failure.Add(PlayerPrefs.GetString("FailedB"));
        _failure.Add(PlayerPrefs.GetString("FailedC"));
        _failure.Add(PlayerPrefs.GetString("FailedD"));
        _failure.Add(PlayerPrefs.GetString("FailedE"));
        _failure.Add(PlayerPrefs.GetString("FailedF"));
        _failure.Add(PlayerPrefs.GetString("FailedG"));
        _failure.Add(PlayerPrefs.GetString("FailedH"));
        _failure.Add(PlayerPrefs.GetString("FailedI"));
        _failure.Add(PlayerPrefs.GetString("FailedJ"));
        _failure.Add(PlayerPrefs.GetString("FailedK"));
        _failure.Add(PlayerPrefs.GetString("FailedL"));

        //Success Strings
        if (gameObject.name.Contains("Win"))
        {
            // The int overload of Random.Range excludes its upper bound, so 0 to 8 covers exactly
            // the nine success entries.
            _endMsg.text = _success[Random.Range(0, 9)];
        }
        else
        {
            // This gives 0 to 11, which matches the twelve failure entries added above.
            _endMsg.text = _failure[Random.Range(0, 12)];
        }

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
