/*
 * Drives the runner character. Start loads saved perk durations and totals and leaves the player
 * idle, and Update turns keys, swipes and taps into either a start through the StartGame coroutine
 * or, while running, into jump, down, jump-forward and stop moves. GUITextInform advances the
 * distance, the record and the perk countdowns, while perk coroutines set shared flags on Varibles
 * for a number of seconds read from PlayerPrefs. Loose saves the run and sets the lose flag that
 * makes Update count results up, and AfterDeath revives the player running backward.
 */
using System.Collections;
using UnityEngine;

public class PlayerMoving : MonoBehaviour
{
    private const int FIRST_DELTA = 1;
    [HideInInspector]
    public bool isActive;
    [HideInInspector]
    public bool pause;
    private Vector2 StartPos;
    private float minMovement;
    /// <summary>
    /// Finger id of the touch being tracked as a swipe. -1 means no finger is tracked, and it goes
    /// back to -1 once a swipe fires or the touch ends.
    /// </summary>
    private int SwipeID = -1;
    [HideInInspector]
    public int distanceTravel;
    /// <summary>
    /// Seconds between one-unit distance steps, so 0.5 gives two units a second. The perk
    /// coroutines change it during the run.
    /// </summary>
    public float distanceRate = 0.5f;
    private float timeRate = 1f;
    /// <summary>
    /// Minimum seconds between jumps: a jump at 3.0 s blocks the next one until after 3.8 s.
    /// </summary>
    private float clickRate = 0.8f;
    /// <summary>
    /// Minimum seconds between perk-pickup raycasts while the mouse button is held.
    /// </summary>
    private float clickRate2 = 0.4f;
    private float buttonCooler = 0.5f;
    private float nextDistance;
    private float nextTime;
    private float nextClick;
    private float nextClick2;
    private int[] DeltasArr = new int[3];
    private int i = 1;
    private string looseText;
    [HideInInspector]
    public bool pauseBtn = true;
    [HideInInspector]
    public int SDTime;
    [HideInInspector]
    public int HSTime;
    [HideInInspector]
    public int CGTime;
    [HideInInspector]
    public int X2PerkTime;
    [HideInInspector]
    public int ADTime;
    public UILabel burgersNGUI;
    public UILabel distanceLenghtNGUI;
    public UILabel DistaceDiffirence;
    public UILabel looseTextNGUI;
    public GameObject looseScreen;
    public UILabel looseText2NGUI;
    public TextMesh allBurgersCount;
    public TextMesh allDistanceCount;
    public TextMesh finalScoreLabel;
    public UILabel MultiplierNGUI;
    public ParticleSystem BurgersParticle;
    public ParticleSystem ShiledDestroy;
    public GameObject LooseBG;
    public GameObject AfterDeathLeft;
    public GameObject Helmet;
    public GameObject Chiken;
    public GUITexture FadeTexture;
    public GameObject PerkText;
    public int PlatformsCountInScene = 25;
    public float stayTime = 0.05f;
    public float fadeTime = 0.2f;
    /// <summary>
    /// Start time of the last screen flash. It is set far in the past so the fade math reads as
    /// finished if the texture is enabled before any ShowImage.
    /// </summary>
    private float lastStartTime = -100.0f;
    public float NormalAnimationSpeed = 1f;
    public float HighSpeedAnimationSpeed = 1.5f;
    public float SlowDownAnimationSpeed = 0.5f;
    [HideInInspector]
    public float CurrentAnimationSpeed;
    [HideInInspector]
    public bool mPlayerDead;

    // Resources
    public GameObject MainCamera;
    public GameObject RunSound;
    public GameObject HitSound;
    public GameObject JumpSound;
    public GameObject DownSound;
    public GameObject Listner;
    public GameObject FrankiMask;
    public GameObject TryAgainText;
    public GameObject DistanceDiffirince;
    public GameObject RateUsWindow;
    public GameObject BoxSpawner;
    string[] jumps = { "jump", "jump_Zzero2" };

