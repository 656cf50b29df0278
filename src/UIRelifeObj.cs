using UnityEngine;

public class UIRelifeObj : MonoBehaviour 
{
    // Use this for initialization
    void Start() 
	{

        
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    /// <summary>
    /// Clears both login fields so the next entry starts empty.
    /// </summary>
    void OnClick()
    {
        UICollector.Ins.login_email.text = string.Empty;
        UICollector.Ins.login_password.text = string.Empty;
    }

    /// <summary>
    /// Lets this object take clicks again.
    /// </summary>
    public void re_active_ui()
    {
        this.gameObject.collider.enabled = true; 
    
    }
}
