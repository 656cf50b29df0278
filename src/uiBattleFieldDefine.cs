/*
 * Empty MonoBehaviour; its Start and Update methods do nothing.
 */
using UnityEngine;

public class uiBattleFieldDefine : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	
	}
}
