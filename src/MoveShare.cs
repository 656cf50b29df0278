using UnityEngine;

public class MoveShare : MonoBehaviour {
    public GameObject[] ClosePanel;
	// Use this for initialization
	void Start () {
        // A null entry in ClosePanel throws here and stops the loop.
        for (int i = 0; i < ClosePanel.Length; i++)
        {
            ClosePanel[i].SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
