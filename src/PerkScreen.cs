/*
 * Announces newly owned perks: Start shows the panel for each perk whose flag is 1 and whose
 * watched flag is still 0. Any press marks all such perks watched. It then goes to GiftScenes if
 * the gift is pending, and to Main otherwise. The tap prompt appears about 2 seconds after the
 * first frame.
 */
using UnityEngine; 
using System.Collections; 

public class PerkScreen : MonoBehaviour {

    public GameObject SD;
    public GameObject HS;
    public GameObject BM;
    public GameObject IN;
    public GameObject Gift;
    public UILabel tapTpScreen;
    void Start()
    {
        if (PlayerPrefs.GetInt("SD_Was_Watched") == 0 && PlayerPrefs.GetInt("SD") == 1)
        {
            SD.SetActive(true);
        }
        if (PlayerPrefs.GetInt("HS_Was_Watched") == 0 && PlayerPrefs.GetInt("HS") == 1)
        {
            HS.SetActive(true);
        }
        if (PlayerPrefs.GetInt("BM_Was_Watched") == 0 && PlayerPrefs.GetInt("BM") == 1)
        {
            BM.SetActive(true);
        }
        if (PlayerPrefs.GetInt("IN_Was_Watched") == 0 && PlayerPrefs.GetInt("IN") == 1)
        {
            IN.SetActive(true);
        }
    }

    void Update ()
    {
        // A new coroutine starts every frame; the first one sets the label about 2 s in, and later
        // ones rewrite the same text.
        StartCoroutine(SetActiveText());
        
        if (Input.GetMouseButton(0))
         {
            if(PlayerPrefs.GetInt("SD") == 1 && PlayerPrefs.GetInt("SD_Was_Watched") == 0)
             {
                PlayerPrefs.SetInt("SD_Was_Watched", 1); 
             }

             if (PlayerPrefs.GetInt("HS") == 1 && PlayerPrefs.GetInt("HS_Was_Watched") == 0)
             {
                 PlayerPrefs.SetInt("HS_Was_Watched", 1);
             }

             if (PlayerPrefs.GetInt("BM") == 1 && PlayerPrefs.GetInt("BM_Was_Watched") == 0)
             {
                 PlayerPrefs.SetInt("BM_Was_Watched", 1);
             }
             if (PlayerPrefs.GetInt("IN") == 1 && PlayerPrefs.GetInt("IN_Was_Watched") == 0) 
             {
                 PlayerPrefs.SetInt("IN_Was_Watched", 1);
             }
              // GiftsScene shows its box under this same condition, so a pending gift is seen
              // before Main.
              if (PlayerPrefs.GetInt("Gift_Was_Watched") == 0 && PlayerPrefs.GetInt("HaloowenGift") == 1 ) 
             {
                  Application.LoadLevel("GiftScenes"); 
             }

             else
             {
                 Application.LoadLevel("Main");
             }
         }
    }
    IEnumerator  SetActiveText ()
    {
        yield return new  WaitForSeconds(2f);
        tapTpScreen.text = "Tap to screen"; 
    }
}
