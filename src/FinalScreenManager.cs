/*
 * Fills the final results screen once in Start. Caption and message labels get localized strings
 * from PlayerPrefs, and the three statistic figures get saved integers converted to text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalScreenManager : MonoBehaviour {

    public Text totalStagesPlayedText;
    public Text totalStagesFigure;
    public Text totalDeathsText;
    public Text totalDeathsFigure;
    public Text hardestStageText;
    public Text hardestStageFigure;
    public Text gameComplete;
    public Text shareResults;
	// Use this for initialization
	void Start () {
        totalStagesPlayedText.text = PlayerPrefs.GetString("TotalStagePlayedText");
        totalDeathsText.text = PlayerPrefs.GetString("TotalDeathsText");
        hardestStageText.text = PlayerPrefs.GetString("HardestStageDeath");

        // PlayerPrefs.GetInt returns 0 for a missing key, so a figure shows "0" if its statistic
        // was never saved.
        totalStagesFigure.text = PlayerPrefs.GetInt("StagesPlayed").ToString();
        totalDeathsFigure.text = PlayerPrefs.GetInt("PlayerDeathsTotal").ToString();
        hardestStageFigure.text = PlayerPrefs.GetInt("StageHighestDeath").ToString();
        gameComplete.text = PlayerPrefs.GetString("GameCompleteText");
        shareResults.text = PlayerPrefs.GetString("ShareResultText");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
