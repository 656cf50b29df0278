using UnityEngine;
 
public class xiaoLaBaInputOk : MonoBehaviour
{
    /// <summary>
    /// Plays the confirm sound and forwards to OnOk on the xiaoLaBaInput two levels up.
    /// </summary>
    public void OnClick()
    {
        SoundMag.Ins.Play("EUI11",false,Battle.PlayTrackKind.PT_Effect);
        transform.parent.parent.GetComponent<xiaoLaBaInput>().OnOk();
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
