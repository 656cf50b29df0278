/*
 * Keeps the local lists of plain and reward mail, merges parsed mail into them by id, and updates
 * the mail panel and the unread badge on the main menu. The mail itself arrives through AddMails
 * and AddRewardMails, while the static handlers b, C and c react only to request outcomes. Refresh
 * and ShowNewCount need UIIndexPanelLogic and its mail button object. The badge is created on
 * first use and reused afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleModel;
using App.GameFlags;
using Equipment;
using Interface;
using UnityEngine;

namespace Attributes
{
	// 邮件: 信件列表 (推送 mail / mailRwd) 与邮箱请求的回调
	public class DataLoader
	{
		static DataLoader ins;
		public static DataLoader Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new DataLoader();
				}
				return ins;
			}
		}
		public static DataLoader Instance
		{
			get { return Ins; }
		}

		public const int MAIL_PAGE_NUM = 20;

		public bool is_init;
		public List<MailData> list_mail = new List<MailData>();
		public List<MailData> list_rewardMail = new List<MailData>();

		// 重新登录时清空
		public void A()
		{
			// Marks the mailbox as not yet loaded, so the next session starts over.
			is_init = false;
			list_mail.Clear();
			list_rewardMail.Clear();
		}

		// 请求邮箱: 从已有最新信件的时间开始
		public void a()
		{
			// Stays 0 when both lists are empty; e.g. bornTimes 50 and 80 across the two lists
			// send 80.
			int time = 0;
			for (int i = 0; i < list_mail.Count; i++)
			{
				time = Math.Max(time, list_mail[i].bornTime);
			}
			for (int i = 0; i < list_rewardMail.Count; i++)
			{
				time = Math.Max(time, list_rewardMail[i].bornTime);
			}
			RequestApi.RequestMailBox(time, 1, MAIL_PAGE_NUM);
		}

		public List<MailData> ParseMails(object data)
		{
			return ServerSyncHandlers.ParseMailList(data);
		}

		public List<MailData> ParseRewardMails(object data)
		{
			return ServerSyncHandlers.ParseMailWithReward(data);
		}

		public void AddMails(List<MailData> mails)
		{
			Merge(list_mail, mails);
			Refresh();
		}

		public void AddRewardMails(List<MailData> mails)
		{
			Merge(list_rewardMail, mails);
			Refresh();
		}

		GameObject notice;

		lgMailMag Mag()
		{
			return UIIndexPanelLogic.Ins.ActiveButtonControlObjList[(int)MenuButton.OpenMail].GetComponent<lgMailMag>();
		}

		// 邮件面板开着时重列信件, 并刷新新邮件数
		void Refresh()
		{
			if (UIIndexPanelLogic.Ins == null)
			{
				return;
			}
			// The mail panel is looked up by menu button index each time; its list is only rebuilt
			// while the panel is active, but the badge always updates.
			if (Mag().gameObject.activeInHierarchy)
			{
				Mag().ShowMails();
			}
			ShowNewCount();
		}

		// 主界面邮件按钮上的新邮件数: 未领取的奖励信件和上次打开邮件面板后到达的信件
		public void ShowNewCount()
		{
			if (notice == null)
			{
				// Instantiated once, attached to the menu's OpenMail object and kept in notice for
				// later counts.
				notice = (GameObject)UnityEngine.Object.Instantiate(UIIndexPanelLogic.Ins.NoticeNumberPreb);
				notice.GetComponent<NoticeNumber>().SetNoticePos(UIIndexPanelLogic.Ins.transform.Find("Menu/OpenMail").gameObject, 15);
			}
			int read_time = Mag().read_time;
			// Plain mail counts when newer than read_time, reward mail also while unopened; e.g.
			// read_time 100, plain mail at 90 and 120 and one opened reward mail at 80 give 1.
			// Every entry in list_rewardMail must be a MailWithReward or the cast throws.
			int n = list_mail.FindAll(m => m.bornTime > read_time).Count + list_rewardMail.FindAll(m => m.bornTime > read_time || !((MailWithReward)m).is_open).Count;
			notice.SetActive(n > 0);
			notice.GetComponent<NoticeNumber>().SetNoticeCount(n);
		}

		private static void Merge(List<MailData> list, List<MailData> mails)
		{
			for (int i = 0; i < mails.Count; i++)
			{
				// Removing any entry with the same id before adding keeps one copy per id, the
				// incoming one replacing the old and moving to the end.
				list.RemoveAll(m => m.id == mails[i].id);
				list.Add(mails[i]);
			}
		}

		// mail.mailBox: 信件随推送到达
		public static void b(int code, IDictionary data, ServerRequest req)
		{
			if (code == 0)
			{
				// Only sets is_init; the lists are not touched here.
				Ins.is_init = true;
			}
		}

		// mail.receiveReward: 奖励随推送到达, 标记信件已领取
		public static void C(int code, IDictionary data, ServerRequest req)
		{
			if (code != 0)
			{
				return;
			}
			// The mail id is read back from the request parameter, so req.P must hold just that
			// id.
			int id = Convert.ToInt32(req.P);
			for (int i = 0; i < Ins.list_rewardMail.Count; i++)
			{
				MailWithReward mail = Ins.list_rewardMail[i] as MailWithReward;
				if (mail != null && mail.id == id)
				{
					// Only matching MailWithReward entries are flagged; the badge then stops
					// counting that mail unless it is newer than read_time.
					mail.is_open = true;
				}
			}
			Ins.Refresh();
		}

		// mail.sendMail: 失败时提示 ML<code> (1 没有该玩家)
		public static void c(int code, IDictionary data, ServerRequest req)
		{
			if (code != 0)
			{
				NoticeMsg.Ins.CallNoticeMsg1Prefab("ML" + code);
			}
		}
	}
}
