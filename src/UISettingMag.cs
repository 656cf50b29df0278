/*
 * Drives a settings panel. Start attaches click handlers to the buttons and shows one button of
 * each on/off pair for background sound and effect sound, based on SoundMag's saved state. Clicks
 * reach CallFunc through btSettingEvent, which switches the SoundMag setting and swaps the visible
 * button. OpenUI sets which optional buttons show, from the feature flags and GameConfig, and the
 * coupon and rename buttons send their input text through RequestApi.
 */
using UnityEngine;
using SocketIO;
using App.GameFlags;
using App.Babies;
using Battle;
using BattleModel;

public class UISettingMag : MonoBehaviour
{
	public GameObject SoundBGButton;
	public GameObject SoundEffectButton;
	public GameObject SoundBGCloseButton;
	public GameObject SoundEffectCloseButton;
	/// <summary>
	/// Tracks whether background sound is on, and gates CallFunc so that only the button matching
	/// this state takes effect.
	/// </summary>
	private bool is_BG;
	private bool is_Effect;
	public GameObject ThreeButtonsGrid;
	public GameObject BBSButton;
	public GameObject ActiveCodeButton;
	public GameObject AvatarInfoButton;
	public GameObject MomoLogOutButton;
	public UIInput jihuma;				//激活码输入框
	public UIInput NewName;				//改名输入框
	public GameObject ChangeNameButton;
	
	// Use this for initialization
	void Start ()
	{
		{
			//通過參數來讓按鈕知道父親是誰
			btSettingEvent ButtonCmd = SoundBGButton.AddComponent<btSettingEvent> ();
			// Click ids: 0 is the background "on" button (turns sound off), 2 is its close button
			// (turns sound on), and 1 and 3 do the same for effects; CallFunc depends on these
			// exact values.
			ButtonCmd.nClickId = 0;
			ButtonCmd.SettingLogic = this;
			btSettingEvent ButtonCmd2 = SoundBGCloseButton.AddComponent<btSettingEvent> ();
			ButtonCmd2.nClickId = 2;
			ButtonCmd2.SettingLogic = this;

			// This id 3 goes to a different component type, so it does not clash with the effect
			// close button's id 3.
			btAddButtonEvent sendCmd = AvatarInfoButton.AddComponent<btAddButtonEvent> ();
			sendCmd.nClickId = 3;
			sendCmd.accInfoMgrLogic = accInfoMgr.Ins;
			// UIButtonMessage calls the named method on this object when the button is clicked.
			Button(ActiveCodeButton, "OnActiveCode");
			Button(ChangeNameButton, "OnChangeName");
		}
		// Only one button of each pair is active; for example, if GetBGInfo returns true, the "on"
		// button shows and is_BG is true.
		if (SoundMag.Ins.GetBGInfo ()) {//背景音效打開顯示的按鈕
			SoundBGCloseButton.SetActive (false);
			SoundBGButton.SetActive (true);
			is_BG = true;
		} else {
			SoundBGCloseButton.SetActive (true);
			SoundBGButton.SetActive (false);
			is_BG = false;
		}
		
		{
			//通過參數來讓按鈕知道父親是誰
			btSettingEvent ButtonCmd = SoundEffectButton.AddComponent<btSettingEvent> ();
			ButtonCmd.nClickId = 1;
			ButtonCmd.SettingLogic = this;
			btSettingEvent ButtonCmd2 = SoundEffectCloseButton.AddComponent<btSettingEvent> ();
			ButtonCmd2.nClickId = 3;
			ButtonCmd2.SettingLogic = this;
		}
		if (SoundMag.Ins.GetEffectInfo ()) {	//特效打開顯示的按鈕
			SoundEffectCloseButton.SetActive (false);
			SoundEffectButton.SetActive (true);
			is_Effect = true;
		} else {
			SoundEffectCloseButton.SetActive (true);
			SoundEffectButton.SetActive (false);
			is_Effect = false;
		}
	}
	
