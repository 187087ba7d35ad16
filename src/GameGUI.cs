/*
 * Drives a timed racing level's on-screen HUD and its flow as a Unity MonoBehaviour. Awake sets
 * global audio from the stored sound preference. Start picks the level's time limit from the build
 * index, seeds a best time, and loads textures, clips and style backgrounds by resource name.
 * Update advances the static race clock timmer while PlayerCar_Script.Race is set and the level is
 * not won. OnGUI runs the countdown by seconds since level load, starts the race, ends it when
 * timmer reaches TotalTime, and draws the clocks, speedometer, buttons and the pause, game-over
 * and win overlays. Pausing and ending freeze the game by setting Time.timeScale to 0, and each
 * button that resumes or loads a scene sets it back to 1.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameGUI : MonoBehaviour
{
    private Texture2D SpeedMeterNeedle;
    private Texture2D SpeedOMeter;
    public GUIStyle Attack;
    private AudioClip StartTune;
    private Texture2D three;
    private Texture2D two;
    private Texture2D one;
    private Texture2D go;
    private Texture2D BoostNormal;
    private Texture2D BoostHover;
    [NonSerialized]
    public static  Texture2D BoostTexture;
    public Vector2 BoostPosVoctor;
    [NonSerialized]
    public static Rect BoostPos;
    [NonSerialized]
    public static GUITexture brakePadel;
    [NonSerialized]
    public static GUITexture DriftPadel;
    public Texture2D HandBrakeOff;
    public Texture2D HandBrakeOn;
    [NonSerialized]
    public static GameObject BoostParticles;
    [NonSerialized]
    public static GameObject BrakeParticles;
    private AudioClip clicksound;
    /// <summary>
    /// Escape or the pause button sets this flag, and Resume, Restart and Menu clear it, as do the
    /// game-over and win overlays. While it is set, OnGUI stops refreshing the clock, skips the
    /// tick and time-limit checks, and draws the pause overlay.
    /// </summary>
    private bool isPause;
    [NonSerialized]
    public static bool gameOver;
    [NonSerialized]
    public static bool gameWin;
    /// <summary>
    /// Game over and the pause menu's Restart both increment this counter. While it is 0 and the
    /// race is on, guiTime is measured from startTime rather than from temp.
    /// </summary>
    private int gameOverCounter;
    private float displayMinutes;
    private float displaySeconds;
    private float guiTime;
    private float startTime;
    /// <summary>
    /// Sums Time.deltaTime between ticks so the tick sound in the last five seconds plays about one
    /// second apart. OnGUI sets it back to 0 on each tick.
    /// </summary>
    private double time;
    private float temp;
    private AudioClip TimeAlart;
    [NonSerialized]
    public static int LevelName;
    public GUIStyle PauseStyle;
    public GUIStyle PauseBGStyle;
    public GUIStyle GameOverBGStyle;
    public GUIStyle ResumeStyle;
    public GUIStyle RestartStyle;
    public GUIStyle MenuStyle;
    public GUIStyle LevelComplete;
    public GUIStyle NextLevel;
    public GUIStyle TimeStyle;
    private AudioClip EngineStart;
    private AudioClip cardemagesound;
    [NonSerialized]
    public static float CarTempurature;
    [NonSerialized]
    public static bool tempIcon;
    [NonSerialized]
    public static int demageCount;
    private Texture2D TempTexture;
    private AudioClip aacerelationSound;
    /// <summary>
    /// A one-shot latch, so the engine clip starts once in the 4 to 5 second window even though
    /// that block runs on every OnGUI pass.
    /// </summary>
    private bool soundEngine = true;
    [NonSerialized]
    public static float timmer;
    [NonSerialized]
    public static float TotalTime;
    [NonSerialized]
    public static float BeatTime;
    
    public virtual void Awake ()
    {
        // Only the exact stored string "True" unpauses the global AudioListener. Any other value,
        // or a missing key, starts the scene with all audio paused.
        if(PlayerPrefs.GetString("SoundEffect") == "True")
            AudioListener.pause = false;
        else
            AudioListener.pause = true;

        cardemagesound = Resources.Load("Crash") as AudioClip;
        CarTempurature = 0;

        // Start overwrites startTime again, so the value OnGUI reads is the time Start ran.
        startTime = Time.time;
    }
    
    public virtual void Start ()
    {    
        // Both ad flags start each level at 0. The pause button sets AdsCallhyzap to 1, and the
        // game-over and win overlays set AdsCall to 1.
        PlayerPrefs.SetInt("AdsCall",0);
        PlayerPrefs.SetInt("AdsCallhyzap",0);

        animation.Play("IdleState");
        // This must be read before the branches below, which match the build index against 3 to 6.
        LevelName = Application.loadedLevel;

        // The stored best time is seeded to the level's full limit only when both values read 0.
        // Level 3 gets 2:00 for 120 s, level 4 gets 1:40 for 100 s, level 5 gets 1:20 for 80 s,
        // and level 6 gets 1:00 for 60 s. Any saved time is kept.
        if(LevelName == 3)
        {
            TotalTime = 120;

            if(PlayerPrefs.GetFloat("Minute1") == 0 && PlayerPrefs.GetFloat("Second1") == 0)
            {    PlayerPrefs.SetFloat("Second1",0);
                    PlayerPrefs.SetFloat("Minute1",2);}

        }
        else if (LevelName == 4)
        {   
            TotalTime = 100;
            if(PlayerPrefs.GetFloat("Minute2") == 0 && PlayerPrefs.GetFloat("Second2") == 0)
            {       PlayerPrefs.SetFloat("Second2",40);
                        PlayerPrefs.SetFloat("Minute2",1);}
        }   
        else if (LevelName == 5)
        {
            TotalTime = 80;
            if(PlayerPrefs.GetFloat("Minute3") == 0 && PlayerPrefs.GetFloat("Second3") == 0)
            {       PlayerPrefs.SetFloat("Second3",20);
                        PlayerPrefs.SetFloat("Minute3",1);}
        }   
        else if (LevelName == 6)
        {
            TotalTime = 60;
            if(PlayerPrefs.GetFloat("Minute4") == 0 && PlayerPrefs.GetFloat("Second4") == 0)
            {       PlayerPrefs.SetFloat("Second4",0);
                        PlayerPrefs.SetFloat("Minute4",1);}
        }

        startTime = Time.time;
        timmer = 0;
        // Static HUD state survives scene loads, so tempIcon and demageCount are cleared here or
        // they would carry over from the previous run.
        tempIcon = false;
        demageCount = 0;

        aacerelationSound = Resources.Load("EngineIdle") as AudioClip;
        clicksound = Resources.Load("click") as AudioClip;
        TempTexture = Resources.Load("temp") as Texture2D;

        SpeedMeterNeedle = Resources.Load("SpeedNeddle") as Texture2D;
        SpeedOMeter = Resources.Load("SpeedMeter1") as Texture2D;
        StartTune = Resources.Load("321") as AudioClip;
        // These are the countdown images. OnGUI shows three, two, one and go in successive
        // one-second windows after level load.
        three = Resources.Load("8") as Texture2D;
        two = Resources.Load("7") as Texture2D;
        one = Resources.Load("6") as Texture2D;
        go = Resources.Load("Go 1") as Texture2D;


        

        BoostNormal = Resources.Load("Boost")as Texture2D;
        BoostHover = Resources.Load("Boost SLC")as Texture2D;
        BoostTexture = BoostNormal;

        // A square rect sized from screen height; at 1920x1080 it sits at (1511.04, 129.6) with a
        // side of 194.4.
        BoostPos       = 
            new Rect(Screen.width * 0.787f, Screen.height * 0.12f, Screen.height * 0.18f ,Screen.height * 0.18f);
        // The top-left corner of the boost icon drawn on each OnGUI pass. At 1920x1080 it is
        // (1478.4, 734.4), and the icon's side is 0.15 * 1080 = 162.
        BoostPosVoctor = 
            new Vector2(Screen.width * 0.77f, Screen.height * 0.68f);

        // Needs a scene object named Brake that has a GUITexture. Its inset is offset by 50, 10
        // pixels and sized to 12% of the screen on each axis.
        brakePadel = GameObject.Find("Brake").guiTexture;
        brakePadel.pixelInset = new Rect(50,10,
                                         Screen.width*0.12f,Screen.height*0.12f);
        

        HandBrakeOff = Resources.Load("handbreak_off")as Texture2D;
        HandBrakeOn = Resources.Load("handbreak_on")as Texture2D;

        TimeAlart = Resources.Load("TickTock") as AudioClip;    

        // The styles come from the inspector, and only their backgrounds are replaced here; all
        // other style settings stay as the inspector set them.
        PauseStyle.normal.background = Resources.Load("Pause 2") as Texture2D;
        PauseStyle.hover.background = Resources.Load("Pause SLC") as Texture2D;

        PauseBGStyle.normal.background = Resources.Load("Pause DLG") as Texture2D;
        GameOverBGStyle.normal.background = Resources.Load("Game OVER") as Texture2D;

        ResumeStyle.normal.background = Resources.Load("resume") as Texture2D;
        ResumeStyle.hover.background = Resources.Load("resume SLC") as Texture2D;

        RestartStyle.normal.background = Resources.Load("Restart(3)")as Texture2D;
        RestartStyle.hover.background = Resources.Load("Restart SLC(2)")as Texture2D;

        MenuStyle.normal.background = Resources.Load("Menu")as Texture2D;
        MenuStyle.hover.background = Resources.Load("Menu SLC") as Texture2D;

        LevelComplete.normal.background = Resources.Load("level Completed") as Texture2D;
        NextLevel.normal.background = Resources.Load("Next(1)")as Texture2D;
        NextLevel.hover.background = Resources.Load("Next SLC(1)") as Texture2D;

        TimeStyle.normal.background = Resources.Load("Pause 1")as Texture2D;
    }
    
    public virtual void Update ()
    {

        // Time.deltaTime is 0 while Time.timeScale is 0, so the clock also stands still while
        // paused or after game over, not only when Race is off.
        if(PlayerCar_Script.Race && !gameWin)
            timmer += Time.deltaTime;

        // Escape pauses like the pause button but plays no click and does not set the AdsCallhyzap
        // flag. It also calls AppTrackerAndroid.loadModule("inapp").
        if(Input.GetKeyDown(KeyCode.Escape))
        {    
            AudioListener.pause = true;
            PlayerCar_Script.Race = false;  
            isPause = true;         
            AppTrackerAndroid.loadModule("inapp");
            Time.timeScale = 0.0f;
        }
        // temp holds the Time.time of the latest Update. OnGUI reads it for guiTime once the race
        // is off or the counter is nonzero.
        temp = Time.time;
        // The seconds since the last tick; it stands still while paused.
        time += Time.deltaTime;
    }
    
    /// <summary>
    /// Besides drawing, this method moves the race through its states: countdown, start, time limit
    /// and overlays. OnGUI can be called several times per frame, so each block here may repeat
    /// within one frame.
    /// </summary>
    public virtual void OnGUI ()
    {        
        if(tempIcon)
        GUI.DrawTexture(new Rect
                        (Screen.width*0.46f, Screen.height*0.85f, Screen.width*0.08f, Screen.height*0.1f),
                         TempTexture);
        
        // The bounds are strict, so at exactly 1, 2, 3 or 4 seconds no countdown image is drawn.
        // For example, at 2.5 seconds only the one image shows.
        if(Time.timeSinceLevelLoad > 0 && Time.timeSinceLevelLoad < 1)
        GUI.Label(new Rect
                        (Screen.width*0.45f, Screen.height*0.3f, Screen.width*0.1f, Screen.height*0.18f), 
                        three);

        if(Time.timeSinceLevelLoad > 1 && Time.timeSinceLevelLoad < 2)
        GUI.Label(new Rect
                            (Screen.width*0.45f, Screen.height*0.3f, Screen.width*0.1f, Screen.height*0.18f), 
                            two);

        if(Time.timeSinceLevelLoad > 2 && Time.timeSinceLevelLoad < 3)
        GUI.Label(new Rect
                            (Screen.width*0.45f, Screen.height*0.3f, Screen.width*0.1f, Screen.height*0.18f), 
                            one);

        if(Time.timeSinceLevelLoad > 3 && Time.timeSinceLevelLoad < 4)
        GUI.Label(new Rect
                            (Screen.width*0.45f, Screen.height*0.3f, Screen.width*0.1f, Screen.height*0.18f), 
                            go);

        // These steps run on every OnGUI pass inside the 4 to 5 second window, not once. Race is
        // set and the looping Race animation is restarted at 1.5x. The engine clip starts only on
        // the first pass, which clears soundEngine.
        if(Time.timeSinceLevelLoad > 4 && Time.timeSinceLevelLoad < 5)
        {
                PlayerCar_Script.Race = true;
                animation.Play("Race");
                animation["Race"].wrapMode  = WrapMode.Loop;
                animation["Race"].speed = 1.5f;
            if(soundEngine)
            {
                audio.clip = aacerelationSound;
                    audio.Play();
                soundEngine = false;
            }
        }

        if(PlayerCar_Script.Race && gameOverCounter == 0)
            guiTime = Time.time - startTime - 3;
        else
            guiTime = Time.time - temp;

        // For example, timmer 75.3 gives displaySeconds 15.3 and displayMinutes 1, since parseInt
        // truncates 1.255, and the clock shows 01:15. While paused or over, the last values stay
        // on screen.
        if(timmer >= 0 && !isPause && !gameOver)
        {
            displaySeconds = timmer%60;
            displayMinutes = UnityBuiltins.parseInt(timmer/60);
        }

        // The tick sound plays in the last five seconds once time, which Update advances, is above
        // 1, so about once a second. It then sets time to 0.
        if(timmer >= TotalTime - 5 && timmer <= TotalTime && time > 1 && !isPause)
        {
            audio.PlayOneShot(TimeAlart);
            time = 0;
        }

        else if(timmer >= TotalTime && !isPause)
        {
            gameOver = true;
            PlayerCar_Script.Race = false;
            AdsManager.ShowHeyzapInterstitial();
            gameOverCounter++;
            displaySeconds = 0;
            displayMinutes = 0;
            Time.timeScale = 0.0f;            
        }

        // Shows the best time stored for the current level.
        if(LevelName == 3)
            GUI.Label(new Rect(Screen.width * 0.83f,Screen.height * 0.2f, 
                                           Screen.height * 0.25f, Screen.height * 0.083f), 
            string.Format("BT: " + "{0:00}:{1:00}",PlayerPrefs.GetFloat("Minute1"), PlayerPrefs.GetFloat("Second1")),TimeStyle);
    
        else if (LevelName == 4)
        GUI.Label(new Rect(Screen.width * 0.83f,Screen.height * 0.2f, 
                                           Screen.height * 0.25f, Screen.height * 0.083f), 
            string.Format("BT: " + "{0:00}:{1:00}" ,PlayerPrefs.GetFloat("Minute2"), PlayerPrefs.GetFloat("Second2")),TimeStyle); 

        else if (LevelName == 5)
        GUI.Label(new Rect(Screen.width * 0.83f,Screen.height * 0.2f, 
                                           Screen.height * 0.25f, Screen.height * 0.083f), 
            string.Format("BT: " + "{0:00}:{1:00}" ,PlayerPrefs.GetFloat("Minute3"), PlayerPrefs.GetFloat("Second3")),TimeStyle); 

        else if (LevelName == 6)
        GUI.Label(new Rect(Screen.width * 0.83f,Screen.height * 0.2f, 
                                           Screen.height * 0.25f, Screen.height * 0.083f), 
            string.Format("BT: " + "{0:00}:{1:00}" ,PlayerPrefs.GetFloat("Minute4"), PlayerPrefs.GetFloat("Second4")),TimeStyle);

        // The current race time, drawn below the best time. It stays at its last value while
        // paused and reads 00:00 after game over.
        GUI.Label(new Rect(Screen.width * 0.83f,Screen.height * 0.3f, 
                                           Screen.height * 0.25f, Screen.height * 0.083f), 
                        string.Format("{0:00}:{1:00}",displayMinutes,displaySeconds),TimeStyle);

          // A square speedometer group whose side is 42% of screen height. Drawing inside it uses
          // group-local coordinates, so the pivot below is the group's center.
          Rect group0 = new Rect(0.68f * Screen.width, 0.55f * Screen.height,
                                0.42f * Screen.height, 0.42f * Screen.height);

        GUI.BeginGroup(group0);
        float groupWidth = group0.width;
        float groupHeight = group0.height;

        Rect contentRect = new Rect(0,0,groupHeight,groupHeight);
        GUI.DrawTexture(contentRect,SpeedOMeter);

        // The needle is 6% of the group wide and centered on it. Its top sits at 7% and its 45%
        // height takes its base to 52%, just past the pivot, so it swings about its base.
        Rect pivotRect = new Rect(0.5f*groupWidth-0.06f*groupHeight*0.5f, 0.5f*groupHeight-0.43f*groupHeight,
                                  0.06f*groupHeight, 0.45f*groupHeight);

        Vector2 point = new Vector2(0.5f*groupHeight,0.5f*groupHeight);

        // The angle in degrees is currentSpeed * 1.28 - 140. Speed 0 gives -140, about 109.4
        // points straight up, and about 218.75 gives +140.
        GUIUtility.RotateAroundPivot(PlayerCar_Script.currentSpeed*1.28f-140,point);

        GUI.DrawTexture(pivotRect,SpeedMeterNeedle);

        GUI.EndGroup ();

        // RotateAroundPivot changes GUI.matrix, so it must be reset here or the later controls
        // would be drawn rotated.
        GUI.matrix = Matrix4x4.identity;

        Rect group1 = new Rect(Screen.width *0.754f,0.662f * Screen.height,
                                0.3f * Screen.height,0.3f*Screen.height);

        GUI.BeginGroup(group1);

        float group11Width = group1.width;
        float group11Height = group1.height;

        Rect contentRect1 = new Rect(0,0,group11Height,group11Height);

        Rect pivotRect1 = new Rect(0.5f*group11Width-0.06f*group11Height*0.5f, 
                                    0.5f*group11Height - 0.38f*group11Height,
                                  0.06f*group11Height, 0.40f*group11Height);
                                   
         Vector2 point1 = new Vector2(0.5f*group11Height,0.5f*group11Height);

        // Uses the same mapping as the speedometer with a factor of 2.6: temperature 0 gives -140
        // degrees and about 53.8 gives 0.
        GUIUtility.RotateAroundPivot(CarTempurature*2.6f-140,point1);
        GUI.EndGroup ();
        // Resets the rotation again so the boost icon and the buttons that follow are drawn
        // upright.
        GUI.matrix = Matrix4x4.identity;

        if(PlayerCar_Script.Boost)
        BoostTexture = BoostHover;
        else
        BoostTexture = BoostNormal;   
        
        GUI.DrawTexture(new Rect(BoostPosVoctor.x,BoostPosVoctor.y,Screen.height*0.15f,Screen.height*0.15f),
                    BoostTexture);  

        // The attack button is a square 12% of screen width on a side. Each click restarts the
        // Right Kick animation at 1.85 speed.
        if (GUI.Button(new Rect(Screen.width*0.05f, Screen.height*0.65f,
                                            Screen.width*0.12f,Screen.width*0.12f), 
                                            string.Empty, Attack)){
                animation.Play("Right Kick");
                animation["Right Kick"].speed = 1.85f;
        }

        // The pause button at the top right sets the same pause state as Escape, and also plays a
        // click sound and sets the AdsCallhyzap flag.
        if (GUI.Button (new Rect(Screen.width * 0.88f, Screen.height*0.01f, 
                                        Screen.width*0.1f, Screen.width*0.1f),string.Empty,PauseStyle))
                {
                    PlayerPrefs.SetInt("AdsCallhyzap",1);
                    audio.PlayOneShot(clicksound);
                    AudioListener.pause = true;
                    Time.timeScale = 0.0f;
                    isPause = true;  
                    PlayerCar_Script.Race = false;                        
                }

        // The overlay is drawn first so its three buttons appear on top of it.
        if(isPause)
            {
                GUI.Label(new Rect(Screen.width*0.1f, Screen.height*0.1f, 
                        Screen.width*0.8f,Screen.height*0.8f),string.Empty,PauseBGStyle);
                if (GUI.Button (new Rect(Screen.width*0.25f, Screen.height*0.50f, 
                                        Screen.height * 0.2f, Screen.height*0.2f),string.Empty,ResumeStyle))
                {
                    // Resume undoes each step of pausing: audio, time scale and the Race flag,
                    // which lets Update advance timmer again.
                    AudioListener.pause = false;
                    audio.PlayOneShot(clicksound);
                    isPause = false;  
                    Time.timeScale = 1.0f;
                    PlayerCar_Script.Race = true; 
                }

                if (GUI.Button(new Rect(Screen.width*0.45f, Screen.height*0.5f, 
                                        Screen.height*0.2f,Screen.height*0.2f),string.Empty,RestartStyle))
                {
                    // Reloading the scene runs Start again, which zeroes the static timmer. The
                    // time scale is reset first because it is global and would otherwise keep the
                    // new scene frozen.
                    AudioListener.pause = false;
                    audio.PlayOneShot(clicksound);
                    isPause = false;  
                    Time.timeScale = 1.0f;
                    gameOverCounter++;
                    Application.LoadLevel(Application.loadedLevel);         
                }

                if (GUI.Button(new Rect(Screen.width*0.65f, Screen.height*0.5f, 
                                        Screen.height*0.2f,Screen.height*0.2f),string.Empty,MenuStyle))
                {
                    AudioListener.pause = false;
                    audio.PlayOneShot(clicksound);
                    isPause = false;  
                    Time.timeScale = 1.0f;
                    Application.LoadLevel("MainMenu");            
                }

            }

            // This block runs on every pass while gameOver is set, so audio.Stop keeps the engine
            // loop silent and isPause stays cleared while the overlay is up.
            if(gameOver)
            {  
                PlayerPrefs.SetInt("AdsCall",1);
                isPause = false;
                audio.Stop();

                GUI.Label(new Rect(Screen.width*0.1f, Screen.height*0.1f, 
                        Screen.width*0.8f,Screen.height*0.8f),string.Empty,GameOverBGStyle);

                if (GUI.Button(new Rect(Screen.width*0.3f, Screen.height*0.50f, 
                                        Screen.height * 0.2f, Screen.height*0.2f),string.Empty,RestartStyle))
                {
                    audio.PlayOneShot(clicksound);
                            
                    gameOver = false;   
                    Time.timeScale = 1.0f;
                    Application.LoadLevel(Application.loadedLevel);
                }

                if (GUI.Button(new Rect(Screen.width*0.57f, Screen.height*0.50f, 
                                        Screen.height * 0.2f, Screen.height*0.2f),string.Empty,MenuStyle))
                {
                    audio.PlayOneShot(clicksound);
                            
                    gameOver = false;   
                    Time.timeScale = 1.0f;             
                    Application.LoadLevel("MainMenu");                          
                }
            }

            // PlayerCar_Script sets gameWin when the bike crosses the finish. The game-over and win
            // screens are drawn whenever the static flag is true.
            if(gameWin)
            {
                PlayerPrefs.SetInt("AdsCall",1);
                isPause = false;
                AppTrackerAndroid.loadModule("inapp");
                GUI.Label(new Rect(Screen.width*0.1f, Screen.height*0.1f, 
                        Screen.width*0.8f,Screen.height*0.8f),string.Empty,LevelComplete);

            
                        if (GUI.Button(new Rect(Screen.width*0.25f, Screen.height*0.50f, 
                                                Screen.height * 0.2f, Screen.height*0.2f),string.Empty,NextLevel)){
                            audio.PlayOneShot(clicksound);
                            
                            gameWin = false;    
                            int levelr = Application.loadedLevel;

                            // Build indices below 6 load the next index, so level 4 goes to 5.
                            // Level 6, or any higher index, returns to MainMenu.
                            if(levelr < 6)
                            Application.LoadLevel(levelr+1);
                            else
                            Application.LoadLevel("MainMenu");

                            // The time scale is global and outlives scene loads, so it is set back
                            // to 1 here.
                            Time.timeScale = 1.0f;
                        }

                        if (GUI.Button(new Rect(Screen.width*0.45f, Screen.height*0.50f, 
                                                Screen.height * 0.2f, Screen.height*0.2f),string.Empty,RestartStyle)){
                            audio.PlayOneShot(clicksound);      
                            // gameWin is static like gameOver, so it is cleared before reloading;
                            // otherwise the restarted level would open on the win overlay.
                            gameWin = false;   
                            Application.LoadLevel(Application.loadedLevel); 
                            Time.timeScale = 1.0f;                       
                        }

                        if (GUI.Button(new Rect(Screen.width*0.65f, Screen.height*0.50f, 
                                                Screen.height * 0.2f, Screen.height*0.2f),string.Empty,MenuStyle))
                        {
                            audio.PlayOneShot(clicksound);
                                    
                            gameWin = false;   
                            Time.timeScale = 1.0f;             
                            Application.LoadLevel("MainMenu");                          
                        }             
            }

    }

}
