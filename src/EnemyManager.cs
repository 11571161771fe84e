/*
 * Builds each level's enemies from per-type counts that the game controller's level info supplies,
 * creating every enemy as a child of this object and then setting their speed and tint.
 * StartNewLevel reads the counts, destroys the previous level's objects, refills the four lists
 * and applies base speeds. Update then releases one Bevan at a time on a timer and ends freeze and
 * slow-down effects. The speed and tint loops run up to the stored counts and index the lists, so
 * counts and list lengths have to match; both are set in the same StartNewLevel pass.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EnemyManager : MonoBehaviour {
	public Game gameController;
	public TileManager tileManager;

	public GameObject spawnExplosionPrefab;

	private int numberOfCraigs;
	public GameObject craigPrefab;
	public float craigOriginalSpeed;

	private int numberOfKristis;
	public GameObject kristiPrefab;
	public float kristiOriginalSpeed;

	private int numberOfBevans;
	public float bevanSpawnSpeed;
	public GameObject bevanPrefab;
	public float bevanOriginalSpeed;

	private int numberOfCarens;
	public GameObject carenPrefab;
	public float carenOriginalSpeed;

	private List<Vector2> enemyTilePositions;

	private List<GameObject> craigs;
	private List<GameObject> kristis;
	private List<GameObject> bevans;
	private List<GameObject> carens;

	/// <summary>
	/// Seconds since the last Bevan release, how many Bevans have been released in order from the
	/// list, and whether releasing has finished for this level.
	/// </summary>
	private float bevanSpawnerTimer;
	private int activeBevanCount;
	private bool allBevansSpawned;

	public float frozenLength;
	/// <summary>
	/// Calling Freeze or SlowDown again while the effect is active does not reset these timers, so
	/// the effect still ends its full length after the first call.
	/// </summary>
	private float frozenTimer;
	private bool frozen;
	public bool Frozen{
		set {frozen = value;}
		get {return frozen;}
	}

	public float slowedDownLength;
	private float slowedDownTimer;
	private bool slowedDown;
	public bool SlowedDown{
		set {slowedDown = value;}
		get {return slowedDown;}
	}
	
	// Use this for initialization
	void Start () {
		// The lists have to exist before StartNewLevel runs, because SpawnAllEnemies clears them
		// first.
		craigs = new List<GameObject>();
		kristis = new List<GameObject>();
		bevans = new List<GameObject>();
		carens = new List<GameObject>();
		//set the number of enemies
		//spawn enemies
		//set the speed of the enemies
		StartNewLevel();
	}
	
	// Update is called once per frame
	void Update () {
		//If there are Bevans who have not yet been spawned, wait for seconds before spawning another one
		//Call spawn bevan method
		if (!allBevansSpawned) {
			// With bevanSpawnSpeed 2, a Bevan is released every 2 seconds; with 3 Bevans the
			// fourth tick only sets allBevansSpawned, which stops this timer.
			bevanSpawnerTimer += Time.deltaTime;
			if (bevanSpawnerTimer >= bevanSpawnSpeed) {
				bevanSpawnerTimer = 0f;
				SpawnBevan();
			}
		}
		//if frozen reset after length
		if (frozen) {
			frozenTimer += Time.deltaTime;
			// When a freeze ends during a slow-down, enemies go to half speed rather than full.
			if (frozenTimer >= frozenLength) {
				frozen = false;
				frozenTimer = 0f;
				if (slowedDown) {
					SlowDown();
				} else {
					ResetSpeed();
				}
			}
		}
		if (slowedDown) {
			slowedDownTimer += Time.deltaTime;
			// A slow-down cannot expire while frozen, but its timer keeps running; if it has
			// passed its length, it ends in the same frame the freeze ends, right after the
			// SlowDown call above.
			if (slowedDownTimer >= slowedDownLength && !frozen) {
				slowedDown = false;
				slowedDownTimer = 0f;
				ResetSpeed();
			}
		}
	}

	//Called from the Game Manager
	//Gets the new level number, sets the number of enemies for the new level, spawns those enemies, sets the speed to level defaults. 
	public void StartNewLevel() {
		int levelNumber = gameController.currentLevel;
		SetNumberOfEnemies(levelNumber);
		SpawnAllEnemies();
		// Base speeds are applied after spawning so that every new enemy in the lists gets them.
		ResetSpeed();
	}

	//Loads number of enemies from the Level Files
	private void SetNumberOfEnemies(int levelNumber) {
		gameController.GetLevelInfo(levelNumber).TryGetValue("numberOfCraigs", out numberOfCraigs);
		gameController.GetLevelInfo(levelNumber).TryGetValue("numberOfKristis", out numberOfKristis);
		gameController.GetLevelInfo(levelNumber).TryGetValue("numberOfBevans", out numberOfBevans);
		gameController.GetLevelInfo(levelNumber).TryGetValue("numberOfCarens", out numberOfCarens);
	}

	//Clears any of the last level
	//Spawns prefabs ready for the new level
	private void SpawnAllEnemies() {
		// The old objects are destroyed before new ones are made so that the lists hold only this
		// level's enemies.
		ClearEnemies(craigs);
		ClearEnemies(kristis);
		ClearEnemies(bevans);
		ClearEnemies(carens);

		// Resetting these lets Update start releasing Bevans again from the first in the list.
		activeBevanCount = 0;
		allBevansSpawned = false;

		for (int i = 0; i < numberOfCraigs; i++) {
			GameObject craig = (GameObject)Instantiate(craigPrefab);
			craig.transform.parent = this.transform;
			craig.transform.localPosition = new Vector3(0, 0, 0);
			craigs.Add(craig);
		}
		for (int i = 0; i < numberOfKristis; i++) {
			GameObject kristi = (GameObject)Instantiate(kristiPrefab);
			kristi.transform.parent = this.transform;
			kristi.transform.localPosition = new Vector3(0, 0, 0);
			kristis.Add(kristi);
		}
		for (int i = 0; i < numberOfBevans; i++) {
			GameObject bevan = (GameObject)Instantiate(bevanPrefab);
			bevan.transform.parent = this.transform;
			bevan.transform.localPosition = new Vector3(0, 0, 0);
			bevans.Add(bevan);
		}
		for (int i = 0; i < numberOfCarens; i++) {
			GameObject caren = (GameObject)Instantiate(carenPrefab);
			caren.transform.parent = this.transform;
			// Carens get no localPosition reset, unlike the other types, so they keep the position
			// they were instantiated at.
			carens.Add(caren);
		}
	}

	private void SpawnBevan() {
		// Each call activates the next Bevan by index; the call after the last one only marks
		// releasing as finished.
		if (activeBevanCount < numberOfBevans) {
			gameController.AudioManager.PlayEnemySpawnSound();
			bevans[activeBevanCount].SetActive(true);
			activeBevanCount ++;
		}
		else {
			allBevansSpawned = true;
		}
	}

	//Destroys all the current enemies leftover from a previous level
	private void ClearEnemies(List<GameObject> enemies) {
		foreach (GameObject enemy in enemies) {
			Destroy(enemy);
		}
		// Unity defers Destroy to the end of the frame, but the list is emptied at once so no
		// later loop reaches these objects.
		enemies.Clear();
	}
	public void SlowDown () {
		// The flag is set even while frozen, so the halved speed can be applied when the freeze
		// ends, for example a craigOriginalSpeed of 4 becomes 2.
		slowedDown = true;
		if (!frozen) {
			for (int i = 0; i < numberOfCraigs; i++) {
				craigs[i].GetComponent<CraigBehaviour>().speed = (craigOriginalSpeed / 2);
			}
			for (int i = 0; i < numberOfKristis; i++) {
				kristis[i].GetComponent<KristiBehaviour>().speed = (kristiOriginalSpeed / 2);
			}
			for (int i = 0; i < numberOfBevans; i++) {
				bevans[i].GetComponent<BevanBehaviour>().speed = (bevanOriginalSpeed / 2);
			}
			for (int i = 0; i < numberOfCarens; i++) {
				carens[i].GetComponent<CarenBehaviour>().speed = (carenOriginalSpeed / 2);
			}
		}
	}
	/// <summary>
	/// Zeroing speed takes effect regardless of slow-down; the speed to return to is chosen in
	/// Update when the freeze ends.
	/// </summary>
	public void Freeze () {
		frozen = true;
		for (int i = 0; i < numberOfCraigs; i++) {
			craigs[i].GetComponent<CraigBehaviour>().speed = 0f;
		}
		for (int i = 0; i < numberOfKristis; i++) {
			kristis[i].GetComponent<KristiBehaviour>().speed = 0f;
		}
		for (int i = 0; i < numberOfBevans; i++) {
			bevans[i].GetComponent<BevanBehaviour>().speed = 0f;
		}
		for (int i = 0; i < numberOfCarens; i++) {
			carens[i].GetComponent<CarenBehaviour>().speed = 0f;
		}
	}
	private void ResetSpeed () {
		for (int i = 0; i < numberOfCraigs; i++) {
			craigs[i].GetComponent<CraigBehaviour>().speed = craigOriginalSpeed;
		}
		for (int i = 0; i < numberOfKristis; i++) {
			kristis[i].GetComponent<KristiBehaviour>().speed = kristiOriginalSpeed;
		}
		for (int i = 0; i < numberOfBevans; i++) {
			bevans[i].GetComponent<BevanBehaviour>().speed = bevanOriginalSpeed;
		}
		for (int i = 0; i < numberOfCarens; i++) {
			carens[i].GetComponent<CarenBehaviour>().speed = carenOriginalSpeed;
		}
	}
	/// <summary>
	/// True sets every enemy to plain white; false gives each type its own fixed colour.
	/// </summary>
	public void Hunger (bool hunger) {
		if (hunger) {
			for (int i = 0; i < numberOfCraigs; i++) {
				craigs[i].GetComponent<SpriteRenderer>().color = Color.white;
			}
			for (int i = 0; i < numberOfKristis; i++) {
				kristis[i].GetComponent<SpriteRenderer>().color = Color.white;
			}
			for (int i = 0; i < numberOfBevans; i++) {
				bevans[i].GetComponent<SpriteRenderer>().color = Color.white;
			}
			for (int i = 0; i < numberOfCarens; i++) {
				carens[i].GetComponent<SpriteRenderer>().color = Color.white;
			}
		}
		else {
			for (int i = 0; i < numberOfCraigs; i++) {
				craigs[i].GetComponent<SpriteRenderer>().color = new Color(1, 0.21f, 0.21f);
			}
			for (int i = 0; i < numberOfKristis; i++) {
				kristis[i].GetComponent<SpriteRenderer>().color = new Color(0.42f, 1, 0.15f);
			}
			for (int i = 0; i < numberOfBevans; i++) {
				bevans[i].GetComponent<SpriteRenderer>().color = new Color(0.27f, 0.73f, 1);
			}
			for (int i = 0; i < numberOfCarens; i++) {
				carens[i].GetComponent<SpriteRenderer>().color = new Color(1, 0.86f, 0.07f);
			}
		}
	}
}
