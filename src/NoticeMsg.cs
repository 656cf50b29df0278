/*
 * Shared popup hub reached through the static Ins. It provides floating toast messages, a confirm
 * dialog that can show a cost and a text input, a reward panel, and particle effects. Awake looks
 * up the panels' children by path and hides everything; Start then wires the confirm, cancel and
 * reward buttons through UIButtonMessage. Text passed as a key is translated by LanguageManager
 * before display. The confirm dialog holds one pending callback pair at a time, and CloseNotice
 * clears that pair before calling it.
 */
using UnityEngine;
using App.GameFlags;
using App.Inventory;
using Callbacks;
using Equipment;

//提示框: 飘字提示, 确认框(花费/输入), 奖励展示
public class NoticeMsg : MonoBehaviour
{
	public static NoticeMsg Ins;

	public GameObject GrayPanel;		//全屏遮挡
	public GameObject DecomposePanel;	//分解特效
	public GameObject UpEffect;			//升级特效
	public GameObject NoticeMsg1Prefab;	//飘字提示
	public lgTrainingMag TrainingMag;	//新手引导

	public GameObject NoticePanel;		//确认框
	public GameObject RewardPanel;		//奖励展示

	UILabel NoticeDescrip;
	GameObject ConfirmButton;
	GameObject CancelButton;
	GameObject CostObj;
	UILabel CostLabel;
	UISprite CostIcon;
	UIInput NoticeInput;

	UILabel RewardTitle;
	UILabel RewardDescrip;
	UISprite RewardIcon;
	UISprite RewardQuality;
	UILabel RewardCount;
	UILabel RewardCoin;
	UILabel RewardYzCoin;

	ActivationHandler noticeCallback;
	MessageFlagHandler inputCallback;

	void Awake()
	{
		Ins = this;
		Transform n = NoticePanel.transform;
		// These child paths must exist under NoticePanel and RewardPanel, or Awake fails with a
		// null reference.
		NoticeDescrip = n.Find("NoticeDescrip").GetComponent<UILabel>();
		ConfirmButton = n.Find("ConfirmButton").gameObject;
		CancelButton = n.Find("CancelButton").gameObject;
		CostObj = n.Find("CostObj").gameObject;
		CostLabel = n.Find("CostObj/CostLabel").GetComponent<UILabel>();
		CostIcon = n.Find("CostObj/CostIcon").GetComponent<UISprite>();
		NoticeInput = n.Find("NoticeInput").GetComponent<UIInput>();

		Transform r = RewardPanel.transform;
		RewardTitle = r.Find("RewardTitle").GetComponent<UILabel>();
		RewardDescrip = r.Find("RewardDescrip").GetComponent<UILabel>();
		RewardIcon = r.Find("RewardIcon").GetComponent<UISprite>();
		RewardQuality = r.Find("RewardQuality").GetComponent<UISprite>();
		RewardCount = r.Find("RewardCount").GetComponent<UILabel>();
		RewardCoin = r.Find("RewardCoin").GetComponent<UILabel>();
		RewardYzCoin = r.Find("RewardYzCoin").GetComponent<UILabel>();

		// Everything starts hidden; each Call* method shows only the part it needs.
		GrayPanel.SetActive(false);
		NoticeMsg1Prefab.SetActive(false);
		NoticePanel.SetActive(false);
		RewardPanel.SetActive(false);
		DecomposePanel.SetActive(false);
		UpEffect.SetActive(false);
	}

	void Start()
	{
		// Start runs after Awake, so the button objects found there are ready.
		SetButton(ConfirmButton, "NoticeConfirm");
		SetButton(CancelButton, "NoticeCancel");
		SetButton(RewardPanel, "CloseReward");
	}

	void SetButton(GameObject button, string fun)
	{
		UIButtonMessage msg = button.AddComponent<UIButtonMessage>();
		msg.trigger = UIButtonMessage.Trigger.OnClick;
		msg.target = gameObject;
		msg.functionName = fun;
	}

	public string get_key_info(string key)
	{
		return LanguageManager.Ins.A(key);
	}

	public bool CheckNumber(string str)
	{
		// Only ASCII digits are accepted: null, empty text, a sign or a space all give false.
		if (string.IsNullOrEmpty(str))
		{
			return false;
		}
		foreach (char c in str)
		{
			if (c < '0' || c > '9')
			{
				return false;
			}
		}
		return true;
	}

