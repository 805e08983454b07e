/*
 * Scrolls the camera between the target transforms, tracked by the index next, which the left and
 * right arrow keys and horizontal swipes move within 0 to target.Length - 1. Each frame it shows
 * the score, blanked while Varibles.FlashText is false, and the count stored under the key that
 * ByPerks increments. It also shows or hides the arrow buttons at each end, and Escape loads Main.
 */
using UnityEngine; 

public  class ShopGallery : MonoBehaviour
{
    public Transform[] target;
    [HideInInspector] public int next;
    private Vector3 velocity = Vector3.zero;
    public float dampTime = 0.15f;
    private float stepTimer;
	Vector2 StartPos; 
	/// <summary>
	/// -1 means no finger is tracked; only the first finger to touch down is followed until it
	/// lifts or is canceled.
	/// </summary>
	int SwipeID = -1;
    /// <summary>
    /// Left at its default of 0, so any ended touch that moved at all counts as a swipe.
    /// </summary>
    float minMovement;
    public UILabel score;
	public TextMesh INCount; 
	public GameObject LeftArrow;
	public GameObject RightArrow;
	string perksCount = "AD_Perks_Count";

	void Update()
	{
		if(Varibles.FlashText)
		 {
			score.text = "" + PlayerPrefs.GetInt("Player Score"); 
		 }
		 else{
		    score.text = "";
		 }
		 INCount.text = "Count: " + PlayerPrefs.GetInt(perksCount); 
		 // Held arrow keys step at most every 0.2 s. stepTimer resets only when a key moves the index.
		 stepTimer += Time.deltaTime;

          if (Input.GetKey(KeyCode.LeftArrow) && stepTimer > 0.2f)
          {
              next--;
              if (next <= 0)
              {
                  next = 0;
              }
              stepTimer = 0;
          }

          if (Input.GetKey(KeyCode.RightArrow) && stepTimer > 0.2f)
          {
              next++;
              
              if (next >= target.Length)
              {
                  next = target.Length - 1;
              }

              stepTimer = 0;
          }
		  Swype();
          // The offset runs from the world point under the screen's bottom-left corner, at the
          // target's depth, to the target. Damping toward it brings that corner onto the target.
          Vector3 delta = (target[next].position - camera.ScreenToWorldPoint(new Vector3(0, 0, camera.WorldToScreenPoint(target[next].position).z)));
          Vector3 destination = transform.position + delta;
          // SmoothDamp closes most of the gap in about dampTime (0.15 s) and carries velocity
          // across frames.
          transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		// With a single target both arrows end up hidden, because the second check applies as
		// well.
		if(next <= 0)
		 {
			 RightArrow.SetActive(true);
			 LeftArrow.SetActive(false);
		 }
		 else{ LeftArrow.SetActive(true);
			   RightArrow.SetActive(true);}
		  if(next >= target.Length - 1)
		  {
			 RightArrow.SetActive(false); 
		  }
		 
		  if (Input.GetKey(KeyCode.Escape))
         {

             Application.LoadLevel("Main");
         }
		 
    }
	
	void Swype()
	{
	
	      foreach (var touch  in Input.touches)
	      {
		    var pos = touch.position;

		    if (touch.phase == TouchPhase.Began)
		    {
			    if (SwipeID == -1)
			    {
				    SwipeID = touch.fingerId; 
				    StartPos = pos;
			    }
		    }
		    else if (touch.fingerId == SwipeID)
		    {
			    var delta = pos - StartPos;

			    if (touch.phase == TouchPhase.Ended && delta.magnitude > minMovement)
			    {
				    SwipeID = -1;

				    // Mostly vertical swipes are ignored; a finger moving right shows the previous
				    // item and a finger moving left shows the next, as if dragging the strip.
				    if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
				    {
					    if (delta.x > 0)
                        {
							Debug.Log("swipe right");

	                         next--;
                             if (next <= 0)
                             {
                                  next = 0;
                             }
                        }
					    else
                        {
						
						    Debug.Log("swipe left");
							next++;
              
                            if (next >= target.Length)
                            {
                               next = target.Length - 1;
                            }
                        }	
				    }
			    }
			    else if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
			    {
				    SwipeID = -1;
			    }
		    }
    	 }
}
}
