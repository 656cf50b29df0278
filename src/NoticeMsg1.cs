/*
 * Shows one popup notice that slides and fades in. Callers set the text, which also resizes the
 * background to fit, set the start and end positions, optionally register a callback with a stored
 * number, and then call ShowMsg. Start hooks the position tween's finish event, so when the slide
 * ends the registered callback receives that stored number.
 */
using UnityEngine;

public class NoticeMsg1 : MonoBehaviour {
	//公告面板
	public GameObject NoticePanel;

	//公告文字
	public UILabel NoticeMsg;
    /// <summary>
    /// Callback and its argument are set by SetOnFinish; nothing is called when no callback is set.
    /// </summary>
    Callbacks.RatioHandler impactEvent;

    float sec;

    void Start () {
		NoticePanel.SetActive (true);

        NoticePanel.GetComponent<TweenPosition>().onFinished = OnMsgFinished;
	}

	void Update(){


	}

    public void OnMsgFinished(UITweener tween)
    {
        if (impactEvent != null)
            impactEvent(sec);
    }

	//设置公告文本
	public void SetNoticeMsg(string msg){
		NoticeMsg.text = msg;

		// Background height is the label's relative height times its scale plus 14, so 2 × 20 + 14
		// = 54; its width is kept.
		gameObject.transform.FindChild ("BG_Popup").transform.localScale = new Vector3(gameObject.transform.FindChild("BG_Popup").transform.localScale.x, 
		                                                                               (NoticeMsg.relativeSize.y * NoticeMsg.transform.localScale.y) + 14, 
		                                                                               1);
	}

	//设置公告弹出时的位置
	public void SetFromPos(Vector3 positon){
		NoticePanel.GetComponent<TweenPosition> ().from = positon;
	}

	//设置公告最终停留位置
	public void SetToPos(Vector3 positon){
		NoticePanel.GetComponent<TweenPosition> ().to = positon;
	}

	//公告动画
	public void ShowMsg(){
		// Both tweens are reset before playing, so a repeated call starts again from the from
		// position.
		NoticePanel.GetComponent<TweenPosition> ().Reset ();
		NoticePanel.GetComponent<TweenAlpha> ().Reset ();

		NoticePanel.GetComponent<TweenAlpha> ().Play (true);
		NoticePanel.GetComponent<TweenPosition> ().Play (true);
	}

    public void SetOnFinish(float sec, Callbacks.RatioHandler call)
    {
        this.sec = sec;
        impactEvent = call;
    }
}
