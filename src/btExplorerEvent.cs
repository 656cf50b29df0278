/*
 * Forwards clicks to MapExplorerLogic.CallFunc with nClickId when assigned.
 */
using UnityEngine;

public class btExplorerEvent : MonoBehaviour {
	
	public int nClickId;
	public MapExplorer MapExplorerLogic;
	
	void OnClick()
	{
		if (MapExplorerLogic) {
			MapExplorerLogic.CallFunc(nClickId);
		}
	}
}
