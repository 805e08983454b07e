using UnityEngine; 

public class BurgerSpawn : MonoBehaviour {

	
	public GameObject target; 
	public int sections = 1; //number of objects wich script spawn
	
	public void Spawn()
	{
	    for (int i = 0; i < sections; i++)
		  {
			 
			 // Copies are placed 1 unit apart along z. A sections value of 0 or less spawns none.
			 Instantiate(target, new Vector3(transform.position.x, transform.position.y, transform.position.z + i), Quaternion.identity); //spawn object
		  }
	}
}
