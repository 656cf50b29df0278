/*
 * Displays a required level and flags whether it is met: setLvlNeed writes the number to lvl_need,
 * and setMeet shows is_meet and hides no_meet for true, or does the reverse for false.
 */
using UnityEngine;

public class qualityUpLvlNeed : MonoBehaviour {
public UILabel lvl_need;
    public UILabel lvl_cur;
    public GameObject is_meet;
    public GameObject no_meet;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void setLvlNeed(int l) {
        this.lvl_need.text = l.ToString();
    }
    public void setMeet(bool b) {
        if (b) {
            this.is_meet.SetActive(true);
            this.no_meet.SetActive(false);
        } else {
            this.is_meet.SetActive(false);
            this.no_meet.SetActive(true);
        }
    }
}
