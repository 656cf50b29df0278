/*
 * Controls a slide-out button bar that stays active only when GameConfig.Ins.is_momo is set. Start
 * records the tween's resting position, closes the bar without animation and wires click handlers
 * through UIButtonMessage. Because UIButtonMessage calls handlers by method name, renaming them
 * breaks the buttons. The toggle plays the tween forward or back, swaps the two arrow pivots and
 * enables BigBox only while open. Each menu action also closes the bar.
 */
using UnityEngine;
using App.Babies;
using BattleModel;

public class UIMOMOMag : MonoBehaviour {

	public static UIMOMOMag Ins;

	public UITweener MOMOTween;

	public GameObject LeftButtonPoivt;

	public GameObject RightButtonPoivt;

	public GameObject PlayerServerButton;

	public GameObject MomoBarButton;

	public GameObject ShareButton;

	public GameObject MomoButton;

	public BoxCollider BigBox;

	public bool IsOpen;

	Vector3 Tweentemp;

	void Start () 
	{
		// The first instance becomes Ins, but OnDestroy clears Ins for any instance that is
		// destroyed.
		if(Ins == null)
		{
			Ins = this;
		}

		if(GameConfig.Ins.is_momo)
		{
			this.gameObject.SetActive(true);
		}
		else
		{
			this.gameObject.SetActive(false);
		}

		// This position is read before closing, so the closed position is wherever the tween
		// object sits at Start.
		Tweentemp = MOMOTween.transform.localPosition;

		SetMomoCloseNoAnimation();

		MomoButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
		MomoButton.GetComponent<UIButtonMessage>().target = gameObject;
		MomoButton.GetComponent<UIButtonMessage>().functionName = "InitMomoPanel";

		// A click on this object itself also toggles the bar, like the main button.
		this.gameObject.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
		this.gameObject.GetComponent<UIButtonMessage>().target = gameObject;
		this.gameObject.GetComponent<UIButtonMessage>().functionName = "InitMomoPanel";

		PlayerServerButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
		PlayerServerButton.GetComponent<UIButtonMessage>().target = gameObject;
		PlayerServerButton.GetComponent<UIButtonMessage>().functionName = "PopCustomServerPanel";
		
		MomoBarButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
		MomoBarButton.GetComponent<UIButtonMessage>().target = gameObject;
		MomoBarButton.GetComponent<UIButtonMessage>().functionName = "PopMomobar";
		
		ShareButton.AddComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
		ShareButton.GetComponent<UIButtonMessage>().target = gameObject;
		ShareButton.GetComponent<UIButtonMessage>().functionName = "PopSharePanel";
	}
	
	void InitMomoPanel()
	{
		if(!IsOpen)
		{
			IsOpen = true;
			// Clearing onFinished means no earlier completion callback fires after this tween.
			MOMOTween.onFinished = null;
			MOMOTween.Play(true);
			MOMOTween.Reset();
			LeftButtonPoivt.SetActive(false);
			RightButtonPoivt.SetActive (true);
			BigBox.enabled = true;
		}
		else
		{
			IsOpen = false;
			MOMOTween.onFinished = null;
			// Closing plays the same tween in reverse, and the pivots and collider go back to the
			// closed state.
			MOMOTween.Play(false);
			MOMOTween.Reset();
			LeftButtonPoivt.SetActive(true);
			RightButtonPoivt.SetActive (false);
			BigBox.enabled = false;
		}
	}

	public void SetCloseState()
	{
		IsOpen = false;
		MOMOTween.onFinished = null;
		MOMOTween.Play(false);
		MOMOTween.Reset();
		LeftButtonPoivt.SetActive(true);
		RightButtonPoivt.SetActive (false);
		BigBox.enabled = false;
	}
	
	public void SetMomoCloseNoAnimation()
	{
		IsOpen = false;
		MOMOTween.transform.localPosition = Tweentemp;
		LeftButtonPoivt.SetActive(true);
		RightButtonPoivt.SetActive (false);
		BigBox.enabled = false;
	}

	void PopCustomServerPanel()
	{
		NewNoticeMsg.Ins.PopCustomServerPanel();
		SetCloseState();
	}

	void PopMomobar()
	{
		ChatSender.k();
		SetCloseState();
	}

	void PopSharePanel()
	{
		// This action closes the bar before opening its panel; the other two close it afterwards.
		SetCloseState();
		NewNoticeMsg.Ins.PopSharePicPanel();
	}

	public void Re_Login_Game()
	{
		SetCloseState();
	}

	void OnDestroy()
	{
		Ins = null;
	}

	void Update()
	{
	}
}
