using UnityEngine; 
using System;

public class FadeText : MonoBehaviour {

	public GameObject[] target; // array of object wich we spawn 
	
	public void SpawnFadeText()
	{
	  // Needs at least one entry in target.
	  Instantiate(target[UnityEngine.Random.Range(0, target.Length)], transform.position, transform.rotation);
	}
}
