/*
 * Sets up the main menu and its continue button. Awake hands the loader and the remove-ads and
 * continue controls to the scene's InAppManager object, then sets them from PlayerPrefs: a PaidFor
 * of 42 disables remove-ads, and continue is enabled only with that value and a CurrentCheckpoint
 * above zero. Continuing marks the starting level on the InstantiateTag object and shows the
 * loader while InGame loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScreen : MonoBehaviour 
{
	#region Variables
	// Public Variables
	public GameObject loader;
	public Button removeAdsButton;
	public Text removeAdsText;
	public Button continueButton;
	public Text continueText;

	// Private Variables
	private AudioManager audioManager;
	#endregion

	#region Setup and Update
	void Awake()
	{
		InAppManager inAppManager = GameObject.Find ("InAppManager").GetComponent<InAppManager>();
		inAppManager.loader = loader;
		inAppManager.removeAdsButton = removeAdsButton;
		inAppManager.removeAdsText = removeAdsText;
		inAppManager.checkPointButton = continueButton;
		inAppManager.checkPointText = continueText;

		//Paying Players Have Nothing Left To Buy
		if(PlayerPrefs.GetInt ("PaidFor") == 42)
		{
			removeAdsButton.interactable = false;
			removeAdsText.color = new Color32 (255, 255, 255, 128);
		}

		//Continue Is Only For Paying Players With A Checkpoint
		if(PlayerPrefs.GetInt ("PaidFor") == 42 && PlayerPrefs.GetInt ("CurrentCheckpoint") > 0)
		{
			continueButton.interactable = true;
			continueText.color = new Color32 (255, 255, 255, 255);
		}
		else
		{
			continueButton.interactable = false;
			continueText.color = new Color32 (255, 255, 255, 128);
		}
	}

	void Start() 
	{
		audioManager = GameObject.Find ("AudioManager").GetComponent<AudioManager>();
	}
	#endregion

	#region Buttons
	// Continue From The Checkpoint
	public void ContinueGameButton()
	{
		GameObject.Find ("InstantiateTag").GetComponent<InstantiateTag>().SetStartingLevel(true);
		// audioManager is only assigned in Start, so this call needs Start to have run first.
		audioManager.PlayButtonClickSound();
		loader.SetActive (true);
		Application.LoadLevelAsync ("InGame");
	}
	#endregion
}
