/*
 * Data row for a daily reward; A splits icon into atlas and sprite name.
 */
namespace App.GameFlags
{
	// daily_reward
	public class dayReward
	{
		public int id;
		public string title;
		public string description;
		public string icon;
		public string icon_atlas;
		public string icon_spriteName;
		public int type;
		public int required;
		public string target;
		public int reward_id;
		public int finish_need;

		// icon 为 "图集,图片"
		public void A()
		{
			string[] parts = icon.Split(',');
			// Only an exact two-part value is applied: "common,star" gives atlas common and sprite
			// star, and any other shape leaves both fields as they were.
			if (parts.Length == 2)
			{
				icon_atlas = parts[0];
				icon_spriteName = parts[1];
			}
		}
	}
}
