/*
 * Levels up a perk when this object is clicked, provided the perkPlatformName flag is 1. Each
 * level up costs 300 score and needs the score above the cost and the slider short of 1. It raises
 * the slider by 0.1, adds one to the level and adds 5 to the perk's timer key, and saves all three
 * to PlayerPrefs. Start restores the slider and level from those keys.
 */
using UnityEngine; 

public class UpPerkLevel : MonoBehaviour {

	public string perkName = "Slow_Down";
	public string perkProgresBar = "SlowDown_Progresbar";
	public string perkLevel = "SlowDonw_Level";
	public string perkPlatformName = "SD"; 
	float nextClick; 
	public float clickRate = 0.3f; 
	public const int TIME_SPEED = 5; 
	public const int LEVEL_UP_COST = 300;
	public const float PROGRESSBAR_LEVELUP = 0.1f; 
    public UISlider progresBar; 
    int level; 
    int width; 

	// Use this for initialization
	void Start () 
	{
		// The values loaded are the same either way, since both calls below run whatever perkName
		// holds.
		if(PlayerPrefs.GetInt(perkName) == 1)
		   {
			   getProgresBarData(perkProgresBar); 
			   getLevelNumber(perkProgresBar, perkLevel); 
		   }

		getProgresBarData(perkProgresBar); 
		getLevelNumber(perkProgresBar, perkLevel); 
	}
	
	// Update is called once per frame
	void Update () 
	{

		 if(Input.GetMouseButton(0)  && Time.time > nextClick)
		  {

		       // Holding the button repeats a level up every clickRate seconds.
		       nextClick = Time.time + clickRate; 
		       Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
		       RaycastHit hit; 

			   if (Physics.Raycast(ray, out hit))
			      {

				     if(hit.transform == transform  && PlayerPrefs.GetInt(perkPlatformName) == 1)
					   {
						   levelUp(perkName, LEVEL_UP_COST, perkProgresBar, perkLevel); 
					   }
			      }
		   }
		
	}
	
	void upLevel(int cost)
	{
	    int score = PlayerPrefs.GetInt("Player Score") - cost;
	    PlayerPrefs.SetInt("Player Score", score);

    }

	void levelUp(string perkName, int cost, string progresBarName, string perkLevelName)
	{
		// The score must be strictly above the cost, so a score of exactly 300 cannot buy a 300
		// level.
		if(progresBar.sliderValue != 1 && PlayerPrefs.GetInt("Player Score") > cost)
		 {
	        perksLevelUp(progresBarName, perkLevelName); 
			setTimeSpeed(perkName, progresBarName, TIME_SPEED); 
		    upLevel(cost);
		 }
	}


	 public void perksLevelUp(string progresBarName, string perkNameLevel)
	 {
		
	     // From a fresh 0, three level ups store level 3, a slider near 0.3 and 15 added to the
	     // perk's timer.
	     progresBar.sliderValue += PROGRESSBAR_LEVELUP;
		 level++;
		 setProgresBarData(progresBarName, progresBar.sliderValue); 
		 setLevelNumber(perkNameLevel, level); 
		
	 }
	 //function wich set  progresbar data all time
	  public void setProgresBarData(string progresBarName, float count)
	  {
		  PlayerPrefs.SetFloat(progresBarName, count); 
	  }


	 //function wich get  progresbar data   
	 public void  getProgresBarData (string progresBarName)
	 {
		  progresBar.sliderValue = PlayerPrefs.GetFloat(progresBarName); 
	 }
	 //function on how mach we need to add time speed
	  public void setTimeSpeed(string perkName, string progresBarName, int timeSpeed)
	  {
		  // Only these four perk names map to a timer key; any other perkName is still charged and
		  // levelled up but gains no time.
		  if(perkName == "Slow_Down") { int t = PlayerPrefs.GetInt("Slow down time on") + timeSpeed; PlayerPrefs.SetInt("Slow down time on", t); }
		  if(perkName == "High_Speed") { int t = PlayerPrefs.GetInt("High speed time off") + timeSpeed; PlayerPrefs.SetInt("High speed time off", t); }
		  if(perkName == "Coins_Getter") { int t = PlayerPrefs.GetInt("Coins getter timer") + timeSpeed; PlayerPrefs.SetInt("Coins getter timer", t); }
	      if(perkName == "After_Death") { int t = PlayerPrefs.GetInt("After death timer") + timeSpeed; PlayerPrefs.SetInt("After death timer", t); }
	  
      }

	 //function wich set  level  of perk 
	  public void setLevelNumber(string perkName, int count)
	   {
		  PlayerPrefs.SetInt(perkName, count); 
	   }

	  //function wich get  level  of perk 
	  public void getLevelNumber(string progresBarName, string perkNameLevel)
	   {
		    level = PlayerPrefs.GetInt(perkNameLevel); 
	   }
}
