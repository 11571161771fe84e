/*
 * Spawns four kinds of power-up from component templates at positions the tile manager picks. Each
 * one is parented under this object and given the shared lifetime, then recorded so that
 * StartNewLevel can destroy any left from the previous level. Each spawn method works on its own,
 * and none of them removes an entry from the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpManager : MonoBehaviour {
	public Game gameController;
	public TileManager tileManager;

	public float powerUpLifeTime;

	public HungerBehaviour hunger;
	public SpeedBoostBehaviour speedBoost;
	public SlowDownBehaviour slowDown;
	public FreezeBehaviour freeze;

	private List<GameObject> powerUps;

	// Use this for initialization
	void Start () {
		// The spawn methods and StartNewLevel add to or clear this list, so they rely on Start
		// having run.
		powerUps = new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	//Called from Power up itself. Spawns when power up is collected
	public void SpawnHunger () {
		// Instantiating a component clones its whole GameObject and returns the clone's component,
		// hence the cast.
		HungerBehaviour power = (HungerBehaviour)Instantiate(hunger);
		power.transform.parent = this.transform;
		// Position is set after parenting, so the tile manager's value is taken relative to this
		// manager.
		power.transform.localPosition = tileManager.GetPowerUpSpawnPosition();
		power.lifeTime = powerUpLifeTime;
		powerUps.Add(power.gameObject);
	}
	public void SpawnSpeedBoost () {
		SpeedBoostBehaviour power = (SpeedBoostBehaviour)Instantiate(speedBoost);
		power.transform.parent = this.transform;
		power.transform.localPosition = tileManager.GetPowerUpSpawnPosition();
		power.lifeTime = powerUpLifeTime;
		powerUps.Add(power.gameObject);
	}
	public void SpawnSlowDown () {
		SlowDownBehaviour power = (SlowDownBehaviour)Instantiate(slowDown);
		power.transform.parent = this.transform;
		power.transform.localPosition = tileManager.GetPowerUpSpawnPosition();
		power.lifeTime = powerUpLifeTime;
		powerUps.Add(power.gameObject);
	}
	public void SpawnFreeze () {
		FreezeBehaviour power = (FreezeBehaviour)Instantiate(freeze);
		power.transform.parent = this.transform;
		power.transform.localPosition = tileManager.GetPowerUpSpawnPosition();
		power.lifeTime = powerUpLifeTime;
		powerUps.Add(power.gameObject);
	}
	private void RemoveAllPowerUps () {
		for (int i = 0; i < powerUps.Count; i++) {
			Destroy(powerUps[i]);
		}
		// Clearing after destroying keeps the list from referring to objects of the previous
		// level.
		powerUps.Clear();
	}
	//Called from the Game manager
	public void StartNewLevel () {
		RemoveAllPowerUps();
	}
}
