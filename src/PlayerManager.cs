using UnityEngine;

public class PlayerManager : MonoBehaviour {
	public Game gameController;

	public GameObject playerPrefab;
	public int numberOfLives;
	
	private GameObject player;
	private PlayerBehaviour playerScript;

	public float speedBoostLength;
	private float speedBoostTimer;

	// Use this for initialization
	void Start () {
		player = (GameObject)Instantiate (playerPrefab);
		player.transform.parent = this.transform;
		playerScript = player.GetComponent<PlayerBehaviour>();
		//set in inspector as a public value.
		playerScript.lives = numberOfLives;
	}
	
	// Update is called once per frame
	void Update () {
		//if speed boost active reset after length
		if (playerScript.speedBoostActive) {
			speedBoostTimer += Time.deltaTime;
			if (speedBoostTimer >= speedBoostLength) {
				playerScript.speedBoostActive = false;
				speedBoostTimer = 0f;
			}
		}
	}

	//Called from the Game manager, re-spawns the player in the middle of the screen
	public void StartNewLevel () {
		playerScript.ReSpawn(true);
	}

	//Called from the Game manager, re-spawns the player in the middle of the screen and removes a life
	public void KillPlayer () {
		playerScript.ReSpawn(false);
	}

	public GameObject GetPlayer () {
		return player;
	}

	public void SpeedBoost () {
		playerScript.speedBoostActive = true;
	}
}
