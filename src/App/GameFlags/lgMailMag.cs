/*
 * Mail panel: ShowMails rebuilds one grid row per mail from DataLoader's reward list and plain
 * list, and wires claim clicks on unclaimed reward mails to OnReceive. It also tracks the newest
 * bornTime in read_time. OnSend is hooked to the send button in Awake; it checks the text and the
 * numeric recipient before calling RequestApi.SendMail.
 */
using System.Collections.Generic;
using UnityEngine;
using Attributes;
using BattleModel;
using Equipment;

namespace App.GameFlags
{
	// 邮件面板: 奖励信件与普通信件一行一封 (点击奖励信件领取), 写信给另一角色 (对方的 world_id, 内容)
	public class lgMailMag : MonoBehaviour
	{
		public GameObject ItemPrefab;
		public UIGrid Grid;
		public UIInput MailTo;
		public UIInput MailText;
		public GameObject SendBt;
		public int read_time;		// 上次打开面板时最新信件的时间: 更新的信件算新邮件
		List<GameObject> list_item = new List<GameObject>();

		void Awake()
		{
			UIButtonMessage bt = SendBt.AddComponent<UIButtonMessage>();
			bt.target = gameObject;
			bt.functionName = "OnSend";
		}

		public void OpenUI()
		{
			DataLoader.Ins.a();
			ShowMails();
		}

		public void ShowMails()
		{
			ItemPrefab.SetActive(false);
			// Rows from the previous call are destroyed first, so reopening the panel never
			// duplicates entries.
			foreach (GameObject g in list_item)
			{
				Destroy(g);
			}
			list_item.Clear();
			List<MailData> mails = new List<MailData>(DataLoader.Ins.list_rewardMail);
			mails.AddRange(DataLoader.Ins.list_mail);
			foreach (MailData mail in mails)
			{
				// read_time only grows: it ends as the largest bornTime seen, including mails from
				// earlier calls.
				read_time = Mathf.Max(read_time, mail.bornTime);
				GameObject g = (GameObject)Instantiate(ItemPrefab);
				g.name = "Mail" + mail.id;
				g.transform.parent = Grid.transform;
				g.SetActive(true);
				list_item.Add(g);
				lgInfoItem item = g.GetComponent<lgInfoItem>();
				MailWithReward rwd = mail as MailWithReward;
				// Plain mails get an empty status label, while reward mails show claimed or
				// unclaimed text.
				item.SetShow(mail.title + " " + mail.sendHost, mail.describe, rwd == null ? string.Empty : rwd.is_open ? "已领取" : "领取");
				item.SetItemId(mail.id);
				if (rwd != null && !rwd.is_open)
				{
					item.SetChooseItemButtonCallBack(gameObject, "OnReceive");
				}
			}
			Grid.repositionNow = true;
			DataLoader.Ins.ShowNewCount();
		}

		void OnReceive(int[] info)
		{
			RequestApi.ReceiveMailReward(info[0]);
		}

		void OnSend(GameObject bt)
		{
			if (MailText.text == string.Empty)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab(App.Inventory.LocalizedStrings.Instance.SendEmptyContent, 0);
				return;
			}
			int to;
			// CheckNumber alone accepts any run of digits; TryParse also rejects values outside
			// int, such as "99999999999".
			if (!NoticeMsg.Ins.CheckNumber(MailTo.text) || !int.TryParse(MailTo.text, out to))
			{
				//只能输入数字
				NoticeMsg.Ins.CallNoticeMsg1Prefab("DT156", 0);
				return;
			}
			RequestApi.SendMail(to, MailText.text);
			// Only the text is cleared after sending, so the recipient stays filled in for another
			// message.
			MailText.text = string.Empty;
		}

		// 重新登录时关闭面板
		public void re_login_game()
		{
			gameObject.SetActive(false);
		}
	}
}
