/*
 * Sets up the game from one object kept across scenes: it fixes the frame rate, makes sure a
 * BackButtonManager and an AudioManager exist, and keeps menu music playing. SetStartingLevel
 * turns saved checkpoint data into the level a run starts on, with checkpoints
 * CHECKPOINT_FREQUENCY levels apart.
 */
using UnityEngine;

public class InstantiateTag : MonoBehaviour {

    //Singleton
    private static InstantiateTag _instanstiateTag;

    //Constants
    private const int CHECKPOINT_FREQUENCY = 5;

    //Set In Inspector
    public GameObject audioManagerPrefab;
    public GameObject backButtonManagerPrefab;
    private GameObject loaderPopUp;

    //Holds Starting Level Info For Player If Continue Is Hit
    public int startingLevel;

    private AudioManager audioManager;

    //Getters
    public int CHECKPOINTFREQUENCY
    {
        get 
        {
            return CHECKPOINT_FREQUENCY;
        }
    }

    public int Startinglevel 
    {
        get
        {
            return startingLevel;
        }
    }

    void Awake()
    {
        Application.targetFrameRate = 60;

        //Singleton
        if (_instanstiateTag == null)
        {
            _instanstiateTag = this;
            DontDestroyOnLoad(transform.gameObject);
        }
        else
        {
            // Destroy takes effect at the end of the frame, so a duplicate still runs the checks
            // below.
            Destroy(gameObject);
        }

        //Instantiate BackButtonManager
        if (GameObject.Find("BackButtonManager") == null)
        {
            GameObject backButtobManager;

            backButtobManager = Instantiate(backButtonManagerPrefab);

            backButtobManager.transform.name = "BackButtonManager";
        }

        if (GameObject.FindGameObjectWithTag("AudioManager") == null) 
		{
			GameObject audioManagerObject = Instantiate (audioManagerPrefab);

			audioManagerObject.transform.name = "AudioManager";
			// A newly created manager starts the menu music and applies a saved Mute value of 1.
			// An existing manager keeps its mute state.
			audioManagerObject.GetComponent<AudioManager> ().PlayMenuMusic ();

			if(PlayerPrefs.GetInt("Mute") == 1)
			{
				audioManagerObject.GetComponent<AudioManager>().Mute(true);
			}
		}
		else 
		{
			audioManager = GameObject.FindGameObjectWithTag ("AudioManager").GetComponent<AudioManager> ();

			// Restarts music only when another clip is loaded, so a menu track that is already
			// playing continues.
			if(audioManager.MusicSource.clip.name != "MenuMusic")
			{
				audioManager.PlayMenuMusic();
			}
		}
    }

    void OnLevelWasLoaded(int level)
    {

    }

    //Also If ContinueGame = false, Set Checkpoint
    public void SetStartingLevel(bool continueGame)
    {
        //If Continue Button Is Hit
        if (continueGame && PlayerPrefs.GetInt("PaidFor") == 42)
        {
            //If Checkpoint Is Not 0
            if (PlayerPrefs.GetInt("CurrentCheckpoint") > 0)
            {
                //Calculate Level Number From Checkpoint
                startingLevel = (PlayerPrefs.GetInt("CurrentCheckpoint")) * CHECKPOINT_FREQUENCY;
            }
        }
        //If Play Button Is Hit And Checkpoint Is Not 0
        else if (!continueGame && PlayerPrefs.GetInt("PaidFor") == 42 && PlayerPrefs.GetInt("CurrentCheckpoint") > 0)
        {
            // Play with a checkpoint starts from the checkpoint the player picked:
            // ClickedCheckPoint 2 gives level 10. Continue with CurrentCheckpoint 3 gives 15,
            // while Continue with checkpoint 0 leaves startingLevel unchanged.
            startingLevel = PlayerPrefs.GetInt("ClickedCheckPoint") * CHECKPOINT_FREQUENCY;
        }
        else
        {
            // Whenever PaidFor is not 42, the run starts at level 1 regardless of checkpoints.
            startingLevel = 1;
        }
    }

}
