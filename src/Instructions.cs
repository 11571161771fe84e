/*
 * Runs the tutorial scene. It fills labels from saved strings, marks four tiles filled at indices
 * 1 and trainingBlockDistance on each axis, and places the player on the first of them. Each frame
 * it holds the player's lives at 999 and shows the end popup once PercentComplete reaches 80. The
 * buttons play the click sound, show the loader and load a scene asynchronously, and PauseButton
 * freezes time through Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Instructions : MonoBehaviour 
{
	public GameObject loader;

	public GameObject instructionsOverPopUp;

	public GameObject pausePopUp;

	public Game gameController;
	public EnemyManager enemyManager;
	public TileManager tileManager;
	public PlayerManager playerManager;
	public PowerUpManager powerUpManager;

	public Text stageText;
	public Text dontShowAgainText;
	public Text replayInstructionsText;

	public Text[] instructions;

	public int trainingBlockDistance;
	
	public float hintTime;

	private float timer;

	private int currentInstruciton;

	private AudioManager audioManager;

	public Text instructionListText;
	public List<Text> enemies;
	public List<Text> powerUps;

	void Awake()
	{
		// Both lists need at least four entries. Each label shows whatever string is saved under
		// its key.
		enemies [0].text = PlayerPrefs.GetString("RedEnemy");
		enemies [1].text = PlayerPrefs.GetString("BlueEnemy");
		enemies [2].text = PlayerPrefs.GetString("YellowEnemy");
		enemies [3].text = PlayerPrefs.GetString("GreenEnemy");

		powerUps [0].text = PlayerPrefs.GetString("LightningFast");
		powerUps [1].text = PlayerPrefs.GetString("SlowMotion");
		powerUps [2].text = PlayerPrefs.GetString("Invinc");
		powerUps [3].text = PlayerPrefs.GetString("LockEnemies");
	}

	void Start () 
	{
		audioManager = GameObject.Find ("AudioManager").GetComponent<AudioManager> ();

		currentInstruciton = 0;

		instructions [0].gameObject.SetActive (true);

		tileManager.MarkAsFilledAt (1, 1, false, "StartingTile");
		tileManager.MarkAsFilledAt (trainingBlockDistance, 1, false, "FirstTile");
		tileManager.MarkAsFilledAt (1, trainingBlockDistance, false, "ThirdTile");
		tileManager.MarkAsFilledAt (trainingBlockDistance, trainingBlockDistance, false, "SecondTile");

		// Shifts the player by one tile on both axes, and TargetTileIndex is set to match the
		// starting tile at (1,1).
		playerManager.GetPlayer ().transform.position += new Vector3 (tileManager.TILESIZE, tileManager.TILESIZE, 0);
		playerManager.GetPlayer ().GetComponent<PlayerBehaviour> ().TargetTileIndex = new Vector3 (1,1,0);

		dontShowAgainText.text = PlayerPrefs.GetString ("DontShowInstructionsAgain");
		replayInstructionsText.text = PlayerPrefs.GetString ("ReplayInstructions");

		GameObject.Find ("PlayerSpawnEffect").transform.position = playerManager.GetPlayer ().transform.position;
		GameObject.Find ("PlayerSpawnEffect").GetComponent<ParticleSystem> ().simulationSpace = ParticleSystemSimulationSpace.World;
	}

	void Update () 
	{
		stageText.text = "";

		// Reset every frame, so any lives lost in the tutorial are restored on the next frame.
		playerManager.GetPlayer ().GetComponent<PlayerBehaviour> ().lives = 999;

		TutorialUpdate ();

		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			instructionsOverPopUp.SetActive (!instructionsOverPopUp.activeSelf);
		}
	}

	void TutorialUpdate ()
	{
		if(gameController.PercentComplete >= 80)
		{
			instructions[0].gameObject.SetActive(false);
			instructionsOverPopUp.SetActive(true);
		}
		else if(Vector3.Distance(new Vector3(0,0,0), playerManager.GetPlayer().transform.position) > trainingBlockDistance/4)
		{
			// trainingBlockDistance/4 uses integer division, so a distance of 10 gives a threshold
			// of 2 world units from the origin.
			GameObject.Find("PlayerSpawnEffect").transform.position = new Vector3(0,0,0);
		}
	}

	public void ReplayTutorial()
	{
		audioManager.PlayButtonClickSound ();
		loader.SetActive (true);
		Application.LoadLevelAsync (Application.loadedLevelName);
	}

	public void DontShowAgain()
	{
		audioManager.PlayButtonClickSound ();
		PlayerPrefs.SetInt("SkipInstructions", 1);
		loader.SetActive (true);
		Application.LoadLevelAsync ("InGame");
	}

	public void PlayGame()
	{
		audioManager.PlayButtonClickSound ();
		loader.SetActive (true);
		Application.LoadLevelAsync ("InGame");
	}

	public void PauseButton()
	{
		// The popup's active state decides the direction. While timeScale is 0, code driven by
		// Time.deltaTime, such as the tile infection timers, stands still.
		if (!pausePopUp.activeSelf) 
		{
			Time.timeScale = 0;
			pausePopUp.SetActive (true);
			pausePopUp.GetComponent<Animator> ().Play ("InTop");
		} 
		else 
		{
			Time.timeScale = 1;
			pausePopUp.GetComponent<Animator> ().Play ("OutTop");
		}
	}

	public void RestartButton()
	{
		audioManager.PlayButtonClickSound ();
		
		loader.SetActive (true);
		
		// Reloads the current scene, the same as ReplayTutorial. AudioManager.OnLevelWasLoaded
		// then restores timeScale to 1 after a pause.
		Application.LoadLevelAsync (Application.loadedLevelName);
	}

	public void MainMenuButton()
	{
		audioManager.PlayButtonClickSound ();

		loader.SetActive (true);
		
		Application.LoadLevelAsync ("MainMenu");
	}

}
