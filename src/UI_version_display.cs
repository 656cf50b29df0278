using UnityEngine;
/// <summary>
/// 版本号
/// </summary>
public class UI_version_display : MonoBehaviour 
{
    /// <summary>
    /// Awake, Start and Update set nothing up.
    /// </summary>
    void Awake() 
	{
	}

	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
