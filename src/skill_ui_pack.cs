/*
 * Publishes the most recently started instance through a static field, then has skillPack's UIGrid
 * lay out its children.
 */
using UnityEngine;

public class skill_ui_pack : MonoBehaviour {
    public static skill_ui_pack Ins = null; 

    public GameObject skillItem;
    public GameObject skillPack;

	// Use this for initialization
	void Start () {
        // Ins stays null until Start runs.
        Ins = this;

        for (int i = 0; i < 0; i++)
        {
            GameObject item = Instantiate(skillItem, Vector3.zero, Quaternion.identity) as GameObject;
            item.transform.parent = skillPack.transform;
            item.transform.localScale = Vector3.one;
        }
        
        // skillPack needs a UIGrid component here.
        skillPack.GetComponent<UIGrid>().Reposition();
        
	}

    // Update is called once per frame
    void Update()
    {


	}
}
