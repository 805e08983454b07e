/*
 * Moves a road piece toward negative z each frame and destroys it once it passes -delPos. The
 * speed comes from shared Varibles flags: 3 in slower mode, 15 in high-speed mode, and otherwise
 * NormalSpeed, which grows with the player's distance. When Varibles.backToPrevios is set, a
 * coroutine pushes the piece back, lowers the camera and runs a timed sequence that stops the run,
 * plays an animation and restarts movement and sound. The tutorial sequence runs while any of
 * "Jump", "Down", "Forward" or "Back" is 0. Start reads BoxSpawner and RunSound from the "Player"
 * object.
 */
using UnityEngine;
using System.Collections;

public class PlatformMoving : MonoBehaviour {
    
	[HideInInspector]public float speed;
    
	int delPos = 50;
    float SlowDownSpeed = 3f;
	
	float HighModeSpeed = 15f; 
     
	[HideInInspector]public  float NormalSpeed = 5f;
	 
	GameObject BoxSpawner;
    GameObject Player;
    GameObject RunSound; 
	  

    // Use this for initialization
    void Start () 
	{
		Player = GameObject.Find("Player");
		PlayerMoving script = Player.GetComponent<PlayerMoving>();
	    BoxSpawner = script.BoxSpawner;
	    RunSound = script.RunSound;
	}
	// Update is called once per frame
	void Update () 
	{
		speed = NormalSpeed; 

		if(Varibles.backToPrevios == true)
		{
			
			// A coroutine starts every frame while backToPrevios is set, and each one pushes the
			// piece back by one frame's step before its first yield; the flag is cleared only
			// after the first wait.
			if(PlayerPrefs.GetInt("Jump") == 0 || PlayerPrefs.GetInt("Down") == 0 || PlayerPrefs.GetInt("Forward") == 0 || PlayerPrefs.GetInt("Back") == 0)
				StartCoroutine(StudyBackToPrevios());
            else
				StartCoroutine(BackToPrevios());
		}
		else
		{
			if(Varibles.speedActive == true && Varibles.SlowerMode == true)
			 {

				 transform.Translate(0, 0, -SlowDownSpeed * Time.deltaTime);
			 }
			else if(Varibles.speedActive == true && Varibles.platformSpeed == true)
			 {
				 transform.Translate(0, 0, -HighModeSpeed * Time.deltaTime);
			 }
		    else if(Varibles.speedActive == true && Varibles.SlowerMode == false)
			 {

				 int Score = GameObject.Find("Player").GetComponent<PlayerMoving>().distanceTravel;

				 float BoxSpawnerY  = BoxSpawner.transform.position.y; 

				 // Thresholds are checked in order, so the last one passed wins. At distance 2300
				 // the speed ends at 7 and the spawner at z 15: each 500 adds half a unit of speed
				 // and one unit of z.
				 if(Score > 500){
					 NormalSpeed = 5.5f; 
					 BoxSpawner.transform.position = new Vector3(0, BoxSpawnerY, 12); 
				 }

				 if(Score > 1000){
					 NormalSpeed = 6f;
					 BoxSpawner.transform.position = new Vector3(0, BoxSpawnerY, 13); 
				 }
				 if(Score > 1500){
					 NormalSpeed = 6.5f; 
					 BoxSpawner.transform.position = new Vector3(0, BoxSpawnerY, 14); 
				 }
				 if(Score > 2000){
					 NormalSpeed = 7f; 
					 BoxSpawner.transform.position = new Vector3(0, BoxSpawnerY, 15); 
				 
				 }
				 if(Score > 2500){
					 NormalSpeed = 7.5f;
					 BoxSpawner.transform.position = new Vector3(0, BoxSpawnerY, 16); 
				 
				 }
				 if(Score > 3000){
					 NormalSpeed = 8f;
					 BoxSpawner.transform.position = new Vector3(0, BoxSpawnerY, 17); 
				 
				 }
				 if(Score > 3500){
					 NormalSpeed = 8.5f; 
					 BoxSpawner.transform.position = new Vector3(0, BoxSpawnerY, 18); 
				 
				 }
				 if(Score > 4000){
					 NormalSpeed = 9f; 
					 BoxSpawner.transform.position = new Vector3(0, BoxSpawnerY, 19); 
				 
				 }
				 if(Score > 4500){
					 NormalSpeed = 9.5f; 
					 BoxSpawner.transform.position = new Vector3(0, BoxSpawnerY, 20); 
				 
				 }
				 if(Score > 5000){
					 NormalSpeed = 10f;
					 BoxSpawner.transform.position = new Vector3(0, BoxSpawnerY, 21); 
				 
				  }
			     transform.Translate(0, 0, -NormalSpeed * Time.deltaTime);
			 }

			  // In the tutorial ("Back" 0) pieces live until z -170; otherwise the limit becomes
			  // 50 after the coroutine's 10 s wait.
			  StartCoroutine(DelObject());
		      if(gameObject.transform.position.z < -delPos)
		       {
			     Destroy(gameObject);
		       }
		}

	}

