/*
 * Decides a level's outcome from the player's triggers and collisions. A "finish" trigger marks
 * completion, and a second later levelComplete shows the complete panel and saves progress.
 * Hitting an "obstacle" marks failure and makes the obstacle blink; a second later levelFail shows
 * the fail panel. The outcome flags are static, so Start resets them on each scene load. Each
 * outcome checks the other, so only the first one counts, and GameDesign reads isgameComplete to
 * block pausing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Obstacles : MonoBehaviour
{

    public GameObject Sun;
    private Material materialOriginal;
    public Material materialToAssign;
    private Material materialOriginalf;
    public Material materialToAssignf;
    private Texture texture;
    public GameObject Scripts;
    public static bool isgameOver = false, isgameComplete = false, isgameOverme = false, isgameCompleteme = false;
    /// <summary>
    /// Starts true; levelFail clears it, and GameDesign's "continue" button sets it again.
    /// </summary>
    public static bool isFailAdAllowed = true;
    public List<GameObject> RigidHurdle;
    

    Material mat;
    GameObject objCol;
	public GameObject levwlss;
    // Use this for initialization
    void Start()
    {
		print(PlayerPrefs.GetInt("levels"));
		
        isgameOver = false;
        isgameComplete = false;
        isgameOverme = false;
        isgameCompleteme = false;
       
    }

    // Update is called once per frame
    void Update()
    {
     
    }

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "finish")
        {

            // A finish reached after a crash is ignored.
            if (isgameOver == false)
            {
                isgameComplete = true;
                isgameCompleteme = true;
                print("Complete");
                Invoke("levelComplete", 1.0f);
				levwlss.transform.GetChild(0).gameObject.SetActive(true);
				levwlss.transform.GetChild(1).gameObject.SetActive(false);
            }


        }
        // A checkpoint stores its position as the respawn point that "continue" reloads at.
        if (col.gameObject.tag == "checkpoint")
        {
            GameDesign.isCheckPointCollected = true;
            GameDesign.CheckPointsx = col.transform.position.x;
            GameDesign.CheckPointsy = col.transform.position.y;
            GameDesign.CheckPointsz = col.transform.position.z;
        }





    }
    void OnTriggerStay(Collider col)
    {

        
     }
    void OnCollisionEnter(Collision col)
    {

        // Only the first obstacle hit counts, and only while no outcome has been decided.
        if (col.gameObject.tag == "obstacle" && !isgameComplete && !isgameOver)
        {
            isgameOver = true;
            isgameOverme = true;
            Invoke("levelFail", 1.0f);

                // The obstacle's current material is kept so that ChangeMat can alternate back to
                // it.
                materialOriginal = col.gameObject.GetComponent<Renderer>().material;
                Debug.Log("gameover");
                StartCoroutine(ChangeMat(col));

            // Only when this object is on layer 2 does the hit obstacle get a Rigidbody of mass
            // 10, making it react to physics.
            if (gameObject.layer == 2)
            {
                col.gameObject.AddComponent<Rigidbody>();
                col.gameObject.GetComponent<Rigidbody>().mass = 10;

                

            }
          

                // Stops the obstacle's animation, or its parent's where it has none; a missing component is ignored.
                try
                {
                    col.gameObject.GetComponent<Animator>().enabled = false;
                }
                catch(MissingComponentException) { }
                catch(System.NullReferenceException) { }
                try {
                    col.gameObject.GetComponentInParent<Animator>().enabled = false;
                }
                catch(MissingComponentException) { }
                catch(System.NullReferenceException) { }

            

        }





    }
    void levelFail()
    {
        Scripts.GetComponent<GameDesign>().HUD.SetActive(false);
        Scripts.GetComponent<GameDesign>().GameFailPanel.SetActive(true);
        Debug.Log("xxx");
        // Shows the fail ad only once until "continue" sets isFailAdAllowed again.
        if (isFailAdAllowed)
        {
            AdsManager.Instance.ShowHeyzappAmobStartapp();
            
        }
        isFailAdAllowed = false;

       
    }

    void levelComplete()
    {
        Scripts.GetComponent<GameDesign>().HUD.SetActive(false);
        Scripts.GetComponent<GameDesign>().GameCompletePanel.SetActive(true);
        GetComponent<RCCCarControllerV2>().MissionFail();

            // Saves Level whenever the stored value is at most Level: with 2 stored and Level 3, 3
            // is saved; with 5 stored, nothing changes.
            if (PlayerPrefs.GetInt("levels") < MenuUserInterface.Level + 1)
                PlayerPrefs.SetInt("levels", MenuUserInterface.Level);
        
        AdsManager.Instance.ShowUnityAdmobStartapp();
        

    }


    /// <summary>
    /// Swaps the obstacle's material every 0.25 s, one full blink per half second. The loop has no
    /// exit, so it runs until this GameObject is deactivated or destroyed, for example by a scene
    /// load. WaitForSeconds uses scaled time, so the blinking stops while timeScale is 0.
    /// </summary>
    IEnumerator ChangeMat(Collision col)
    {
        while (true)
        {
            yield return new WaitForSeconds(.25f);
     
        
            col.gameObject.GetComponent<Renderer>().material = materialToAssign;
        
         
            yield return new WaitForSeconds(.25f);
       
            col.gameObject.GetComponent<Renderer>().material = materialOriginal;
        }
     
        

    }

}
