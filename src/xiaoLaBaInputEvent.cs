/*
 * On the first press after showBox resets firstInput, clears the placeholder from the sibling
 * "Input/Label" and turns it white; later presses do nothing.
 */
using UnityEngine;

public class xiaoLaBaInputEvent : MonoBehaviour
{

    public bool firstInput = false;
    void OnPress(bool isDown)
    {
        if (isDown && !firstInput)
        {
            firstInput = true;
            UILabel defualtlel = transform.parent.FindChild("Input/Label").GetComponent<UILabel>();
            defualtlel.text = string.Empty;
            defualtlel.color = Color.white;
        }
    }
    // Use this for initialization

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
