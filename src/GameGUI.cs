/*
 * Runs the level's HUD, pause and game-over menus, countdown and score-driven wave progression.
 * Awake writes WavePoints 1 and CurrentScore 0 to PlayerPrefs and applies the stored sound
 * setting. Update toggles pause on Escape. When CurrentScore passes a wave's threshold while
 * WavePoints holds that wave's number, Update enables the next spawn points and enemies, resets
 * the timer base and bumps WavePoints; the first threshold instead unlocks a level and loads
 * "World1". OnGUI draws every control and recomputes the countdown on each GUI event, setting the
 * static isGameOver flag once it reaches zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameGUI : MonoBehaviour {
    /// <summary>
    /// Placed from the screen size when the component is created, near the top right. On a
    /// 1920-wide screen the bar is 384 px wide, and a progress of 0.5 fills 192 px.
    /// </summary>
    private Vector2 pos = new Vector2(Screen.width*0.72f, Screen.height*0.035f);
    private Vector2 size = new Vector2(Screen.width * 0.2f, Screen.height * 0.05f);
    public string currentLevel;
    public int worldIndex, levelIndex;
    public Texture2D texScope, Pauselogo, timeBG, transparentBG, pauseDB, GameOverDB, texResume, texRestart, texMainMenu, texFire;

    private bool istexFire; 
    public static bool isPause;
    /// <summary>
    /// Neither Awake nor Start clears this static, and a static keeps its value across scene loads,
    /// so the game-over buttons set it false before loading.
    /// </summary>
    public static bool isGameOver;

    /// <summary>
    /// Each wave shows a different mix of these three objects.
    /// </summary>
    public GameObject wavePoint1;
    public GameObject wavePoint2;
    public GameObject wavePoint3;

    /// <summary>
    /// Every element needs components named Hit_Body and iMove and a Collider, because the wave
    /// loops fetch them and call into them without a null check.
    /// </summary>
    public GameObject[] enemyArrayWave4;
    public GameObject[] enemyArrayWave5;
    public GameObject[] enemyArrayWave6;

    Rect rectFire;
    public GUISkin guiSkin;
    GunHanddle gunHanddle;
    /// <summary>
    /// Shared index for the wave loops, reset to 0 before each one.
    /// </summary>
    int loop;
    //Countdown timer
    float countDownSeconds;

    //GUI Timer
    int displayMinutes;
    float displaySeconds;
    float guiTime;

    //StartTime
    float startTime;

    //GUI
    float restSeconds;
    float roundedRestSeconds;
    float roundedRestSecond;
    float waveStartTime;
    /// <summary>
    /// PausedTime sums the paused seconds since the current timer base and is added back into the
    /// remaining time.
    /// </summary>
    float PauseStart, PausedTime;

    public static int hitted;
    int total;
  
    public Texture2D progressBarEmpty;
    public Texture2D progressBarFull;

    /// <summary>
    /// Reset to 0 in Start and at each wave from the second on; OnGUI clamps it to 0..1 when
    /// drawing.
    /// </summary>
    public static float progress;
    public static bool zoomin;
    public bool buttonDown;
    public Texture backGround;
    public Texture labelPause;
    public Texture labelGameOver;
    public GUIStyle restartB, resumeB,mainMenuB;
    public GameObject zIN, zOUT;


    public static bool bloodstop = false;

    void Awake ()
    {
        // A square 21.6% of the screen height on each side. At a height of 1080 it is about 233
        // px, with x set to the width minus about 256.
        rectFire = new Rect(Screen.width - Screen.height * 0.237f, Screen.height - Screen.height * 0.9f, Screen.height * 0.216f, Screen.height * 0.216f);
        gunHanddle = GetComponent<GunHanddle>();

        // Every load of this scene starts at wave 1 with no score, which the threshold checks in
        // Update rely on.
        PlayerPrefs.SetInt("WavePoints", 1);
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("CurrentScore", 0);
        PlayerPrefs.Save();

        // Timer base for wave 1, used in OnGUI.
        startTime = Time.time;

        countDownSeconds = 50f;

        // Only the exact values "enabled" and "muted" change the listener; any other value, or a
        // missing key, leaves it unchanged.
        if (PlayerPrefs.GetString("Sound") == "enabled")
        {
            AudioListener.pause = false;
        }
        if (PlayerPrefs.GetString("Sound") == "muted")
        {
            AudioListener.pause = true;
        }
    }
	// Use this for initialization
	void Start ()
    {
        // UnlockLevels matches this scene name against "Level<world>.<level>".
        currentLevel=Application.loadedLevelName;
        bloodstop = true;
        loop = 0;
        isPause = false;
        // Sets the size of the timer label's style to the smaller screen side divided by 18, for
        // example 1080 / 18 = 60.
        guiSkin.customStyles[2].fontSize = GetFontSize(18);
        countDownSeconds = 50f;
        progress = 0;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // On resume, the paused span is added to PausedTime so the countdown does not run while
        // paused. For example, pausing at 30 s and resuming at 40 s adds 10.
        if(Input.GetKeyUp(KeyCode.Escape)&&!isGameOver)
        {
            // Escape does nothing once the game is over.
            isPause = !isPause;
            if(isPause)
            {
                PauseStart = Time.time;
            }
            if (!isPause)
            {
                isPause = false;
                PausedTime = Time.time - PauseStart + PausedTime;
            }
        }
        // Each block needs both a score above its threshold and an exact WavePoints value, then
        // increments WavePoints, so each runs once and they run in order. The blocks read
        // PlayerPrefs one after another in the same frame, so a score of 50 with WavePoints at 2
        // runs blocks 2 and 3 in one Update.
        if (PlayerPrefs.GetInt("CurrentScore") > 5 && PlayerPrefs.GetInt("WavePoints") == 1)
        {
            waveStartTime = Time.time;
            // waveStartTime becomes the new timer base and earlier pause time is dropped, so each
            // wave's countdown starts fresh.
            PausedTime = 0;
            countDownSeconds = 60f;
            wavePoint1.SetActive(false);
            PlayerPrefs.SetInt("WavePoints",PlayerPrefs.GetInt("WavePoints") + 1);
            PlayerPrefs.Save();
                // Marks the next level as unlocked before the scene changes. The ad call after the
                // load still runs in this frame.
                UnlockLevels();
            Application.LoadLevel("World1");
            AdsAPI.Instance.GameOverAD();
        }
        if (PlayerPrefs.GetInt("CurrentScore") > 20 && PlayerPrefs.GetInt("WavePoints") == 2)
        {
            progress = 0f;
            waveStartTime = Time.time;
            PausedTime = 0;
            countDownSeconds = 70f;
            wavePoint3.SetActive(true);
            wavePoint2.SetActive(false);
            wavePoint1.SetActive(false);
            PlayerPrefs.SetInt("WavePoints", PlayerPrefs.GetInt("WavePoints") + 1);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("CurrentScore") > 40 && PlayerPrefs.GetInt("WavePoints") == 3)
        {
            progress = 0f;
            waveStartTime = Time.time;
            PausedTime = 0;
            countDownSeconds = 70f;

            wavePoint1.SetActive(true);
            wavePoint2.SetActive(true);
            wavePoint3.SetActive(false);
            // Each enemy is activated, gets ResetHits and StartMove through SendMessage and has
            // its collider enabled again, so it returns to play.
            loop = 0;
            while (loop < enemyArrayWave4.Length)
            {
                enemyArrayWave4[loop].SetActive(true);
                enemyArrayWave4[loop].GetComponent("Hit_Body").SendMessage("ResetHits");
                enemyArrayWave4[loop].GetComponent("iMove").SendMessage("StartMove");
                enemyArrayWave4[loop].GetComponent<Collider>().enabled = true;
                loop += 1;
            }
            PlayerPrefs.SetInt("WavePoints", PlayerPrefs.GetInt("WavePoints") + 1);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("CurrentScore") > 65 && PlayerPrefs.GetInt("WavePoints") == 4)
        {
            progress = 0f;
            waveStartTime = Time.time;
            PausedTime = 0;
            countDownSeconds = 80f;

            wavePoint1.SetActive(true);
            wavePoint3.SetActive(true);
            wavePoint2.SetActive(false);
            loop = 0;
            while (loop < enemyArrayWave5.Length)
            {
                enemyArrayWave5[loop].SetActive(true);
                enemyArrayWave5[loop].GetComponent("Hit_Body").SendMessage("ResetHits");
                enemyArrayWave5[loop].GetComponent("iMove").SendMessage("StartMove");
                enemyArrayWave5[loop].GetComponent<Collider>().enabled = true;
                loop += 1;
            }
            PlayerPrefs.SetInt("WavePoints", PlayerPrefs.GetInt("WavePoints") + 1);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("CurrentScore") > 95 && PlayerPrefs.GetInt("WavePoints") == 5)
        {
            progress = 0f;
            waveStartTime = Time.time;
            PausedTime = 0;
            countDownSeconds = 160f;
            wavePoint1.SetActive(true);
            wavePoint2.SetActive(true);
            wavePoint3.SetActive(true);
            loop = 0;
            while (loop < enemyArrayWave6.Length)
            {
                enemyArrayWave6[loop].SetActive(true);
                enemyArrayWave6[loop].GetComponent("Hit_Body").SendMessage("ResetHits");
                enemyArrayWave6[loop].GetComponent("iMove").SendMessage("StartMove");
                enemyArrayWave6[loop].GetComponent<Collider>().enabled = true;
                // In the scene with build index 2, the last enemy of this wave ends up inactive.
                // When the loop reaches it, it is activated and then switched off again.
                if (Application.loadedLevel == 2)
                {
                    enemyArrayWave6[enemyArrayWave6.Length - 1].SetActive(false);
                }
                loop += 1;
            }
            PlayerPrefs.SetInt("WavePoints", PlayerPrefs.GetInt("WavePoints") + 1);
            PlayerPrefs.Save();

        }
    }
    void OnGUI()
    {
        GUI.DrawTexture(new Rect(pos.x, pos.y, size.x, size.y), progressBarEmpty);
        // The empty bar fills the whole width, and the full texture covers only the clamped
        // progress fraction of it.
        GUI.DrawTexture(new Rect(pos.x, pos.y, size.x * Mathf.Clamp01(progress), size.y), progressBarFull);

        if(GUI.Button(new Rect(Screen.width * 0.93f, Screen.height * 0.02f, Screen.width * 0.1f, Screen.height * 0.1f), Pauselogo, guiSkin.customStyles[0]))
        {
            AdsAPI.Instance.PauseMenuAD();
            // PauseStart is recorded only on the first press, so pressing again while paused does
            // not move it and lose paused time. The ad call runs on every press.
            if (!isPause) PauseStart = Time.time;
            isPause = true;
        }
        // Controls drawn before this line use their explicit styles, not the skin.
        GUI.skin = guiSkin;
        GUI.DrawTexture(new Rect(Screen.width*0.03f, Screen.height*0.03f , Screen.width * 0.1f, Screen.height * 0.04f), timeBG);
        // "{0:00}" pads to two digits, so 1 minute and 5 seconds shows "01:05".
        GUI.Label(new Rect(Screen.width * 0.042f, Screen.height * 0.0007f, Screen.width * 0.05f, Screen.height * 0.1f), string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds), guiSkin.customStyles[2]);


        if (!isPause && !isGameOver)
        {
            if (GUI.Button(new Rect(Screen.width * 0.05f, Screen.height * 0.73f, Screen.width * 0.25f, Screen.height * 0.25f), texScope, guiSkin.customStyles[0]))
            {
                // A field of view above 59 counts as zoomed out. Zoom and ZoomOut repeat the
                // field-of-view check themselves.
                if (Camera.main.fieldOfView > 59) Zoom(); else ZoomOut();
            }

            // RepeatButton returns true on each GUI event while held, so Shoot is called over and
            // over as long as the button is pressed.
            if (GUI.RepeatButton(new Rect(Screen.width * 0.85f, Screen.height * 0.73f, Screen.width * 0.25f, Screen.height * 0.25f), texFire, guiSkin.customStyles[0]))
            {
                gunHanddle.Shoot();
            }
        }
        if (isPause)
        {
            GUI.DrawTexture(new Rect(Screen.width * 0f, Screen.height * 0f, Screen.width * 1f, Screen.height * 1f), backGround);
            GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.2f, Screen.width * 0.4f, Screen.width * 0.1f), labelPause);
            if(GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.45f, Screen.width * 0.3f, Screen.height * 0.12f),string.Empty, resumeB))
            {
                isPause=!isPause;
                // Adds the paused span to the total, the same way resuming with Escape does.
                PausedTime=Time.time-PauseStart+PausedTime;
            }

            if(GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.61f, Screen.width * 0.3f, Screen.height * 0.12f),string.Empty, restartB))
            {
                isPause = !isPause;
                Application.LoadLevel(Application.loadedLevel);
            }

            if(GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.77f, Screen.width * 0.3f, Screen.height * 0.12f),string.Empty, mainMenuB))
            {
                isPause = !isPause;
                // Banks the run's score before going to the scene with build index 1. For example,
                // a score of 30 and TotalCash of 100 store 130.
                PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("CurrentScore") + PlayerPrefs.GetInt("TotalCash"));
                PlayerPrefs.Save();
                Application.LoadLevel(1);
            }
        }

        if (isGameOver)
        {
            // Set again on every GUI event while the game is over.
            Gun.khapsa = true;
            GUI.DrawTexture(new Rect(Screen.width * 0f, Screen.height * 0f, Screen.width * 1f, Screen.height * 1f), backGround);
            GUI.DrawTexture(new Rect(Screen.width / 3.65f, Screen.height * 0.2f, Screen.width / 2.1f, Screen.width * 0.114f), labelGameOver);
            if (GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0.50f, Screen.width * 0.3f, Screen.height * 0.12f), string.Empty, restartB))
            {
                isGameOver = false;
                PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("CurrentScore") + PlayerPrefs.GetInt("TotalCash"));
                PlayerPrefs.Save();
                Application.LoadLevel(Application.loadedLevel);
                AdsAPI.Instance.GameOverAD();
            }

            if (GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0.65f, Screen.width * 0.3f, Screen.height * 0.12f), string.Empty, mainMenuB))
            {
                isGameOver = false;
                PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("CurrentScore") + PlayerPrefs.GetInt("TotalCash"));
                PlayerPrefs.Save();
                Application.LoadLevel("MainMenu");
                AdsAPI.Instance.MainMenuAD();
            }
        }
        // Wave 1 with a score under 10 counts from scene start. Later waves with a score of at
        // least 10 count from waveStartTime. In any other case guiTime keeps its last value.
        if (PlayerPrefs.GetInt("CurrentScore") < 10 && PlayerPrefs.GetInt("WavePoints") == 1)
        {
            guiTime = Time.time - startTime;
        }
        if (PlayerPrefs.GetInt("CurrentScore") > 9 && PlayerPrefs.GetInt("WavePoints") > 1)
        {
            guiTime = Time.time - waveStartTime;
        }
        // For example, a 60 s countdown with 25 s elapsed and 5 s paused leaves 40 s, which shows
        // as 00:40.
        restSeconds = countDownSeconds - guiTime + PausedTime;
        // Rounding up shows 0.3 s as 1, and it maps any value in (-1, 0] to 0, which the game-over
        // branch tests for.
        roundedRestSeconds = Mathf.CeilToInt(restSeconds);

        if (roundedRestSeconds > 0 && !isPause)
        {
            // For example, 125 seconds shows as 2 minutes and 5 seconds.
            displaySeconds = roundedRestSeconds % 60;
            displayMinutes = (int)roundedRestSeconds / 60;
        }
        else if (roundedRestSeconds == 0 && !isPause)
        {
            // The countdown ends the game only when not paused.
            isGameOver = true;
            displaySeconds = 0;
            displayMinutes = 0;
        }
    }
    int GetFontSize(int Ratio)
    {
        // Integer division, so the result is rounded down.
        return Mathf.Min(Screen.width, Screen.height) / Ratio;
    }
    public void Zoom()
    {
        // Zoom acts only above 59 degrees and ZoomOut only below 31. Both swap the zIN/zOUT icons
        // and make the same gunHanddle.Zoom call.
        if (Camera.main.fieldOfView > 59)
        {
            zIN.SetActive(false);
            zOUT.SetActive(true);
            gunHanddle.Zoom();
        }
    }
    public void ZoomOut()
    {
        if (Camera.main.fieldOfView < 31)
        {
            zIN.SetActive(true);
            zOUT.SetActive(false);
            gunHanddle.Zoom();
        }
    }
    public void UnlockLevels()
    {

        // Worlds run from 0 to worlds-1 and levels from 1 to levels-1. A scene named "Level1.3"
        // writes the key "Level1:4" with the value 1, marking the next level of that world.
        for (int a = 0; a < LockLevel.worlds; a++)
        {
            for (int o = 1; o < LockLevel.levels; o++)
            {
                if (currentLevel == "Level" + (a + 1).ToString() + "." + o.ToString())
                {
                    worldIndex = a + 1;

                    levelIndex = o + 1;
                    PlayerPrefs.SetInt("Level" + worldIndex.ToString() + ":" + levelIndex.ToString(), 1);
                }
            }
        }
    }
}