    /// <summary>
    /// Values the lose screen shows, each raised by one per frame toward coinsCount and
    /// distanceTravel.
    /// </summary>
    private int count;
    private int DistCount;
    // What SaveScore and SaveDistance have already added for this run
    private int savedCoins;
    private int savedDistance;
    private int jumpCount;
    /// <summary>
    /// Coins collected in this run. It is static and reset to 0 in Start.
    /// </summary>
    public static int coinsCount = 0;

    /// <summary>
    /// Shows the mask only when its saved choice is 1. Any other stored value, including the 0 of a
    /// missing key, hides it.
    /// </summary>
    private void Clothe()//At the start update the scene
    {
        if (PlayerPrefs.GetInt("FrankiMaskClothe") == 1)
        {
            this.FrankiMask.SetActive(true);
        }
        else
        {
            this.FrankiMask.SetActive(false);
        }
    }

    /// <summary>
    /// Puts the player in the idle pre-run state: every animation at normal speed, slow and
    /// high-speed modes off, the run's coin count cleared and saved totals shown on the achievement
    /// labels.
    /// </summary>
    void Start()
    {
        

        foreach (AnimationState state in animation)
        {
            state.speed = 1;
        }
        //Varibles Control
        Varibles.SlowModeOff();
        Varibles.HighSpeedOff();
               

        PlayerMoving.coinsCount = 0;
        PlayerPrefs.SetInt("_AD", 1);

        // Achivements variables set
        this.allBurgersCount.text = string.Empty + PlayerPrefs.GetInt("Player Score");
        this.allDistanceCount.text = string.Empty + PlayerPrefs.GetInt("Distance treveled");
        finalScoreLabel.text = PlayerPrefs.GetInt("All Distance treveled") + " points";

        //Set default Perk times
        if (PlayerPrefs.GetInt("FirstRun") == 0)
        {
            // FirstRun reads 0 only before this block has ever run, so each perk duration defaults
            // to 5 seconds once and later saved values are kept.
            PlayerPrefs.SetInt("FirstRun", 1);
            PlayerPrefs.SetInt("High speed time off", 5);
            PlayerPrefs.SetInt("Slow down time on", 5);
            PlayerPrefs.SetInt("Coins getter timer", 5);
            PlayerPrefs.SetInt("After death timer", 5);
        }

        Varibles._True();

        // These copies are the counters GUITextInform decrements, while the prefs keep the full
        // durations used to reload them.
        this.HSTime = PlayerPrefs.GetInt("High speed time off");
        this.SDTime = PlayerPrefs.GetInt("Slow down time on");
        this.CGTime = PlayerPrefs.GetInt("Coins getter timer");
        this.X2PerkTime = 10;
        this.ADTime = PlayerPrefs.GetInt("After death timer");

        // Leaves speedActive false, so Update ignores moves until StartGame calls StartAnimation.
        StopAnimation();
        RunSound sou = this.RunSound.GetComponent<RunSound>();
        sou.RunSoundOn();
        CurrentAnimationSpeed = NormalAnimationSpeed;


        //Clothe Update
        Clothe();
    }

