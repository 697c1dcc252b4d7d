/*
 * Sets up and runs the gameplay scene's UI. On enable it turns on the level and car chosen through
 * MenuUserInterface's static Level and CarSelected. On start it shows the lives, picks which
 * fail-panel button to offer and moves the player to a stored checkpoint. Every button reaches
 * GuiControl as a string, which pauses, resumes, switches the gear display, spends or earns lives,
 * or loads another scene. Static flags and the checkpoint coordinates carry state across scene
 * reloads: Obstacles writes the checkpoint fields, and GuiControl sets Obstacles.isFailAdAllowed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameDesign : MonoBehaviour {
   
    public List<GameObject> LevelsToEnable;
    public GameObject[] ObjEnableDisable;
    public List<GameObject> CarsToEnable;
    public GameObject HUD,   GamePausePanel, GameCompletePanel, GameFailPanel,tutorial;
    public GameObject Race, Reverse, DGear, RGear;
    bool isReverse;
    public static bool isGamePause;
    public GameObject loading;
    public static bool isnext;
    public static bool isReward2;
    public static bool isRewardShown;
    public GameObject[] ContAndrewardVideoButton;
    public static int livesTemp;
    public Text[] lives;
    public GameObject Player;
    public static bool isCheckPointCollected;
    /// <summary>
    /// Written by Obstacles when a checkpoint trigger is touched; being static, they survive the
    /// reload that "continue" performs.
    /// </summary>
    public static float CheckPointsz, CheckPointsy, CheckPointsx, CheckPointsss;
    public Vector3 gg;
    static GameDesign instance = null;

    /// <summary>
    /// Returns the cached component, or searches the loaded scene for the first GameDesign and
    /// caches it; this stays null when none exists.
    /// </summary>
    public static GameDesign Instance
    {

        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameDesign>();
            }
            return instance;
        }
    }

    void OnEnable()
    {


        if (MenuUserInterface.Level == 1)
            tutorial.SetActive(true);
        isReverse = false;
        // A "music" value of 0 means sound on (MenuUserInterface writes 0 for on and 1 for off); a
        // missing key reads as 0, so sound plays by default.
        if (PlayerPrefs.GetInt("music") == 0)
            AudioListener.pause = false;
        else
            AudioListener.pause = true;

        // CarSelected runs from 1 to 6 while the list is 0-based, so car 3 enables
        // CarsToEnable[2]; a value of 0 enables no car.
        if (MenuUserInterface.CarSelected != 0)
            CarsToEnable[MenuUserInterface.CarSelected - 1].SetActive(true);


#region TimeScaleSetter
        // Time.timeScale persists across scene loads, so a scene reached while paused (timeScale
        // 0) would otherwise start frozen.
        Time.timeScale = 1;
#endregion
        // Level is 1-based: Level 16 enables LevelsToEnable[15], so the list needs at least Level
        // entries.
        LevelsToEnable[(MenuUserInterface.Level-1)].SetActive(true);

        // Levels 1–15 show only element 0; from level 16 on, elements 1 and 2 are shown instead.
        if (MenuUserInterface.Level > 15)
        {
            ObjEnableDisable[0].SetActive(false);
            ObjEnableDisable[1].SetActive(true);
            ObjEnableDisable[2].SetActive(true);
        }
        else
        {
            ObjEnableDisable[0].SetActive(true);
            ObjEnableDisable[1].SetActive(false);
            ObjEnableDisable[2].SetActive(false);
        }

    }

    void Start()
    {
        isRewardShown = false;
        // Clamp returns min whenever the value is below min, even when max is lower; Currentlives
        // -1 therefore shows "0" and "x 1", while 3 shows "3" and "x 3".
        lives[0].text = Mathf.Clamp(MenuUserInterface.Currentlives, 0, MenuUserInterface.Currentlives).ToString();
        lives[1].text = "x " + (Mathf.Clamp(MenuUserInterface.Currentlives, 1, MenuUserInterface.Currentlives)).ToString();

        // Saves lives only when they are not negative and not above the stored count; with 5
        // stored, a value of 2 is saved but 6 is not.
        if (MenuUserInterface.Currentlives >= 0 && MenuUserInterface.Currentlives <= PlayerPrefs.GetInt("lives"))
            PlayerPrefs.SetInt("lives", MenuUserInterface.Currentlives);
        // Element 0 is shown with at least one life left, element 1 at exactly zero and element 2
        // below zero.
        if (MenuUserInterface.Currentlives == 0) {
            ContAndrewardVideoButton[0].SetActive(false);
            ContAndrewardVideoButton[1].SetActive(true);

            ContAndrewardVideoButton[2].SetActive(false);
        }
        else if (MenuUserInterface.Currentlives < 0)
        {
            ContAndrewardVideoButton[0].SetActive(false);
            ContAndrewardVideoButton[1].SetActive(false);
            ContAndrewardVideoButton[2].SetActive(true);
        }
        else{
            ContAndrewardVideoButton[0].SetActive(true);
            ContAndrewardVideoButton[1].SetActive(false);
            ContAndrewardVideoButton[2].SetActive(false);
        }
        


        isnext = false;
        isGamePause = false;
        

        #region CheckPointSection
        // The scene needs an object tagged "Ourplayer"; without one, Player is null and the
        // checkpoint move below throws.
        Player = GameObject.FindGameObjectWithTag("Ourplayer");
        
        // The flag is cleared by "next", "retry" and "home", so only reloads through "continue" or
        // InappReward respawn at the checkpoint.
        if (isCheckPointCollected) { Player.transform.position = new Vector3(CheckPointsx, CheckPointsy, CheckPointsz); print(Player.name);
           }
        else
        { }
        #endregion
        print("" +CheckPointsz);
    }


    // Update is called once per frame
    void Update()
    {
        // Escape only flips the static flag; unlike the "pause" button, it neither shows the pause
        // panel nor changes timeScale.
        if (Input.GetKeyDown(KeyCode.Escape))
        {


        if (!Obstacles.isgameComplete)
                isGamePause = !isGamePause;

        }


    }
    public void GuiControl(string buttonName)
    {
        if (buttonName == "next")
        {
            // Setting isnext makes the menu's Start open the levels panel and keep CarSelected.
            isCheckPointCollected = false;
            isnext = true;
            MenuUserInterface.Level += 1;
            loading.SetActive(true);
            SceneManager.LoadSceneAsync("MainMenu");
        }
        if (buttonName == "resume")
        {
            HUD.SetActive(true);
            GamePausePanel.SetActive(false);
            isGamePause = false;
            Time.timeScale = 1;
        }
        if (buttonName == "pause")
        {

            HUD.SetActive(false);
            GamePausePanel.SetActive(true);
            isGamePause = true;
            AdsManager.Instance.ShowUnityHeyzappStartapp();
            Time.timeScale = 0;
            GamePausePanel.SetActive(true);
            HUD.SetActive(false);

        }
        if (buttonName == "retry")
        {
            
            // Restores the same two lives the menu's Start gives a new run.
            MenuUserInterface.Currentlives = 2;
            SceneManager.LoadSceneAsync("GamePlay");
            loading.SetActive(true);
            isCheckPointCollected = false;
        }
        if (buttonName == "home")
        {
            

            SceneManager.LoadSceneAsync("MainMenu");
            loading.SetActive(true);
            isCheckPointCollected = false;
        }

        if (buttonName == "camera")
            tutorial.SetActive(false);
       
        if (buttonName == "gear")
        {
            isReverse = !isReverse;
            if (isReverse)
            {
                DGear.SetActive(false);
                RGear.SetActive(true);
                Race.SetActive(false);
                Reverse.SetActive(true);
            }
            else
            {
                RGear.SetActive(false);
                DGear.SetActive(true);
                Reverse.SetActive(false);
                Race.SetActive(true);


            }
        }

        if (buttonName == "continue")
        {
            // Spends one life, lets the fail ad show again and reloads the scene 5 seconds later
            // through iscontinue.
            MenuUserInterface.Currentlives--;
            
            Obstacles.isFailAdAllowed = true;
            loading.SetActive(true);
            Invoke("iscontinue", 5f);

        }
        if (buttonName == "watchvideo")
        {
            // reward() checks this flag a second later: if it is still true, a life is granted;
            // otherwise the fail panel's second child is shown again.
            isRewardShown = true;
            AdsManager.Instance.ShowRewardedUnityStartappAdmob();
            Invoke("reward", 1f);
        }
        if (buttonName == "close")
        {

            GameFailPanel.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    public void iscontinue() {
        // The legacy scene API reloads the current scene; the static lives and checkpoint survive,
        // so Start respawns the player there.
        Application.LoadLevel(Application.loadedLevel);
    }
    public void reward()
    {
        if (isRewardShown)
        {
            ContAndrewardVideoButton[0].SetActive(true);
            ContAndrewardVideoButton[1].SetActive(false);
            ContAndrewardVideoButton[2].SetActive(false);
            MenuUserInterface.Currentlives++;
            isRewardShown = false;

        }
       
        else { isRewardShown = false;
            GameFailPanel.transform.GetChild(1).gameObject.SetActive(true);
        
        }

    }
    public void rewardFail()
    {
    }
    public void InappReward()
    {

        // Sets five lives, saves them, refreshes both labels and reloads the level.
        MenuUserInterface.Currentlives = 5;
        PlayerPrefs.SetInt("lives", MenuUserInterface.Currentlives);
        lives[0].text = (MenuUserInterface.Currentlives.ToString());
        lives[1].text = ("X " + MenuUserInterface.Currentlives);
        Application.LoadLevel(Application.loadedLevel);


    }


}