	public void CallFunc (int i)
	{
		// For example, with is_BG true, id 0 saves false, shows the close button and clears is_BG;
		// another id 0 then does nothing until id 2 arrives.
		if (i == 0 && is_BG) {//背景音效打開
			// A sound plays only when background sound is being turned off, not when it is turned
			// on.
			SoundMag.Ins.Play ("DUI9", false, PlayTrackKind.PT_Effect);
			SoundMag.Ins.SetBGInfo (false);
			SoundBGCloseButton.SetActive (true);
			SoundBGButton.SetActive (false);
			is_BG = false;
		}
		if (i == 2 && !is_BG) {//背景音效關閉
			SoundMag.Ins.SetBGInfo (true);
			SoundBGCloseButton.SetActive (false);
			SoundBGButton.SetActive (true);
			is_BG = true;
		}
		
		if (i == 1 && is_Effect) {//特效打開音效
			SoundMag.Ins.SetEffectInfo (false);
			SoundEffectCloseButton.SetActive (true);
			SoundEffectButton.SetActive (false);
			is_Effect = false;
		}
		if (i == 3 && !is_Effect) {//特效音效關閉
			SoundMag.Ins.SetEffectInfo (true);
			SoundEffectCloseButton.SetActive (false);
			SoundEffectButton.SetActive (true);
			is_Effect = true;
		}
	}
	
	public void OpenUI ()
	{
		// Each coupon/link combination has its own branch: the coupon flag sets ActiveCodeButton
		// and the link flag sets BBSButton; nothing changes unless all three grid objects are
		// assigned.
		if (FeatureFlags.Ins.is_open_coupon && FeatureFlags.Ins.is_open_link == false) {
			if (ThreeButtonsGrid && BBSButton && ActiveCodeButton) {
				ActiveCodeButton.SetActive (true);
				BBSButton.SetActive (false);
			}
		} else if (FeatureFlags.Ins.is_open_coupon == false && FeatureFlags.Ins.is_open_link == false) {
			if (ThreeButtonsGrid && BBSButton && ActiveCodeButton) {
				ActiveCodeButton.SetActive (false);
				BBSButton.SetActive (false);
			}
		} else if (FeatureFlags.Ins.is_open_coupon == false && FeatureFlags.Ins.is_open_link) {
			if (ThreeButtonsGrid && BBSButton && ActiveCodeButton) {
				ActiveCodeButton.SetActive (false);
				BBSButton.SetActive (true);
			}
		} else if (FeatureFlags.Ins.is_open_coupon && FeatureFlags.Ins.is_open_link) {
			if (ThreeButtonsGrid && BBSButton && ActiveCodeButton) {
				ActiveCodeButton.SetActive (true);
				BBSButton.SetActive (true);
			}
		}
		if (GameConfig.Ins.is_momo) {
			MomoLogOutButton.SetActive (true);
		} else {
			MomoLogOutButton.SetActive (false);
		}


	}
	public void CloseUI ()
	{
		// Only hides the panel, and the sound state it set is kept.
		gameObject.SetActive (false);
	}

	void Button (GameObject bt, string fun)
	{
		UIButtonMessage msg = bt.AddComponent<UIButtonMessage> ();
		msg.target = gameObject;
		msg.functionName = fun;
	}

	void OnActiveCode (GameObject bt)
	{
		// Sends the input text as it is typed.
		RequestApi.RedeemCoupon (jihuma.text);
	}

	void OnChangeName (GameObject bt)
	{
		RequestApi.ChangePlayerName (NewName.text);
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}

public class btSettingEvent : MonoBehaviour
{
	public int nClickId;
	public UISettingMag SettingLogic;

	/// <summary>
	/// Forwards the click with this button's id, and does nothing if no SettingLogic is assigned.
	/// </summary>
	private void OnClick ()
	{
		if (SettingLogic) {
			SettingLogic.CallFunc (nClickId);
		}
	}
}
