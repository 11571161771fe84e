/*
 * Plays every sound and some particle effects for the game from one object that survives scene
 * loads, routing each request to one of three AudioSource components: one for one-shot effects,
 * one for music, and one for fireworks that must stop when a scene changes. Other scripts call its
 * Play methods, and some of these take a position where an effect is spawned from a prefab or, for
 * wall bounces, reused from the PoolManager that Update looks up in the InGame and Instructions
 * scenes.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public GameObject powerUpPickupEffect;
    public GameObject bounceOffWallEffect;
    public GameObject playerDeathEffect;

    public AudioClip buttonClickSound;
    public AudioClip bounceOffWallSound;
    public AudioClip playerDeathSound;
    public AudioClip fillTilesSound;
    public AudioClip powerUpPickUpSound;
    public AudioClip enemyEatenSound;
    public AudioClip markAsCrossedSound;
    public AudioClip markAsInfectedSound;
    public AudioClip powerUpSpawnSound;
    public AudioClip enemySpawnSound;
    public AudioClip winSound;
    public AudioClip loseSound;
    public AudioClip fireworkSound;
	public AudioClip levelStartSound;
	public AudioClip newBestSound;
	public AudioClip powerUpDestroyedSound;
	public AudioClip counterTickSound;
	public AudioClip levelSquareFillSound;
	public AudioClip hungerSound;

    public AudioClip menuMusic;
    public AudioClip inGameMusic;

    private AudioSource soundEffectSource;
    private AudioSource loopingSoundEffectSource;
    private AudioSource musicSource;

    /// <summary>
    /// Public so other scripts can check the current music clip, as InstantiateTag does before
    /// restarting the menu track.
    /// </summary>
    public AudioSource MusicSource
    {
        get
        {
            return musicSource;
        }
        set
        {
            musicSource = value;
        }
    }

    private PoolManager _poolManager;

	void Awake ()
    {
        DontDestroyOnLoad(transform.gameObject);

        // Relies on the order of the AudioSource components on this object: index 0 plays effects,
        // 1 plays music and 2 plays fireworks. With fewer than three components, the indexing
        // throws.
        soundEffectSource = transform.GetComponents<AudioSource>()[0];
        musicSource = transform.GetComponents<AudioSource>()[1];
        loopingSoundEffectSource = transform.GetComponents<AudioSource>()[2];
    }

	void Start ()
    {
    }
	
	void Update ()
    {
        // F9 erases every saved PlayerPrefs key, including the PaidFor and checkpoint values read
        // by other scripts.
        if (Input.GetKeyDown(KeyCode.F9))
        {
            PlayerPrefs.DeleteAll();
        }

        if (Application.loadedLevelName == "InGame" || Application.loadedLevelName == "Instructions")
        {
            // The null test also triggers a fresh lookup after a scene change, because Unity
            // compares a destroyed PoolManager as null.
            if (_poolManager == null)
            {
                _poolManager = GameObject.Find("ObjectPoolManager").GetComponent<PoolManager>();
            }
        }
	}
		
    public void PlayMenuMusic()
    {
        musicSource.clip = menuMusic;
        musicSource.Play();
    }

    public void PlayInGameMusic()
    {
        musicSource.clip = inGameMusic;
        musicSource.Play();
    }

    public void PlayButtonClickSound()
    {
        soundEffectSource.PlayOneShot(buttonClickSound);
    }

    /// <summary>
    /// Needs Update to have cached _poolManager first. The wall sound plays even when no pooled
    /// particle system is returned.
    /// </summary>
    public void PlayBounceOffWallSoundAndEffect(Vector3 pos)
    {
        if (_poolManager.ReturnActiveBounce() != null)
        {
            ParticleSystem ps = _poolManager.ReturnActiveBounce();
            ps.transform.position = pos;
            ps.transform.localRotation = transform.localRotation;
            ps.Play();    
        }
        soundEffectSource.PlayOneShot(bounceOffWallSound);

    }

    public void PlayPlayerDeathSound(Vector3 pos)
    {
        GameObject effect = Instantiate(playerDeathEffect, pos, transform.localRotation) as GameObject;
        soundEffectSource.PlayOneShot(playerDeathSound);
    }
    
    public void PlayFillTilesSound()
    {
        soundEffectSource.PlayOneShot(fillTilesSound);
    }

    public void PlayPowerUpPickUpSoundAndEffect(Vector3 powerUpPos)
    {
        GameObject effect = Instantiate(powerUpPickupEffect, powerUpPos, transform.localRotation) as GameObject;

        soundEffectSource.PlayOneShot(powerUpPickUpSound);
    }

    public void PlayEnemyEatenSound()
    {
        soundEffectSource.PlayOneShot(enemyEatenSound);
    }
	
    public void PlayMarkAsCrossedSound()
    {
	    soundEffectSource.PlayOneShot(markAsCrossedSound);
    }

    public void PlayMarkAsInfectedSound()
    {
        soundEffectSource.PlayOneShot(markAsInfectedSound);
    }

    public void PlayPowerUpSpawnSound()
    {
        soundEffectSource.PlayOneShot(powerUpSpawnSound);
    }

    public void PlayEnemySpawnSound()
    {
        soundEffectSource.PlayOneShot(enemySpawnSound);
    }


    public void PlayWinSound()
    {
        soundEffectSource.PlayOneShot(winSound);
    }


    /// <summary>
    /// Fireworks go to the separate source so that OnLevelWasLoaded can stop them on the next scene
    /// load without cutting other effects.
    /// </summary>
    public void PlayLoseSound()
    {
        loopingSoundEffectSource.PlayOneShot(fireworkSound);
        soundEffectSource.PlayOneShot(loseSound);
     }

	public void PlayFinalScreenSound()
	{
		loopingSoundEffectSource.PlayOneShot(fireworkSound);
		soundEffectSource.PlayOneShot(winSound);
	}
    	
    public void PlayNewBestSound()
    {
        soundEffectSource.PlayOneShot(newBestSound);
    }

    public void PlayLevelStartSound()
    {
        soundEffectSource.PlayOneShot(levelStartSound);
    }

	public void PlayPowerUpDestroyedSound()
	{
		soundEffectSource.PlayOneShot(powerUpDestroyedSound);
	}

	public void PlayCounterTickSound()
	{
	}
	
	public void PlayLevelSquareFillSound()
	{
		soundEffectSource.PlayOneShot(levelSquareFillSound);
	}	

	public void PlayHungerSound()
	{
		Debug.Log("Hunger Sound Played");
		soundEffectSource.PlayOneShot (hungerSound);
	}

    public void Mute(bool mute)
    {
        if (mute)
        {
            // AudioListener.pause is global, so it silences every source that does not set
            // ignoreListenerPause, not only this object's three.
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }  
    }

	void OnLevelWasLoaded(int level)
	{
        // Runs after each scene load and resets Time.timeScale to 1, so a pause that is still set
        // from Instructions.PauseButton does not carry into the new scene.
        loopingSoundEffectSource.Stop();
        Time.timeScale = 1;
	}
}
