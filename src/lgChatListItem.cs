/*
 * Shows one chat entry (name, message, send time), stretches the background to the text's scaled
 * height and records a line count from 1 to 3.
 */
using UnityEngine;

public class lgChatListItem : MonoBehaviour {		
	public UILabel Name;	
	public UILabel Content;	
	public GameObject Bg;	
	public UILabel SendTime;	
	public int LineNum = 1;	
	
	public float StartBgY = 90; //背景大小
	
	public void SetName(string i) {
		Name.text = i;
	}
	
	public void SetContent(string i) {
		Content.text = i;
		
		// Height is StartBgY plus scaled text height minus 28; e.g. text 56 high at scale 1 gives
		// 90 + 56 - 28 = 118.
		Bg.transform.localScale = new Vector3(Bg.transform.localScale.x, StartBgY + Content.relativeSize.y * Content.transform.localScale.y - 28, Bg.transform.localScale.z);
		
		if(Content.relativeSize.y * Content.transform.localScale.y <= 30) {
			LineNum = 1;
		}
		else if(Content.relativeSize.y * Content.transform.localScale.y > 30 && Content.relativeSize.y * Content.transform.localScale.y <= 60) {
			LineNum = 2;
		}
		else if(Content.relativeSize.y * Content.transform.localScale.y > 60) {
			LineNum = 3;
		}
	}
	
	public void SetTime(string i) {
		SendTime.text = i;
	}
}
