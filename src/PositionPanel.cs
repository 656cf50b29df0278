using UnityEngine;


/// <summary>
/// ExecuteInEditMode makes Update run in the editor too, so Click also works outside play mode.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/Grid")]
public class PositionPanel : MonoBehaviour
{
	public bool			Click 		    = false;
	public Vector3 		LocalPx		    = Vector3.zero;


	// Use this for initialization
	void Start (){
	}
	
	// Update is called once per frame
	void Update (){
		// Click is a one-shot trigger. It is cleared before the move, so each set moves the panel
		// once.
		if(Click){
			Click = false;
			ChangePosition();
		}
	}
	

	void ChangePosition()
	{
		transform.localPosition = new Vector3(LocalPx.x,LocalPx.y,LocalPx.z);
	}
}