	// funxtion for update doing object depending  on study platform
	IEnumerator DelObject ()
      {
		if(PlayerPrefs.GetInt("Back") == 0)
		  {
			  delPos = 170;
		  }
		else
		  {
		     yield return new  WaitForSeconds(10f);
		     delPos = 50;
	      }
      }
	   //function wich start back to previos dell  after  boy geted bonus
	  IEnumerator BackToPrevios()
	  {
		// Timeline: 0.5 s after the push the run stops and "bind_up" plays. At 4 s slower mode and
		// the run sound start, and at 5 s "run" plays at SlowDownAnimationSpeed. At 8 s normal
		// speed returns and throughBarier clears.
		PlayerMoving script = Player.GetComponent<PlayerMoving>();
		transform.Translate(0,0, (NormalSpeed + 2) * Time.deltaTime);
		  Varibles.throughBarier = true;
		  script.CameraDown();
		yield return new  WaitForSeconds(0.5f);
		  
		Varibles.backToPrevios = false; 
		Varibles.speedActive = false;
	    script.animationSpeed(script.NormalAnimationSpeed);
		script.CurrentAnimationSpeed = 1f;
		script.animation.CrossFade("bind_up");
		yield return new  WaitForSeconds(3.5f);
		Varibles.SlowerMode = true;
		Varibles.speedActive = true;
	    RunSound Sounds = RunSound.GetComponent<RunSound>();
        Sounds.RunSoundOn(); 
		yield return new  WaitForSeconds(1f);
		script.animation.CrossFade("run");
		script.animationSpeed(script.SlowDownAnimationSpeed);
		script.CurrentAnimationSpeed = script.SlowDownAnimationSpeed;
		yield return new  WaitForSeconds(3f);
		script.animationSpeed(script.NormalAnimationSpeed);
	    script.CurrentAnimationSpeed = script.NormalAnimationSpeed;
		Varibles.SlowerMode = false;
		
		Varibles.throughBarier = false;
	  }

	  IEnumerator StudyBackToPrevios()
	  {
		// Waits 1 s when "Forward" is 1 and 0.7 s otherwise, then plays "Bind2". After 3.5 s more
		// it hides TryAgainText and resumes movement without slower mode.
		PlayerMoving script = Player.GetComponent<PlayerMoving>();
		transform.Translate(0,0, (NormalSpeed + 2) * Time.deltaTime);
		  script.CameraDown();
		if(PlayerPrefs.GetInt("Forward") == 1)
		  { yield return new  WaitForSeconds(1f);}
	    else
		  { yield return new  WaitForSeconds(0.7f);}


		Varibles.backToPrevios = false; 
		Varibles.speedActive = false;

	    script.animationSpeed(script.NormalAnimationSpeed);
		script.CurrentAnimationSpeed = 1f;
		script.animation.CrossFade("Bind2");
		yield return new  WaitForSeconds(3.5f);
		script.TryAgainText.SetActive(false);
	    RunSound Sounds = RunSound.GetComponent<RunSound>();
        Sounds.RunSoundOn(); 
		Varibles.speedActive = true;
	  }
}
