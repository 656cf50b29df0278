using UnityEngine;

public class xiaoLaBaInputCancel : MonoBehaviour
{
    /// <summary>
    /// Plays the cancel sound and then closes the xiaoLaBaInput two levels up.
    /// </summary>
    public void OnClick()
    {
        SoundMag.Ins.Play("EUI12",false,Battle.PlayTrackKind.PT_Effect);
        transform.parent.parent.GetComponent<xiaoLaBaInput>().closeBox();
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
