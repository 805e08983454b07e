using UnityEngine; 
using System;

/// <summary>
/// Builds the road by chaining section prefabs end to start. In MakeRoad the branch order sets
/// priority, so the first matching special piece wins over the plain road.
/// </summary>
public class LevelGenerator : MonoBehaviour {

    
	public  GameObject Player ;
    public Transform stadyPlatforms;
    public Transform[] firstScenePrefabs;   //an array for the different level sections
    public Transform[] secondScenePrefabs;  //an array for the different level sections
    public Transform[] thirdScenePrefabs;   //an array for the different level sections
    public Transform[] SpecialFence;        //an array for special gage fences by wich we change perks speed
    public Transform PlatformWithRibbon;    //plaform for ribbon
    public Transform HSPerkPlatform;        //platform for HS perk (high speed speak)
    public Transform SDPerkPlatform;        //platform for SD perk (slow  down speak)
    public Transform INPerkPlatform;        //platform for IN perk (In)
    public Transform BMPerkPlatform;        //platform for BM perk(boy magnet speak)
    public Transform[] TaskPlatforms;       //platform for task into the game
    public int sections;
    public int SecondDistanceSpawn = 500;   //distance wich you must past to change second road scene 
    public int ThirdDistanceSpawn  = 1000;  //distance wich you must past to change third road scene 
    
    float timeRate = 30;                    //delay beetween chenging task platform
    public float reloadSpecialSpawnTime = 0.5f; //delay beetween chenging special platform 
    private Transform currentTile; 
    private Transform previousTile; 
    private float nextSpawnTime; 
    private  int count = 0;                 //control count to not spawn platform with ribbon more than time
    private  int countPerks = 0;            //control count to not spawn platform with Perks more than time
    private float nextTime;                 //delay beetween chenging task platform
	private bool isCreated = false;         //control count of spawn study platfom

    public static float offsetZ = 0;

    // Use this for initialization
    void Start ()
	{
		SpawnPrefabs();
	}
	
	//function wich spawn platforms
	public void  SpawnPrefabs()
	{
		int distance = Player.GetComponent<PlayerMoving>().distanceTravel; 
		// With the defaults, distance below 500 uses the first set, 500 below 1000 the second, and
		// from 1000 on the third.
		if(distance < SecondDistanceSpawn)
		{

           MakeRoad(firstScenePrefabs);  
		   
		}
		if(distance >= SecondDistanceSpawn && distance <  ThirdDistanceSpawn)
		{

			MakeRoad(secondScenePrefabs); 
			
		}
	     if (distance >= ThirdDistanceSpawn)
		{
		  
			MakeRoad(thirdScenePrefabs); 
			
		}

	}
	//function wich spawn road platform
	public void MakeRoad(Transform [] objects)
	{
			int distance = Player.GetComponent<PlayerMoving>().distanceTravel; 
    
			// Each pass makes one tile. Integer Random.Range excludes its max, and it is rolled
			// again at every check it appears in.
			for (int i = 0; i < sections; i++)
			{
				
				// The tutorial platform is made at most once per generator, and only while the
				// "Back" key is 0.
				if(PlayerPrefs.GetInt("Back") == 0  && isCreated == false)
				{
				   currentTile =   Instantiate(stadyPlatforms, transform.position, Quaternion.identity) as Transform; 
				   isCreated = true;
				}

				else if (distance >= PlayerPrefs.GetInt("Distance treveled") - 90 && count == 0 && PlayerPrefs.GetInt("Distance treveled") >= 5)
				{
					currentTile = Instantiate(PlatformWithRibbon, transform.position, Quaternion.identity) as Transform;
					
					count = 1;
				}
				else if(Varibles.speedActive == true && Time.time >= nextSpawnTime && distance > UnityEngine.Random.Range(200,500))
				{
					nextSpawnTime = Time.time + reloadSpecialSpawnTime;
					currentTile =   Instantiate(SpecialFence[UnityEngine.Random.Range(0, SpecialFence.Length)],transform.position, Quaternion.identity) as Transform; 
				}
				else if(PlayerPrefs.GetInt("All Distance treveled") > 1000 && countPerks == 0 && PlayerPrefs.GetInt("SD") == 0 && distance > UnityEngine.Random.Range(200,500))
				{
					currentTile = Instantiate(SDPerkPlatform, transform.position, Quaternion.identity) as Transform;
					countPerks = 1;
				}
				else if(PlayerPrefs.GetInt("All Distance treveled") > 5000 && countPerks == 0 && PlayerPrefs.GetInt("BM") == 0 && distance > UnityEngine.Random.Range(200,500))
				{
					currentTile = Instantiate(BMPerkPlatform, transform.position, Quaternion.identity) as Transform;
					countPerks = 1;
				}
				else if(PlayerPrefs.GetInt("All Distance treveled") > 10000 && countPerks == 0 && PlayerPrefs.GetInt("HS") == 0 && distance > UnityEngine.Random.Range(200,500))
				{
					currentTile = Instantiate(HSPerkPlatform, transform.position, Quaternion.identity) as Transform;
					countPerks = 1;
				}
				else if(PlayerPrefs.GetInt("All Distance treveled") > 15000 && countPerks == 0 && PlayerPrefs.GetInt("IN") == 0 && distance > UnityEngine.Random.Range(200,500))
				{
					currentTile = Instantiate(INPerkPlatform, transform.position, Quaternion.identity) as Transform;
					countPerks = 1;
				}
				else if(Varibles.speedActive == true && Time.time >= nextTime && distance > UnityEngine.Random.Range(100,300) && PlayerPrefs.GetInt("Pumpkins>15") == 0)
				{
				  // The next task comes 30 to 39 seconds later.
				  nextTime = Time.time + (timeRate + UnityEngine.Random.Range(0,10)) ;
				  currentTile =   Instantiate(TaskPlatforms[UnityEngine.Random.Range(0, TaskPlatforms.Length)],transform.position, Quaternion.identity) as Transform; 
				}
				else{
				   currentTile =   Instantiate(objects[UnityEngine.Random.Range(0, objects.Length)], transform.position, Quaternion.identity) as Transform; 
				}

				// The first tile stays at the generator position. Each later tile has its "Start"
				// child moved onto the previous tile's "End" child.
				if (previousTile) {

                    Transform sp = previousTile.Find("End"); 
                    
                    if (sp)
                    {
                        // Rotation is applied first so that "Start" is measured after turning. Any
                        // prefab placed after one with "End" needs a "Start" child.
                        currentTile.rotation = sp.rotation;
                        currentTile.position += sp.position - currentTile.Find("Start").position; 
                    }
				} 

				previousTile = currentTile; 


			}

	}
}
