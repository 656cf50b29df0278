/*
 * Click handler that takes no action; OnClick has an empty body.
 */
using UnityEngine;

public class cliearPlayersetting : MonoBehaviour 
{


	void OnClick () 
	{
    }
}
