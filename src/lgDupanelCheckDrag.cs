/*
 * Adds up drag deltas and, when the press is released, passes the total to myCB_OnDragFinished,
 * then resets it for the next drag.
 */
using UnityEngine;
using Events;

public class lgDupanelCheckDrag : MonoBehaviour {
	
	private Vector3 _Vector3;
	private Vector2 _Vector2 = Vector2.zero;
	
	//回调函数
	public PointerCallback myCB_OnDragFinished;

	void OnDrag(Vector2 delta) {
		_Vector2 += delta;
	}
	
	
	void OnDragFinished() {
		if(myCB_OnDragFinished != null) {
			myCB_OnDragFinished(_Vector2);
		}
		_Vector2 = Vector2.zero;
	}
	
	void OnPress(bool press) {
		if(!press) {
			OnDragFinished();
		}
	}
}