	////////////////////////// 飘字提示 //////////////////////////
	public void CallNoticeMsg1Prefab(string msg, int type = 0)
	{
		GameObject obj = Instantiate(NoticeMsg1Prefab) as GameObject;
		// The clone is parented under this object with unit scale, and it removes itself after two
		// seconds.
		obj.transform.parent = transform;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);
		NoticeMsg1 notice = obj.GetComponent<NoticeMsg1>();
		notice.SetNoticeMsg(get_key_info(msg));
		notice.ShowMsg();
		Destroy(obj, 2f);
	}

	public void CallNoticeMsg2Prefab(string key, string[] param, int type = 0)
	{
		CallNoticeMsg1Prefab(string.Format(get_key_info(key), param), type);
	}

	////////////////////////// 确认框 //////////////////////////
	void ShowNotice(string text, ActivationHandler callback, bool canCancel)
	{
		NoticePanel.SetActive(true);
		NoticeDescrip.text = text;
		// Plain notices hide Cancel; the callback variants show it.
		CancelButton.SetActive(canCancel);
		CostObj.SetActive(false);
		NoticeInput.gameObject.SetActive(false);
		noticeCallback = callback;
		// Opening a dialog drops any pending callbacks without calling them.
		inputCallback = null;
	}

	void ShowCost(string cost, string atlas, string sprite)
	{
		CostObj.SetActive(true);
		CostLabel.text = cost;
		// With an empty atlas, the icon keeps whatever sprite it had before.
		if (atlas != string.Empty)
		{
			CostIcon.atlas = lgAtlasMag.inst.GetThisAtlas(atlas);
			CostIcon.spriteName = sprite;
		}
	}

	public void CallNoticeMsg(string msg)
	{
		ShowNotice(get_key_info(msg), null, false);
	}

	public void CallNoticeMsg(string msg, int type)
	{
		CallNoticeMsg(msg);
	}

	public void CallNoticeMsg(string msg, ActivationHandler callback)
	{
		ShowNotice(get_key_info(msg), callback, true);
	}

	public void CallNoticeMsg(string key, string[] param, ActivationHandler callback)
	{
		ShowNotice(string.Format(get_key_info(key), param), callback, true);
	}

	public void CallNoticeMsg(string key, bool showInput, MessageFlagHandler callback)
	{
		ShowNotice(get_key_info(key), null, true);
		NoticeInput.gameObject.SetActive(showInput);
		NoticeInput.text = string.Empty;
		inputCallback = callback;
	}

	public void CallNoticeMsg(string msg, string cost, string atlas, string sprite, ActivationHandler callback)
	{
		ShowNotice(get_key_info(msg), callback, true);
		ShowCost(cost, atlas, sprite);
	}

	public void CallNoticeMsg(string key, int count, int cost, string atlas, string sprite, string tip, ActivationHandler callback)
	{
		// The template receives count as {0} and cost as {1}; a non-empty tip is added on a new
		// line.
		string text = string.Format(get_key_info(key), count, cost);
		if (tip != string.Empty)
		{
			text += "\n" + tip;
		}
		ShowNotice(text, callback, true);
		ShowCost(cost.ToString(), atlas, sprite);
	}

	public void CallTimesNoticeMsg(ChallengeType type, string title, int count, int cost, int maxTimes, int usedTimes, ActivationHandler callback)
	{
		// An empty atlas and tip are passed, so on the cost row only the number changes.
		CallNoticeMsg(title, count, cost, string.Empty, string.Empty, string.Empty, callback);
	}

	void NoticeConfirm()
	{
		CloseNotice(true);
	}

	void NoticeCancel()
	{
		CloseNotice(false);
	}

	void CloseNotice(bool confirmed)
	{
		NoticePanel.SetActive(false);
		// Callbacks are copied and cleared before they run, so a callback that opens a new dialog
		// keeps that dialog's own callbacks.
		ActivationHandler callback = noticeCallback;
		MessageFlagHandler input = inputCallback;
		noticeCallback = null;
		inputCallback = null;
		if (callback != null)
		{
			// The confirm callback runs before the input callback.
			callback(confirmed);
		}
		if (input != null)
		{
			// The input callback also fires on cancel, with whatever text was typed.
			input(confirmed, NoticeInput.text);
		}
	}

	////////////////////////// 奖励展示 //////////////////////////
	public void CallNoticeMsg(string title, string key, string atlas, string sprite, int quality, int count)
	{
		RewardPanel.SetActive(true);
		RewardTitle.text = title;
		RewardDescrip.text = get_key_info(key);
		// The icon is hidden when no atlas is given.
		RewardIcon.gameObject.SetActive(atlas != string.Empty);
		RewardIcon.atlas = lgAtlasMag.inst.GetThisAtlas(atlas);
		RewardIcon.spriteName = sprite;
		RewardQuality.atlas = lgAtlasMag.inst.GetThisAtlas(QualityConfig.InventoryQuality_Head_Edge[0]);
		// Element 0 of the edge table names the atlas, and element [quality] is the frame sprite.
		RewardQuality.spriteName = QualityConfig.InventoryQuality_Head_Edge[quality];
		RewardCount.text = count.ToString();
		RewardCount.gameObject.SetActive(true);
		RewardCoin.gameObject.SetActive(false);
		RewardYzCoin.gameObject.SetActive(false);
	}

	public void CallYZReward(string title, string descrip, int coin, int yzCoin, string name, string atlas, string sprite, int quality, int count)
	{
		CallNoticeMsg(title, name, atlas, sprite, quality, count);
		// The count label stays only when count is positive; both coin labels are always shown.
		RewardCount.gameObject.SetActive(count > 0);
		RewardCoin.gameObject.SetActive(true);
		RewardCoin.text = coin.ToString();
		RewardYzCoin.gameObject.SetActive(true);
		RewardYzCoin.text = yzCoin.ToString();
	}

	void CloseReward()
	{
		RewardPanel.SetActive(false);
	}

	////////////////////////// 特效 //////////////////////////
	public void PlayParticleEffect(GameObject effect)
	{
		effect.SetActive(true);
		ParticleSystem ps = effect.GetComponentInChildren<ParticleSystem>();
		if (ps != null)
		{
			// Calling Stop before Play restarts a system that is still playing.
			ps.Stop();
			ps.Play();
		}
	}

	public void PlayUpEffect()
	{
		PlayParticleEffect(UpEffect);
	}

	////////////////////////// 新手引导和公告 //////////////////////////
	public void EndNowTrain()
	{
		TrainingMag.CB_EndTrain();
	}

	//有引导在等时显示引导层
	public void CheckTrainCanTipOnce()
	{
		// The layer shows only when it holds at least one TrainRoot, active or not.
		TrainingMag.gameObject.SetActive(TrainingMag.GetComponentsInChildren<TrainRoot>(true).Length > 0);
	}

	//公告看完: 再看引导
	public void CB_EndShowBulletin()
	{
		CheckTrainCanTipOnce();
	}
}
