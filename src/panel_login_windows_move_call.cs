using UnityEngine;
using Data;

public class panel_login_windows_move_call : MonoBehaviour 
{


    // Use this for initialization
    void Start()
    {
      
    }
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    public void acc_move_call()
    {
        // These keys must match the ones the login was saved under.
        string temp_email=PlayerPrefs.GetString("email_1");
        string temp_passwork = PlayerPrefs.GetString("password_1");
        string tempGuestNo = PlayerPrefs.GetString("guestNo");
        if (temp_email != null)
        {
            
        }
    }
}
