using UnityEngine;

/// <summary>
/// Turns this obstacle's box collider on and off, driven by animation events.
/// </summary>
public class Hurdle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void EventHurdleon()
    {
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }
    public void EventHurdleoff()
    {
        gameObject.GetComponent<BoxCollider>().enabled = false;
    }
}
