using UnityEngine;

public class autoCloseObj : MonoBehaviour {


	// Use this for initialization
	void Start () {
        // Start runs only once, so the object is hidden at its first frame and stays hidden until
        // shown.
        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
