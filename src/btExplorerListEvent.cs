/*
 * Forwards clicks to MapListLogic.CallFunc with nClickId when assigned.
 */
using UnityEngine;

public class btExplorerListEvent : MonoBehaviour {

	public int nClickId;
	public MapList MapListLogic;

	void OnClick()
	{
		if (MapListLogic) {
			MapListLogic.CallFunc(nClickId);
		}
	}
}
