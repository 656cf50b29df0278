/*
 * Lazily created singleton mapping text keys to localized strings; the A overloads add and read
 * entries, and B reloads the shared LocalizedStrings once the table has content.
 */
using System.Collections.Generic;

namespace App.Inventory
{
	// 多国语言表 (Multiplex_Language: key, text)
	public class LanguageManager
	{
		static LanguageManager ins;
		public static LanguageManager Ins
		{
			get
			{
				if (ins == null)
				{
					ins = new LanguageManager();
				}
				return ins;
			}
		}

		Dictionary<string, string> dic_text = new Dictionary<string, string>();

		public void start()
		{
		}

		public void A(string key, string text)
		{
			dic_text[key] = text;
		}

		public string A(string key)
		{
			return Get(key);
		}

		public string Get(string key)
		{
			string text;
			if (key != null && dic_text.TryGetValue(key, out text))
			{
				return text;
			}
			// A null or unknown key falls back to the key itself, so missing entries show as their
			// raw key.
			return key;
		}

		// 语言表读入后刷新文字
		public void B()
		{
			// Reloading is skipped while the table is empty.
			if (dic_text.Count > 0)
			{
				LocalizedStrings.Instance.LoadStrings();
			}
		}

		// 每帧调用
		public void a()
		{
		}
	}
}
