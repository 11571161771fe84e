/*
 * Creates maxPoolItems copies of the bounce particle system in Start, and hands out the first copy
 * that is not playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManager : MonoBehaviour 
{
	public int maxPoolItems;
	public List<ParticleSystem> enemyBounceParticles;

	public ParticleSystem enemyBounce;

	public int currentIndex = 0;

	// Use this for initialization
	void Start ()
	{
		for(int i = 0; i < maxPoolItems; i++)
		{
			ParticleSystem temp = Instantiate (enemyBounce, Vector3.zero, Quaternion.identity) as ParticleSystem;
			enemyBounceParticles.Add(temp);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public ParticleSystem ReturnActiveBounce ()
	{
		foreach(ParticleSystem particleSystem in enemyBounceParticles)
		{
			if(particleSystem.isPlaying == false)
			{
				return particleSystem;
			}
		}

		// Null means every pooled system is busy, so callers must check for it.
		return null;
	}
}
