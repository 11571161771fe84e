/*
 * The level list on the stage-complete popup: a block per level. Once Active, the blocks fill one
 * after another up to the current level; every CHECKPOINTFREQUENCY-th block is a checkpoint that
 * shows whether it is unlocked. An unlocked checkpoint, clicked, asks whether to go to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelListGenerator : MonoBehaviour
{
	//Set In Inspector
	public GameObject blockPrefab;
	public Sprite emptyBlock;
	public Sprite filledBlock;
	public Sprite lockedCheckpoint;
	public Sprite unlockedCheckpoint;
	public float fillDelay;
	public GameObject goToCheckpointPopUp;
	public GameObject loader;

	private Game gameController;
	private AudioManager audioManager;
	private int checkpointFrequency;
	private Image[] blocks;
	private int filledBlocks;
	private float fillTimer;
	private bool active;

	public bool Active
	{
		get { return active; }
		set
		{
			active = value;
			fillTimer = 0;
		}
	}

	void Start()
	{
		CreateBlocks();
	}

	void Update()
	{
		if (!active || filledBlocks >= gameController.currentLevel)
		{
			return;
		}

		fillTimer += Time.deltaTime;

		if (fillTimer >= fillDelay)
		{
			fillTimer = 0;
			filledBlocks++;
			SetBlock(filledBlocks);
			audioManager.PlayLevelSquareFillSound();
		}
	}

	//A Block Per Level, Made The First Time The List Is Used
	void CreateBlocks()
	{
		if (blocks != null)
		{
			return;
		}

		gameController = GameObject.Find("GameController").GetComponent<Game>();
		audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
		checkpointFrequency = GameObject.Find("InstantiateTag").GetComponent<InstantiateTag>().CHECKPOINTFREQUENCY;
		blocks = new Image[gameController.levels.Length];

		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i] = Instantiate(blockPrefab.GetComponent<Image>());
			blocks[i].transform.SetParent(transform);
			blocks[i].name = "Block" + (i + 1);
			int checkpoint = (i + 1) / checkpointFrequency;
			blocks[i].GetComponent<Button>().onClick.AddListener(() => ClickedCheckpoint(checkpoint));
		}

		ResetBlocks();
	}

	void SetBlock(int level)
	{
		Image block = blocks[level - 1];
		Text label = block.GetComponentsInChildren<Text>(true)[0];

		if (level % checkpointFrequency == 0)
		{
			bool unlocked = PlayerPrefs.GetInt("Checkpoint" + level / checkpointFrequency + "Unlocked") == 1;
			block.sprite = unlocked ? unlockedCheckpoint : lockedCheckpoint;
			block.GetComponent<Button>().enabled = unlocked;
		}
		else
		{
			block.sprite = level <= filledBlocks ? filledBlock : emptyBlock;
			block.GetComponent<Button>().enabled = false;
		}

		label.text = level <= filledBlocks ? level.ToString() : string.Empty;
	}

	//Empties The Blocks For The Next Showing
	public void ResetBlocks()
	{
		CreateBlocks();
		filledBlocks = 0;

		for (int level = 1; level <= blocks.Length; level++)
		{
			SetBlock(level);
		}
	}

	public void UnlockCheckpointAt(int level)
	{
		CreateBlocks();

		if (level % checkpointFrequency == 0 && level <= blocks.Length)
		{
			PlayerPrefs.SetInt("Checkpoint" + level / checkpointFrequency + "Unlocked", 1);
			PlayerPrefs.SetInt("CurrentCheckpoint", Mathf.Max(PlayerPrefs.GetInt("CurrentCheckpoint"), level / checkpointFrequency));
			SetBlock(level);
		}
	}

	//For A Purchase Made Mid-Game: Unlock The Checkpoints Up To The Current Level
	public void UnlockPreviousCheckpoints()
	{
		CreateBlocks();

		for (int level = checkpointFrequency; level <= gameController.currentLevel; level += checkpointFrequency)
		{
			UnlockCheckpointAt(level);
		}
	}

	//An Unlocked Checkpoint Block Clicked: Ask Whether To Go There
	void ClickedCheckpoint(int checkpoint)
	{
		PlayerPrefs.SetInt("ClickedCheckPoint", checkpoint);
		goToCheckpointPopUp.SetActive(true);
	}

	public void GoToCheckpoint(bool yes)
	{
		if (yes)
		{
			audioManager.PlayButtonClickSound();
			GameObject.Find("InstantiateTag").GetComponent<InstantiateTag>().SetStartingLevel(false);
			loader.SetActive(true);
			Application.LoadLevelAsync("InGame");
		}
		else
		{
			goToCheckpointPopUp.SetActive(false);
		}
	}
}
