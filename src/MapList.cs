/*
 * Any click, whatever its id, just activates the map explorer object.
 */
using UnityEngine;

public class MapList : MonoBehaviour
{
	//打开探索场景
	public void CallFunc(int i)
	{
		MapExplorer.Ins.gameObject.SetActive(true);
	}
}
