/*
 * Shows a gift box when "HaloowenGift" is 1 and the gift has not been watched. Presses are counted
 * at most every 0.5 s. The first press opens the box and plays the particles. The second marks the
 * gift watched, then loads PerksScene if any owned perk is still unwatched and Main otherwise.
 */
using UnityEngine; 

public class GiftsScene : MonoBehaviour {
    
	 int tapCount = 0;
	 float nextTime;
	 float timeRate = 0.5f; 
	 
     
	 void Start()
	 {
		if(PlayerPrefs.GetInt("Gift_Was_Watched") == 0 && PlayerPrefs.GetInt("HaloowenGift") == 1)
		  {
			 GiftBox.SetActive(true); 
		  }
     }
	 
	 public GameObject GiftBox;
	 public GameObject Gift;
	 public ParticleSystem giftActivator;
	 
	 
	 void Update () 
     {

		if (Input.GetMouseButton(0) && Time.time >= nextTime)
	      {
			  nextTime = Time.time + timeRate;
			  tapCount++;
		   
		     if(tapCount >= 2)
		      {
                  if(PlayerPrefs.GetInt("HaloowenGift") == 1 && PlayerPrefs.GetInt("Gift_Was_Watched") == 0)
				   {
					   PlayerPrefs.SetInt("Gift_Was_Watched", 1);  
				   }

				  // && binds tighter than ||, so each line pairs one perk's owned flag with its
				  // watched flag.
				  if(PlayerPrefs.GetInt("SD_Was_Watched") == 0 && PlayerPrefs.GetInt("SD") == 1 ||
                     PlayerPrefs.GetInt("HS_Was_Watched") == 0 && PlayerPrefs.GetInt("HS") == 1 ||
                     PlayerPrefs.GetInt("BM_Was_Watched") == 0 && PlayerPrefs.GetInt("BM") == 1 ||
                     PlayerPrefs.GetInt("IN_Was_Watched") == 0 && PlayerPrefs.GetInt("IN") == 1)
                  {
                      Application.LoadLevel("PerksScene");
                  }
                  else
                  {
                      Application.LoadLevel("Main");
                  }
		      }
             else
              {
               giftActivator.Play();
			   GiftBox.SetActive(false);  
			   Gift.SetActive(true);
              }
		  }
	 }
}
