/*
 * Spawns obstacles at this object's position once the "Back" preference is nonzero: a random Box
 * prefab every DelayBetweenSpawns seconds while Varibles.speedActive holds, and a Banana every
 * timeRate seconds when Varibles.SpawnBanana is set.
 */
using UnityEngine; 
using System;

public class BoxSpawn : MonoBehaviour {

    public Transform[] Box;
	public Transform Banana;
	float _nextSpawnTime = 0;    
	public float DelayBetweenSpawns = 2; //delay to next spawn
	float nextTime;
	public float timeRate = 40; //time rate boy getAward spawn

	// Use this for initialization
	void Start () 
	{
		 _nextSpawnTime = Time.time + DelayBetweenSpawns;
		 nextTime = Time.time + timeRate; 
	}
	// Update is called once per frame
	void Update () 
	{
	if(PlayerPrefs.GetInt("Back") != 0)
		 {
				// Each banana clears the SpawnBanana flag, so another one needs both the flag set
				// again and timeRate seconds to pass.
				if(Time.time >= nextTime && Varibles.SpawnBanana == true)
                { 
				  nextTime = Time.time + timeRate; 
				  Instantiate(Banana, transform.position, Quaternion.identity);
				  Varibles.SpawnBanana = false; 
                }

				if(Varibles.speedActive == true)
				 {
			        if (Time.time >= DelayBetweenSpawns && Time.time >= _nextSpawnTime) 
				     { 
				        _nextSpawnTime = Time.time + DelayBetweenSpawns;

                        Instantiate(Box[UnityEngine.Random.Range(0, Box.Length)], transform.position, Quaternion.identity);
                     }
				 }
		 }
	}
}
