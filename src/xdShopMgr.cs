/*
 * A Unity panel that lists one mall kind's goods and the recharge items, and sends buy, refresh
 * and recharge requests. Awake wires each tab child, named after a MallKind from SmallMall to
 * YuanzhengMall, and the refresh button to this object by UIButtonMessage. showShop activates the
 * panel, asks for the shop data, and rebuilds the rows. ShowGoods clears the old rows, reads the
 * pushed store entry for the current kind, matches each entry against CategoryManager's mall list,
 * and clones ItemPrefab for it. The buy and refresh handlers only start loading and send a
 * request; they do not redraw the rows themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using App.GameFlags;
using App.Inventory;
using BattleModel;
using Battle;
using Equipment;

//商店面板: 页签为各 MallKind (按钮名同 MallKind), 本店商品 (store 推送) 与充值项 (recharge 表)
public class xdShopMgr : MonoBehaviour
{
	public static xdShopMgr inst;
	public static xdShopMgr Inst { get { return inst; } }

	public bool NowOpen;
	public MallKind kind = MallKind.SmallMall;
	public GameObject ItemPrefab;		//一行: lgInfoItem
	public UIGrid Grid;					//商品
	public UIGrid RechargeGrid;			//充值项
	public UILabel ziyuanLb;			//本店货币
	public UILabel VipLb;				//VIP 与月卡
	public GameObject RefreshBt;
	List<GameObject> list_item = new List<GameObject>();

	void Awake()
	{
		inst = this;
		// The loop needs consecutive MallKind values with a child of each exact name; a missing
		// child makes Find return null and the .gameObject access throw.
		for (MallKind k = MallKind.SmallMall; k <= MallKind.YuanzhengMall; k++)
		{
			Button(transform.Find(k.ToString()).gameObject, "OnMallTab");
		}
		Button(RefreshBt, "OnRefresh");
	}

	/// <summary>
	/// A click sends the named message to this panel, so fun must match a method name here exactly.
	/// </summary>
	void Button(GameObject bt, string fun)
	{
		UIButtonMessage msg = bt.AddComponent<UIButtonMessage>();
		msg.target = gameObject;
		msg.functionName = fun;
	}

	void OnDestroy()
	{
		if (inst == this)
		{
			inst = null;
		}
	}

	public void showShop(bool show)
	{
		NowOpen = show;
		gameObject.SetActive(show);
		if (show)
		{
			RequestApi.InitShop();
			ShowGoods();
		}
	}

	//本店商品一行一个 (名字x数量, 价格, 可买次数), 点击购买; 充值项一行一个, 点击向平台下单
	public void ShowGoods()
	{
		// The template stays hidden; AddItem activates each clone.
		ItemPrefab.SetActive(false);
		foreach (GameObject g in list_item)
		{
			Destroy(g);
		}
		list_item.Clear();
		// The store is keyed by the kind's number as text, so a kind of value 2 reads store["2"].
		// With no store or key, goods is empty and only the recharge rows appear.
		IDictionary shop = ChatService.Ins.store == null ? null : ChatService.Ins.store[((int)kind).ToString()] as IDictionary;
		IList goods = shop == null ? new ArrayList() : (IList)shop["goods"];
		for (int i = 0; i < goods.Count; i++)
		{
			IDictionary g = (IDictionary)goods[i];
			// An id missing from list_mall gives null, and the next line then throws.
			MallInfo info = CategoryManager.Ins.list_mall.Find(m => m.id == System.Convert.ToInt32(g["id"]));
			// The row id is the position i in the pushed list, and OnBuy sends it as the store
			// slot rather than the mall id.
			AddItem(Grid, "Goods" + i, i, "OnBuy").SetShow(Name(info.content_id) + "x" + info.goods_count,
				info.neet_qtt + Name(info.need_id), System.Convert.ToString(g["left"]));
		}
		foreach (ShopItem item in CategoryManager.Ins.dic_shop_item.Values)
		{
			AddItem(RechargeGrid, "Recharge" + item.id, item.id, "OnRecharge").SetShow(item.name, item.renmingbi.ToString());
		}
		Grid.repositionNow = true;
		RechargeGrid.repositionNow = true;
		UpdataziyuanLb();
	}

	lgInfoItem AddItem(UIGrid grid, string name, int id, string fun)
	{
		// Every clone goes into list_item so the next ShowGoods destroys it.
		GameObject g = (GameObject)Instantiate(ItemPrefab);
		g.name = name;
		g.transform.parent = grid.transform;
		g.SetActive(true);
		list_item.Add(g);
		lgInfoItem item = g.GetComponent<lgInfoItem>();
		item.SetItemId(id);
		item.SetChooseItemButtonCallBack(gameObject, fun);
		return item;
	}

	//货币与资源 (1-9, 5000 起) 或道具的名字
	static string Name(int id)
	{
		bool isItem = id > (int)ItemTypes.ResourceItemId.ii_yz_coin && id < (int)ItemTypes.ResourceItemId.item_resource_begin_id;
		return isItem ? ItemCatalog.Instance.GetItem(id).name : ItemCatalog.Instance.GetResource(id).name;
	}

	//刷新资源数 (本店所用货币, 钻石, VIP, 月卡) 显示
	public void UpdataziyuanLb()
	{
		App.Babies.MainRole me = PlayerManager.Ins.theMe;
		string text = string.Empty;
		// Each currency is shown once; three goods priced in the same need_id give one entry.
		List<int> used = new List<int>();
		foreach (MallInfo info in CategoryManager.Ins.list_mall)
		{
			if (info.type == (int)kind && !used.Contains(info.need_id))
			{
				used.Add(info.need_id);
				text += Name(info.need_id) + me.GetResourceValue(info.need_id) + " ";
			}
		}
		ziyuanLb.text = text;
		// The month card name and days are added only while yk_days is above 0.
		VipLb.text = "VIP" + me.VipLevel + " " + Name((int)ItemTypes.ResourceItemId.ii_diamond) + me.diamond + (ChatService.Ins.yk_days > 0 ? " " + CategoryManager.Ins.GetShopItem(ChatService.Ins.yk_id).name + ChatService.Ins.yk_days : string.Empty);
	}

	void OnMallTab(GameObject bt)
	{
		// The button's name must equal a MallKind name, which the Awake loop ensures.
		kind = (MallKind)System.Enum.Parse(typeof(MallKind), bt.name);
		ShowGoods();
	}

	void OnRefresh(GameObject bt)
	{
		Loading.Ins.StartLoading();
		RequestApi.RefreshStore((int)kind);
	}

	void OnBuy(int[] id)
	{
		Loading.Ins.StartLoading();
		RequestApi.BuyStoreGoods((int)kind, id[0]);
	}

	void OnRecharge(int[] id)
	{
		PayOrderManager.Ins.A(CategoryManager.Ins.GetShopItem(id[0]));
	}

	//重新登录时关闭面板
	public void re_login_game()
	{
		NowOpen = false;
		gameObject.SetActive(false);
	}
}
