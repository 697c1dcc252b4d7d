/*
 * Runs the main menu scene: a menu, a showroom, a levels panel and an exit panel, plus a car
 * carousel whose camera glides to the selected car, a music toggle and level selection. The static
 * Level, CarSelected and Currentlives hand the player's choices to GameDesign in the gameplay
 * scene. PlayerPrefs "levels" holds the highest completed level, which Obstacles writes; "lives"
 * holds the saved lives and "music" holds 0 for on or 1 for off. Escape and the "back" button walk
 * the same panel chain backwards. GameDesign.isnext, set when a level's "next" button returns
 * here, makes Start open the levels panel and makes "back" jump to the showroom.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MenuUserInterface : MonoBehaviour {
    
    /// <summary>
    /// Returns the cached component, or finds and caches the first MenuUserInterface in the scene;
    /// this stays null when none exists.
    /// </summary>
    public static MenuUserInterface Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MenuUserInterface>();
            }
            return instance;
        }
    }
    /// <summary>
    /// A 1-based level number; LevelToSelect sets it and GameDesign reads it after the gameplay
    /// scene loads.
    /// </summary>
    public static int Level;
    public List<Button> LevelsToiteract;
    public GameObject MenuPanel, videobtnad, ShowRoom, ShowroomPanel, LevelsPanel, ExitPanel;
    public GameObject Play, Lock;
    public  Text LevelNeededTounlock;
    public Animator mainMenu ;
    public GameObject cam;
    public GameObject car1, car2, car3, car4, car5, car6;
    public GameObject MusicOn, MusicOff ;
    bool IsmusicOn;
    /// <summary>
    /// Kept between 1 and 6 by the wrap-around in the "next" and "prev" buttons.
    /// </summary>
    public static int CarSelected;
    public GameObject Loading;
    public static bool isrewardCoins ;
    public static int Currentlives;

    static MenuUserInterface instance = null;

    // Use this for initialization
    
    void Start () {

        // Every menu load starts a fresh run with two lives, whatever was left before.
        Currentlives = 2;

        // Missing keys read as 0, so a first launch shows "0 Lives".
        ReusableLives = PlayerPrefs.GetInt("lives", 0);
        LivesText.text = (ReusableLives + " Lives");
        isrewardCoins = false;
        // On a return through "next", the chosen car is kept; otherwise the carousel resets to car
        // 1.
        if (GameDesign.isnext)
        {
            LevelsPanel.SetActive(true);
        }
        else
        { 
        CarSelected = 1;
        }
        // LevelToSelect overwrites this before gameplay loads, so Level here only holds until a
        // level is picked.
        Level = 1;
		Time.timeScale = 1;

        

        // The loop is inclusive: with "levels" at 3, buttons 0 to 3 become interactable, one more
        // than the completed count. The list needs "levels"+1 entries, or the indexing throws.
        for (int i = 0; i <= PlayerPrefs.GetInt("levels"); i++)
            LevelsToiteract[i].interactable = true;
        // 0 or a missing key means music on.
        if (PlayerPrefs.GetInt("music") == 0)
            IsmusicOn = true;
        else
            IsmusicOn = false;

        if (IsmusicOn)
        {
            MusicOff.SetActive(false);
            MusicOn.SetActive(true);
            AudioListener.pause = false;
        }
        else
        {
            MusicOff.SetActive(true);
            MusicOn.SetActive(false);
            AudioListener.pause = true;
        }
    }
    public void Link1()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.boatracer");
    }
    public void Link2()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stuntcar");
    }
    // Update is called once per frame

    void Update () {
        Debug.Log("levels" + Level);

        // Each frame the camera moves a fraction deltaTime×k of the remaining gap to the selected
        // car. At 60 fps with k = 2, that is about 3.3% per frame, so it eases in and slows as it
        // nears. Car 1 uses k = 1; every other car uses 2.
        if (CarSelected == 1)
        {
            cam.transform.position = Vector3.Lerp(cam.transform.position, car1.transform.position, Time.deltaTime * 1f);
            cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, car1.transform.rotation, Time.deltaTime * 1f);
            Play.SetActive(true);
            Lock.SetActive(false);
        }
        else if (CarSelected == 2)
        {
            cam.transform.position = Vector3.Lerp(cam.transform.position, car2.transform.position, Time.deltaTime * 2f);
            cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, car2.transform.rotation, Time.deltaTime * 2f);
            // Car unlock thresholds on the saved "levels" value: car 2 needs 3, car 3 needs 6, car
            // 4 needs 9, car 5 needs 12 and car 6 needs 15. Below the threshold, Play is hidden
            // and Lock shows the requirement.
            if (PlayerPrefs.GetInt("levels") >= 3)
            {
                Play.SetActive(true);
                Lock.SetActive(false);
               
            }
            else
            {
                LevelNeededTounlock.text = "Complete Level 3";
                Play.SetActive(false);
                Lock.SetActive(true);

            }
        }
        else if (CarSelected == 3)
        {
            cam.transform.position = Vector3.Lerp(cam.transform.position, car3.transform.position, Time.deltaTime * 2f);
            cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, car3.transform.rotation, Time.deltaTime * 2f);

            if (PlayerPrefs.GetInt("levels") >= 6)
            {
                Play.SetActive(true);
                Lock.SetActive(false);
               
            }
            else
            {
                LevelNeededTounlock.text = "Complete Level 6";
				 Play.SetActive(false);
                Lock.SetActive(true);

            }
        }
        else if (CarSelected == 4)
        {
            cam.transform.position = Vector3.Lerp(cam.transform.position, car4.transform.position, Time.deltaTime * 2f);
            cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, car4.transform.rotation, Time.deltaTime * 2f);

            if (PlayerPrefs.GetInt("levels") >= 9)
            {
                Play.SetActive(true);
                Lock.SetActive(false);
              
            }
            else
            {
                LevelNeededTounlock.text = "Complete Level 9";
               Play.SetActive(false);
                Lock.SetActive(true);

            }
        }
        else if (CarSelected == 5)
        {
            cam.transform.position = Vector3.Lerp(cam.transform.position, car5.transform.position, Time.deltaTime * 2f);
            cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, car5.transform.rotation, Time.deltaTime * 2f);

            if (PlayerPrefs.GetInt("levels") >= 12)
            {
                Play.SetActive(true);
                Lock.SetActive(false);
               
            }
            else
            {
                LevelNeededTounlock.text = "Complete Level 12";
                Play.SetActive(false);
                Lock.SetActive(true);

            }
        }
        else if (CarSelected == 6)
        {
            cam.transform.position = Vector3.Lerp(cam.transform.position, car6.transform.position, Time.deltaTime * 2f);
            cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, car6.transform.rotation, Time.deltaTime * 2f);

            if (PlayerPrefs.GetInt("levels") >= 15)
            {
                Play.SetActive(true);
                Lock.SetActive(false);
                
            }
            else
            {
				 Play.SetActive(false);
                Lock.SetActive(true);
                LevelNeededTounlock.text = "Complete Level 15";
            }
        }
        // Only the exit and menu checks are if/else; the showroom and levels checks still run
        // afterwards in the same press. From the levels panel, one press hides it and shows the
        // showroom. Because the showroom was checked earlier, it is not closed in that same press.
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            if (ExitPanel.activeSelf)
            {
                ExitPanel.SetActive(false);
                MenuPanel.SetActive(true); videobtnad.SetActive(true);
            }else if (MenuPanel.activeSelf)
            {
                MenuPanel.SetActive(false);
                videobtnad.SetActive(false);
                ExitPanel.SetActive(true);
            }
            if (ShowRoom.activeSelf)
            {
                ShowroomPanel.SetActive(false);
                ShowRoom.SetActive(false);
                MenuPanel.SetActive(true); videobtnad.SetActive(true);
                mainMenu.enabled = true;
            }
            if (LevelsPanel.activeSelf)
            {
                LevelsPanel.SetActive(false);
                ShowRoom.SetActive(true);
            }
            
        }
    }

    /// <summary>
    /// One handler for all menu buttons, keyed by name; the branches are independent ifs, so an
    /// unknown name does nothing.
    /// </summary>
    public void MenuUI(string buttonName)
    {
        if (buttonName == "play")
        {
            // The showroom panel appears one second later through showroom().
            ShowRoom.SetActive(true);
            mainMenu.enabled = false;
            Invoke("showroom", 1);
        }
        if (buttonName == "levels")
        {
            AdsManager.Instance.HideBanner();
            ShowRoom.SetActive(false);
            MenuPanel.SetActive(false);
             videobtnad.SetActive(false);
            LevelsPanel.SetActive(true);
        }
        if (buttonName == "back")
        {

            // An ad is requested before any navigation happens.
            AdsManager.Instance.ShowApLovinRewardedVideo();

            // Coming from a level's "next", "back" goes straight to the showroom and clears
            // isnext, so later presses follow the normal chain.
            if (GameDesign.isnext)
            {
                ShowRoom.SetActive(true);
                mainMenu.enabled = false;
                LevelsPanel.SetActive(false);
                Invoke("showroom", 1);
                GameDesign.isnext = false;
            }
            else
            {
                // Same panel chain, with the same ordering, as the Escape key in Update.
                if (ExitPanel.activeSelf)
                {
                    MenuPanel.SetActive(true); videobtnad.SetActive(true);
                    ExitPanel.SetActive(false);
                }
                else if (MenuPanel.activeSelf)
                {
                    MenuPanel.SetActive(false);
                    videobtnad.SetActive(false);
                    ExitPanel.SetActive(true);
                }
                if (ShowRoom.activeSelf)
                {
                    ShowroomPanel.SetActive(false);
                    ShowRoom.SetActive(false);
                    MenuPanel.SetActive(true); videobtnad.SetActive(true);
                    mainMenu.enabled = true;
                }
                if (LevelsPanel.activeSelf)
                {
                    LevelsPanel.SetActive(false);
                    ShowRoom.SetActive(true);
                }
            }


        }
        if (buttonName == "yes")
        {
            Application.Quit();
        }
        if (buttonName == "no")
        {
            ExitPanel.SetActive(false);
			 MenuPanel.SetActive(true); videobtnad.SetActive(true);
        }
        if (buttonName == "cross")
        {
            ExitPanel.SetActive(false);
            MenuPanel.SetActive(true); videobtnad.SetActive(true);
        }
        if (buttonName == "exit")
        {

            
            ExitPanel.SetActive(true);
            AdsManager.Instance.ShowStartappSplash();

        }

        if (buttonName == "next")
        {
            // Wraps around in both directions: "next" from 6 gives 1, and "prev" from 1 gives 6.
            CarSelected += 1;
            if (CarSelected > 6)
                CarSelected = 1;

        }
        if (buttonName == "prev")
        {
            CarSelected -= 1;
            if (CarSelected < 1)
                CarSelected = 6;
        }
        if (buttonName == "music")
        {
            IsmusicOn = !IsmusicOn;
            if (IsmusicOn)
            {
                MusicOff.SetActive(false);
                MusicOn.SetActive(true);
                // This value is read by Start here and by GameDesign's OnEnable in the gameplay
                // scene.
                PlayerPrefs.SetInt("music", 0);
                AudioListener.pause = false;
            }
            else
            {
                MusicOff.SetActive(true);
                MusicOn.SetActive(false);
                PlayerPrefs.SetInt("music", 1);
                AudioListener.pause = true;
            }
        }
        if (buttonName == "more")
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");

        }
        if (buttonName == "rate")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.parking");

        }


    }
    public Text LivesText;
    public string[] temp;
     public static int ReusableLives;

    /// <summary>
    /// Refreshes the label and ReusableLives from the saved "lives", which reads 0 when the key is
    /// missing.
    /// </summary>
    public void SetLives() {
        LivesText.text = (PlayerPrefs.GetInt("lives") + " Lives");
        ReusableLives = PlayerPrefs.GetInt("lives", 0);
    }
    /// <summary>
    /// Invoked one second after "play", or after "back" when returning from a level.
    /// </summary>
    void showroom()
    {
        ShowroomPanel.SetActive(true);
        MenuPanel.SetActive(false);
        videobtnad.SetActive(false);
    }
   /// <summary>
   /// GameDesign's OnEnable in the loaded scene reads the Level set here to pick the level object.
   /// </summary>
   public void LevelToSelect(int levelNum)
    {
        AdsManager.Instance.ShowInterstitial();
        Level = levelNum;
        Loading.SetActive(true);
        SceneManager.LoadSceneAsync("GamePlay");

    }

    
}
