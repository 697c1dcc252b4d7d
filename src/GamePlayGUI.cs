using UnityEngine;

/// <summary>
/// Restarts by reloading the active scene; home is build index 1 and next is build index 0.
/// </summary>
public class GamePlayGUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void GUIButton(string buttonName)
    {
        if (buttonName == "restart")
        {

            Application.LoadLevel(Application.loadedLevel);
        }
        if (buttonName == "home")
        {

            Application.LoadLevel(1);
        }
        if (buttonName == "next")
        {
            Application.LoadLevel(0);
        }
    }
}
