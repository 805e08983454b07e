/*
 * Buys a perk when this object is clicked, taking cost from the stored "Player Score" and
 * recording the purchase in PlayerPrefs. Update tints the object black while the perkPlatformName
 * flag is 0 and green once a single-buy perk is owned, raycasts clicks at most once per clickRate
 * and passes hits to CheckPerks. A single-buy perk can be bought once; with MultiBuying each
 * purchase adds one to the count under perksCount and flashes the object. When the score is too
 * low, the score text blinks through Varibles.FlashText.
 */
using UnityEngine; 
using System.Collections;

public class ByPerks : MonoBehaviour {

	
	
	 public string perkName = "Slow_Down";
	 public string perkWasBought = "SD_Was_Bought";
	 string perksCount = "AD_Perks_Count";
	 public string perkPlatformName = "SD"; 

     public bool MultiBuying = false;

	 public int cost = 50; 
	
	 float nextClick; 
	 int count = 0; 
	 public float clickRate = 0.3f; 
    
    // Use this for initialization
    void Start () 
	{

		if (PlayerPrefs.GetInt(perkPlatformName) == 0)
		  {
			gameObject.renderer.material.color = Color.black; 
		  }


	}
	
	// Update is called once per frame
	void Update () 
	{
		if(PlayerPrefs.GetInt(perkPlatformName) == 0)
		 {
			gameObject.renderer.material.color = Color.black; 
		 }
		 if(MultiBuying == false && PlayerPrefs.GetInt(perkName) == 1)
		  {
			 gameObject.renderer.material.color = Color.green; 
		  }

		 // Holding the button raycasts again every clickRate (0.3 s by default), so one long press
		 // can buy a multi-buy perk repeatedly.
		 if(Input.GetMouseButton(0) && Time.time > nextClick)
		  {

		       nextClick = Time.time + clickRate; 
		       Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
		       RaycastHit hit; 
		     
			   if (Physics.Raycast(ray, out hit))
			      {
				     if(hit.transform == transform)
					   {
						 CheckPerks(transform, perkName, perkWasBought, cost); 
					   }
			      }
		   }

	}

	  /// <summary>
	  /// Turns FlashText off and on twice in 0.2 s steps and ends on true, so the score is left
	  /// visible.
	  /// </summary>
	  IEnumerator FlashScore()
	   {
		

		    Varibles.FlashText = false;
			yield return new  WaitForSeconds(0.2f);
	        Varibles.FlashText = true;
		    yield return new  WaitForSeconds(0.2f);
		    Varibles.FlashText = false;
	        yield return new  WaitForSeconds(0.2f);
		    Varibles.FlashText = true;
	    
	   }
	   
	   public void buyPerk(int cost)
	    {
		    int score = PlayerPrefs.GetInt("Player Score") - cost;
		    PlayerPrefs.SetInt("Player Score", score);
	    }

	 
	 void CheckPerks(Transform go, string perkName, string wasBoughtPerks, int cost)
	  {
	      
         if(PlayerPrefs.GetInt(perkPlatformName) == 1)
           {
	        
			  if(MultiBuying == false)
                 {
	                if(PlayerPrefs.GetInt(perkName) == 0)
	                  {
		                 // A score equal to cost is enough, so the balance can fall to exactly 0.
		                 if(PlayerPrefs.GetInt("Player Score") >= cost)
		                  { 
			                  
		                    buyPerk(cost);
			                go.renderer.material.color = Color.green;
			                PlayerPrefs.SetInt(perkName, 1); 
			                PlayerPrefs.SetInt(wasBoughtPerks, 1); 
		                   }	
		                  else
		                   {    
		                     StartCoroutine(FlashScore()); 
		                   }
	                   }
                  }
               else 
	             {
		
		  
				    if(PlayerPrefs.GetInt("Player Score") >= cost)
		             { 
						
			            count =  PlayerPrefs.GetInt(perksCount) + 1; 
						PlayerPrefs.SetInt(perksCount,  count); 

                        StartCoroutine(flash(go)); 
						
				        buyPerk(cost);
			            PlayerPrefs.SetInt(perkName, 1); 
			            PlayerPrefs.SetInt(wasBoughtPerks, 1); 
		            }
		          else
		            {
		              StartCoroutine(FlashScore()); 
		            }
	             }
		  }
	  }
	 /// <summary>
	 /// Shows green for 0.1 s and then white, as feedback for each multi-buy purchase.
	 /// </summary>
	 IEnumerator flash(Transform go)
	 {
			
		  go.renderer.material.color = Color.green; 
		  yield return new  WaitForSeconds(0.1f);
          go.renderer.material.color = Color.white; 
    }
} 