    /// <summary>
    /// Routes input and refreshes the HUD each frame. While Escape is held it quits and returns
    /// before the fade, lose-screen and achievement steps.
    /// </summary>
    void Update()
    {
        MissionsList mis = GetComponent<MissionsList>();
        //Left animation

        if (Varibles.speedActive)
        {
            // Restarts the run loop whenever no clip is playing, using the god-mode run while
            // unDead is set.
            if (!mPlayerDead && !animation.isPlaying)
            {
                if (!Varibles.unDead)
                {
                    animation.CrossFade("run");
                }
                else
                {
                    animation.CrossFade("godmode_run");
                }
            }
            GUITextInform();
        }

        //Keys control
        if (PlayerPrefs.GetInt("Back") == 0 && Varibles.RotateCamera)
        {
            // With Back at 0 and the camera turned for the menu, every key and any swipe direction
            // only starts the game.
            TutorialSwipe();
            //swipe
            if (Input.GetButton("Jump"))
            {
                StartCoroutine(StartGame());
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                StartCoroutine(StartGame());
            }
            if (!Varibles.unDead && !Varibles.isHeJump)
            {
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    StartCoroutine(StartGame());
                }

                if (Input.GetKey(KeyCode.RightArrow))
                {
                    StartCoroutine(StartGame());
                }
            }

        }
        else if (Varibles.speedActive)
        {
            // During the run, swipes and keys map to moves. Left and right are ignored while
            // unDead is set or a jump is in progress.
            Swipe();
            if (Input.GetButton("Jump") && Time.time > nextClick)
            {
                nextClick = Time.time + clickRate;
                jump();
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                down();
            }
            if (!Varibles.unDead && !Varibles.isHeJump)
            {
                // Left uses GetKeyDown, so holding it starts the stop coroutine once, while right
                // repeats JumpForward on every frame it is held.
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    StartCoroutine(this.Stop());
                }

                if (Input.GetKey(KeyCode.RightArrow))
                {
                    this.JumpForward();
                }
            }
        }

        //Tap control
        if (Varibles.speedActive == false && isActive == false && Varibles.RotateCamera == false && PlayerPrefs.GetInt("RateUs") < 10)
        {
            // A tap starts the game only from the idle state, and only while RateUs is below 10.
            if (Input.GetMouseButtonDown(0))
            {
                StartCoroutine(StartGame());
            }
        }
        else
        {
            // Otherwise a held button casts a ray at most every 0.4 s. A hit on a pickup tagged
            // HS, SD, IN or BM sets the pref of the same name to 1, flashes the screen and
            // destroys the pickup.
            if (Input.GetMouseButton(0) && Time.time > nextClick2)
            {
                nextClick2 = Time.time + clickRate2;
                Ray ray = MainCamera.camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.tag == "HS")
                    {
                        PlayerPrefs.SetInt("HS", 1);
                        ShowImage();
                        Destroy(hit.collider.gameObject);
                    }
                    if (hit.collider.tag == "SD")
                    {
                        PlayerPrefs.SetInt("SD", 1);
                        ShowImage();
                        Destroy(hit.collider.gameObject);
                    }
                    if (hit.collider.tag == "IN")
                    {
                        PlayerPrefs.SetInt("IN", 1);
                        ShowImage();
                        Destroy(hit.collider.gameObject);
                    }
                    if (hit.collider.tag == "BM")
                    {
                        PlayerPrefs.SetInt("BM", 1);
                        ShowImage();
                        Destroy(hit.collider.gameObject);
                    }
                }
            }

        }
        // NGUI

        this.burgersNGUI.text = string.Empty + coinsCount;
        this.distanceLenghtNGUI.text = string.Empty + distanceTravel;

        // Integer division: a total of 12,000 shows 2, and anything under 5,000 shows 0.
        MultiplierNGUI.text = string.Empty + PlayerPrefs.GetInt("All Distance treveled") / 5000;

        //Distance

        int corDist = PlayerPrefs.GetInt("Distance treveled") - distanceTravel;

        // corDist is the stored record minus this run, so a record of 300 with 120 travelled shows
        // 180. In Back mode GUITextInform lifts the record once the run reaches it, so the label
        // then stays hidden.
        if (corDist == 0)
        {
            DistanceDiffirince.SetActive(false);
        }
        else
        {
            DistanceDiffirince.SetActive(true);
            DistaceDiffirence.text = string.Empty + corDist;
        }

        if (pause == true)
        {
            looseTextNGUI.text = string.Empty;
            looseScreen.SetActive(false);
            LooseBG.SetActive(false);
        }

        //Escape
        if (Input.GetKey("escape"))
        {
            Application.Quit();
            return;
        }

        // The flash keeps animating until AnimateImage disables the texture itself.
        if (FadeTexture.enabled == true)
        {
            AnimateImage();
        }

        if(Varibles.loose)
        {
            LooseScreen();
        }

        //Achivements
        mis.DistanceAchivements();

       //Scripts

        MoveToPoints mv = RateUsWindow.GetComponent<MoveToPoints>();
    
        // The rate window is shown only while RateUs is exactly 10; on every other frame Back is
        // called.
        if (PlayerPrefs.GetInt("RateUs") == 10)
        {
            mv.Show();
        }
        else
        {
            mv.Back();
        }
    }

    /// <summary>
    /// Turns one tracked touch into a single action. The first movement beyond minMovement picks
    /// the dominant axis, so a drag of (80, 30) counts as horizontal and rightward and calls
    /// JumpForward.
    /// </summary>
    private void Swipe()
    {
        //Swipe control
        foreach (Touch touch in Input.touches)
        {
            Vector2 pos = touch.position;
            int taps = touch.tapCount;
            if (touch.phase == TouchPhase.Began && SwipeID == -1)
            {
                SwipeID = touch.fingerId;
                StartPos = pos;
            }
            else if (touch.fingerId == SwipeID)
            {
                Vector2 delta = pos - StartPos;
                if (touch.phase == TouchPhase.Moved && delta.magnitude > minMovement)
                {
                    // Clearing the id lets one drag fire only one action; a new touch must begin
                    // before the next swipe.
                    SwipeID = -1;
                    if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                    {
                        // horzithal
                        if (!Varibles.unDead && !Varibles.isHeJump){
                        if (delta.x > 0)
                        {
                            JumpForward();
                        }
                        else
                        {
                            StartCoroutine(Stop());
                        }
                        }
                    }
                    else
                    {
                        // vertical
                        if (delta.y > 0 && Time.time > nextClick)
                        {
                            // Upward swipes share nextClick with the Jump key, so both keep the
                            // same 0.8 s spacing.
                            nextClick = Time.time + clickRate;
                            jump();
                        }
                        else if (delta.y < 0)
                        {
                            down();
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                {
                    SwipeID = -1;
                    // A touch released with a tap count of 2 or more is a double tap. It spends
                    // the saved High_Speed perk, if set to 1, by starting UnDeadPerk and resetting
                    // the pref to 0.
                    if (buttonCooler > 0 && taps >= 2)
                    {
                        // its tap :) 
                        if (PlayerPrefs.GetInt("High_Speed") == 1)
                        {
                            StartCoroutine(UnDeadPerk());
                            Varibles.HSTime = true;
                            PlayerPrefs.SetInt("High_Speed", 0);
                        }
                    }
                    else
                    {
                        buttonCooler = 0.5f;
                        taps++;

                    }
                }
            }
        }
    }
    //Tutorial

    private void TutorialSwipe()
    {
        // Tracks a finger like Swipe, but every swipe in any direction starts the game instead of
        // making a move.
        foreach (Touch touch in Input.touches)
        {
            Vector2 pos = touch.position;
            int taps = touch.tapCount;
            if (touch.phase == TouchPhase.Began && SwipeID == -1)
            {
                SwipeID = touch.fingerId;
                StartPos = pos;
            }
            else if (touch.fingerId == SwipeID)
            {
                Vector2 delta = pos - StartPos;
                if (touch.phase == TouchPhase.Moved && delta.magnitude > minMovement)
                {
                    SwipeID = -1;
                    if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                    {
                        // horzithal
                        if (!Varibles.unDead && !Varibles.isHeJump)
                        {
                            if (delta.x > 0)
                            {
                                StartCoroutine(StartGame());
                            }
                            else
                            {
                                StartCoroutine(StartGame());
                            }
                        }
                    }
                    else
                    {
                        // vertical
                        if (delta.y > 0)
                        {
                            StartCoroutine(StartGame());
                        }
                        else
                        {
                            StartCoroutine(StartGame());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called each frame while running. In Back mode it steps distanceTravel by one every
    /// distanceRate seconds, counting up normally and down while backToPrevios is set, and pauses
    /// the count while paused or after a loss.
    /// </summary>
    private void GUITextInform()
    {
        //Distance
        if(PlayerPrefs.GetInt("Back") == 1) {
        if (Time.time > nextDistance && (pause == false && isActive == false))
        {
            if (Varibles.backToPrevios)
            {
                distanceTravel--;
            }
            else
            {
                distanceTravel++;
            }

            nextDistance = Time.time + distanceRate;
        }
        // The record in Distance treveled follows the current distance whenever it is reached or
        // passed.
        if(PlayerPrefs.GetInt("Distance treveled") <= distanceTravel){ 
        PlayerPrefs.SetInt("Distance treveled", distanceTravel);
        
        }
     
        }

        //Perks done there

        if (Varibles.speedActive)
        {
            // Once per timeRate second, each active perk flag takes one from its counter. With a
            // saved Slow down time of 5, the flag clears after five ticks, and ticks happen only
            // while speedActive.
            if (Time.time > this.nextTime)
            {
                this.nextTime = Time.time + this.timeRate;
                if (Varibles.HSTime)
                {
                    this.HSTime--;
                    this.Helmet.SetActive(true);
                    this.Chiken.SetActive(true);
                }
                if (Varibles.SDTime)
                {
                    this.SDTime--;
                }
                if (Varibles.CGTime)
                {
                    this.CGTime--;
                }
                if (Varibles.X2PerkTime)
                {
                    this.X2PerkTime--;
                    Varibles.x2PerkActive = true;
                }
                if (Varibles.ADTime)
                {
                    this.ADTime--;
                    this.AfterDeathLeft.SetActive(true);
                }
            }

            // A counter at 0 clears its flag and reloads the full duration, so the next activation
            // starts from the top; X2 always reloads 10.
            if (this.SDTime == 0)
            {
                Varibles.SDTime = false;
                this.SDTime = PlayerPrefs.GetInt("Slow down time on");
            }

            if (this.HSTime == 0)
            {
                Varibles.HSTime = false;
                this.Helmet.SetActive(false);
                this.Chiken.SetActive(false);
                this.HSTime = PlayerPrefs.GetInt("High speed time off");
            }
            if (this.CGTime == 0)
            {
                Varibles.CGTime = false;
                this.CGTime = PlayerPrefs.GetInt("Coins getter timer");
            }
            if (this.X2PerkTime == 0)
            {
                Varibles.X2PerkTime = false;
                Varibles.x2PerkActive = false;
                this.X2PerkTime = 10;
            }

            if (this.ADTime == 0)
            {
                Varibles.ADTime = false;
                this.AfterDeathLeft.SetActive(false);
                this.ADTime = PlayerPrefs.GetInt("After death timer");
            }
        }
    }

    //Loose Logic


    public void Loose(Collider other)
    {
        // Ends the run. The death clip, lose flags and saving come first, then the obstacle
        // animation, camera drop, sounds and camera shift. other may be null, which skips the hot
        // dog shop check.
        this.deathAnimation();
        this.LooseBG.SetActive(true);
        isActive = true;
        Varibles._False();
        Varibles.loose = true;

        // Both saves add only the change since the last save, so a second death after AfterDeath
        // does not count the same coins or distance twice.
        this.SaveScore();
        this.SaveDistance();

      

        if (other != null)
        {
            if (other.gameObject.name == "obstacle_hotdog_shop" || other.gameObject.name == "roof")
            {
                // Hitting the shop or a roof plays the death animation on the object found by the
                // shop's name.
                HotdogShopAnimations ans = GameObject.Find("obstacle_hotdog_shop").GetComponent<HotdogShopAnimations>();
                ans.PlayDeadAnimation();

            }
        }

        this.CameraDown();
        Varibles.CarMove = false;

        // Resets every clip to speed 1, undoing the reversed -1.5 speed that AfterDeath sets.
        animationSpeed(1);

        RunSound sou = this.RunSound.GetComponent<RunSound>();
        sou.RunSoundOff();
        ShortSounds hit = HitSound.GetComponent<ShortSounds>();
        hit.PlaySound();

        SmoothCamera offset = MainCamera.GetComponent<SmoothCamera>();
        offset.offsetX = 0.4f;

    }

    /// <summary>
    /// Counts each shown result up by one per frame, so 120 coins take 120 frames to reach their
    /// final value.
    /// </summary>
    private void LooseScreen()
    {

        this.looseScreen.SetActive(true);

        if (count < coinsCount)
        {
            count++;
        }

        if(DistCount < distanceTravel)
        {
            DistCount++;
        }

        looseTextNGUI.text = string.Empty + count;
        looseText2NGUI.text = string.Empty + DistCount;
    

    }

    /// <summary>
    /// Loose calls this to lower the camera; CameraUp sets the higher offset with slower damping.
    /// </summary>
    public void CameraDown()
    {
        SmoothCamera camera = MainCamera.GetComponent<SmoothCamera>();
        camera.offsetY = 0.3f;
        camera.dampTime = 0.3f;
    }

    public void CameraUp()
    {
        SmoothCamera camera = MainCamera.GetComponent<SmoothCamera>();
        camera.offsetY = -0.2f;
        camera.dampTime = 0.7f;
    }

    public void SaveScore()
    {
        // For example, 30 coins saved at the first death and 45 at the second adds only 15 more.
        int score = PlayerPrefs.GetInt("Player Score") + coinsCount - savedCoins;
        PlayerPrefs.SetInt("Player Score", score);
        savedCoins = coinsCount;

    }

    public void SaveDistance()
    {
        // Same delta scheme as SaveScore: the lifetime distance gets only distanceTravel minus
        // what savedDistance already recorded.
        int dist = PlayerPrefs.GetInt("All Distance treveled") + distanceTravel - savedDistance;
        PlayerPrefs.SetInt("All Distance treveled", dist);
        savedDistance = distanceTravel;

    }

    public void CameraRotate()
    {
        // With RotateCamera set and Back at 0, Update sends all input to StartGame, which turns
        // the camera back first.
        Varibles.RotateCamera = true;
        _Camera cam = MainCamera.GetComponent<_Camera>();
        StartCoroutine(cam._Start());
        Varibles.speedActive = false;
        animation.CrossFade("idle");
    }

    public void HideAllPerksGUI()
    {
        // Clears every perk flag and its objects but leaves the local counters as they are. They
        // reload only when they reach 0 in GUITextInform.
        Varibles.SDTime = false;
        Varibles.HSTime = false;
        this.Helmet.SetActive(false);
        this.Chiken.SetActive(false);
        this.AfterDeathLeft.SetActive(false);
        Varibles.CGTime = false;
        Varibles.X2PerkTime = false;
        Varibles.ADTime = false;
    }

    public IEnumerator InsuranceLost()
    {
        yield return new WaitForSeconds(0.2f);
        Varibles.passingCount = 0;

    }

    //Screen flesh
    public void AnimateImage()
    {

        FadeTexture.active = true;

        // t counts from the end of stayTime in units of fadeTime. With 0.05 and 0.2, 0.15 s after
        // ShowImage gives t = 0.5 and half alpha. Before stayTime t is negative, and Color.Lerp
        // clamps it to full white.
        float t = (Time.time - lastStartTime - stayTime) / fadeTime;

        if (t <= 1.0)
        {
            Color startCol = Color.white;
            Color endCol = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            FadeTexture.color = Color.Lerp(startCol, endCol, t);
        }
        else
        {
            // Past t = 1 the texture is disabled, which stops Update from calling this method.
            FadeTexture.enabled = false;
        }
    }


    public void ShowImage()
    {
        FadeTexture.enabled = true;
        lastStartTime = Time.time;
    }

    //Animations

    public void jump()
    {
        RunSound sounds = this.RunSound.GetComponent<RunSound>();
        ShortSounds jump = JumpSound.GetComponent<ShortSounds>();

        // jumpCount cycles through the jumps array, so the third call wraps to 0 and plays the
        // first clip again.
        if (this.jumpCount < this.jumps.Length)
        {
            animation.CrossFade(this.jumps[this.jumpCount++]);
            StartCoroutine(sounds.EnableRunSound(1));
            jump.PlaySound();
            
        }
        else
        {
            jumpCount = 0;
            animation.CrossFade(this.jumps[this.jumpCount++]);
            StartCoroutine(sounds.EnableRunSound(1));
            jump.PlaySound();           
            
        }
    }

    public void down()
    {

        
        RunSound sounds = this.RunSound.GetComponent<RunSound>();
        ShortSounds down = DownSound.GetComponent<ShortSounds>();


        animation.CrossFade("down");
        StartCoroutine(sounds.EnableRunSound(1));
        down.PlaySound();
    }

    public void idleAnimation()
    {
        animation.CrossFade("idle");
    }

    public void deathAnimation()
    {
        // mPlayerDead stops Update from restarting the run loop once the death clip ends.
        pauseBtn = false;
        mPlayerDead = true;
        animation.CrossFade("death");
    }

    public void StopAnimation()
    {
        // With speedActive false, Update skips the running controls and GUITextInform.
        Varibles.speedActive = false;
        pauseBtn = false;
    }

    public void StartAnimation()
    {
        // Does nothing after a loss or while paused, so a pending StartGame cannot set the player
        // running then.
        if (Varibles.loose == false && !pause)
        {
            Varibles.speedActive = true;
            animation.CrossFade("run");
            RunSound sounds = this.RunSound.GetComponent<RunSound>();
            sounds.PlayRunSound();
        }
    }


    public IEnumerator StartGame()
    {
        // A turned menu camera is flagged to turn back first, adding 0.5 s. The menu then hides
        // after 0.5 s and StartAnimation runs 0.8 s later, 1.3 s in all without the turn.
        if (Varibles.RotateCamera)
        {
            Varibles.RotateCameraBack = true;
            Varibles.RotateCamera = false;
            yield return new WaitForSeconds(0.5f);
        }

        _Camera camera = MainCamera.GetComponent<_Camera>();
        BtnListener list = Listner.GetComponent<BtnListener>();

        yield return new WaitForSeconds(0.5f);
        list.StartMenu.SetActive(false);
        StartCoroutine(camera._Start());
        yield return new WaitForSeconds(0.8f);
        StartAnimation();

        MainCamera.GetComponent<SmoothCamera>().enabled = true;
    }


    //Smooth Animator control

    public void JumpForward()
    {
        // Passes 1.7 to EnableRunSound, longer than the 1 used by jump and down.
        this.animation.CrossFade("jump_forward");

        RunSound sounds = this.RunSound.GetComponent<RunSound>();
        StartCoroutine(sounds.EnableRunSound(1.7f));

    }

    public IEnumerator Stop()
    {
        RunSound sounds = this.RunSound.GetComponent<RunSound>();
        // The stop clip plays at once, and SlowerMode is on from 1 s to 2.3 s later before the run
        // sound returns.
        this.animation.CrossFade("stop");
        sounds.RunSoundOff();

        yield return new WaitForSeconds(1.0f);
        Varibles.SlowerMode = true;
        yield return new WaitForSeconds(1.3f);
        Varibles.SlowerMode = false;
        sounds.RunSoundOn();
    }

    public IEnumerator BananaFall()
    {
        RunSound sounds = this.RunSound.GetComponent<RunSound>();
        Varibles.SlowerMode = true;
        this.animation.CrossFade("fall");
        sounds.RunSoundOff();

        yield return new WaitForSeconds(2.0f);
        Varibles.SlowerMode = false;
        sounds.RunSoundOn();
    }

    public void RecordAnimation()
    {
        this.animation.CrossFade("run_record");
    }

    public void animationSpeed(float speed)
    {

        // Applies one speed to every clip. A negative value plays clips backward, as AfterDeath
        // uses.
        foreach (AnimationState state in animation)
        {
            state.speed = speed;
        }
    }

    //Perks

    public IEnumerator UnDeadPerk()
    {

        // For the saved High speed time, this widens the camera offset, runs in god mode and steps
        // distance every 0.05 s, which is 20 units a second while Back mode counts.
        SmoothCamera camera = MainCamera.GetComponent<SmoothCamera>();
        camera.offsetX = 0.6f;

        RunSound sounds = this.RunSound.GetComponent<RunSound>();
        sounds.RunSoundOff();
        this.animation.CrossFade("godmode_run");
        Varibles.HighSpeedOn();

        distanceRate = 0.05f;

        yield return new WaitForSeconds(PlayerPrefs.GetInt("High speed time off"));

        camera.offsetX = 0.4f;

        // The wind-down is a 1 s stop clip under SlowerMode. distanceRate becomes 0.1 rather than
        // the 0.5 it started with, and unDead is cleared at the end.
        Varibles.SlowerMode = true;
        this.animation.CrossFade("stop");
        distanceRate = 0.1f;
        Varibles.HighSpeedOff();
        yield return new WaitForSeconds(1.0f);
        this.animation.CrossFade("run");
        Varibles.SlowerMode = false;
        Varibles.unDead = false;
        sounds.RunSoundOn();
    }



    public IEnumerator AnimationSlowler()
    {

        RunSound sounds = this.RunSound.GetComponent<RunSound>();
        sounds.RunSoundOff();

        // For the saved Slow down time, clips play at SlowDownAnimationSpeed and distance steps
        // every 0.5 s.
        this.animationSpeed(SlowDownAnimationSpeed);
        this.CurrentAnimationSpeed = SlowDownAnimationSpeed;
        distanceRate = 0.5f;
        Varibles.SlowModeOn();

        yield return new WaitForSeconds(PlayerPrefs.GetInt("Slow down time on"));
        Varibles.SlowModeOff();
        this.animationSpeed(NormalAnimationSpeed);
        this.CurrentAnimationSpeed = NormalAnimationSpeed;
        distanceRate = 0.1f;
        Varibles.slowPerck = false;

        // After slow mode ends, each Platform-tagged object with a PlatformMoving copies its
        // current speed into NormalSpeed; objects without one are skipped.
        GameObject[] platforms = GameObject.FindGameObjectsWithTag("Platform");
        foreach (GameObject platform in platforms)
        {
            PlatformMoving mov = platform.GetComponent<PlatformMoving>();
            if (mov != null)
            {
                mov.NormalSpeed = mov.speed;
            }
        }

        sounds.RunSoundOn();
    }



    public IEnumerator CoinsCollector()
    {
        Varibles.getCoinst = true;
        yield return new WaitForSeconds(PlayerPrefs.GetInt("Coins getter timer"));
        Varibles.getCoinst = false;
    }

    public IEnumerator x2CoinsPerk()
    {
        // Only coins present when the perk starts are enlarged. Coins destroyed during the 10 s
        // compare equal to null and are skipped when shrinking back.
        GameObject[] coinsBig = GameObject.FindGameObjectsWithTag("Coins");
        foreach (GameObject coins in coinsBig)
        {
            coins.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }

        yield return new WaitForSeconds(10.0f);

        foreach (GameObject coins in coinsBig)
        {
            if (coins != null)
            {
                coins.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
        }
    }



    public void AfterDeath()
    {
        // Revives the player running backward at -1.5 speed with backToPrevios set, so
        // GUITextInform counts distance down. The play flags are restored and the run sound stays
        // off.
        animationSpeed(-1.5f);
        CurrentAnimationSpeed = -1.5f;
        animation.CrossFade("run");
        pause = false;
        pauseBtn = true;
        isActive = false;
        mPlayerDead = false;
        Varibles._True();
        Varibles.backToPrevios = true;

        RunSound sou = this.RunSound.GetComponent<RunSound>();
        sou.RunSoundOff();

        if(PlayerPrefs.GetInt("Back") == 0)
        {
            TryAgainText.SetActive(true);
        }
      
    }

    public IEnumerator InsurancePerk()
    {
        Varibles.insurancePerk = true;
        Varibles.passingCount = 0;
        yield return new WaitForSeconds(PlayerPrefs.GetInt("After death timer"));
        Varibles.insurancePerk = false;
        Varibles.passingCount = 1;
    }
}
