using App.Inventory;

namespace Equipment
{
	// hallow 表一行 (神器). 字段格式:
	// proptype "属性id,数值;..." (+0 级数值, 每级增加 lvl_per 倍), lvlup_coin 每级金币, lvlup_item "资源id,数量;..." 每级材料, sell_coin 出售金币
	public class Artifact : ItemTemplate
	{
		public int lvl_limit;
		public string lvlup_coin = string.Empty;
		public string lvlup_item = string.Empty;
		public float lvl_per;
		public string proptype = string.Empty;
		public string sell_coin = string.Empty;
		public string quality_need = string.Empty;
		public int real_id;

		public Artifact()
		{
			icon = string.Empty;
		}

		public void A()
		{
			ParseFields();
		}
	}
}
