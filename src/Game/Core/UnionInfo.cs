using UnityEngine;

namespace Game.Core{
//工会
public class UnionInfo{
	public int Id=10000;
	public string name;
	public int icon_id;
	public UnionIcon Icon;
	public string declaration;
	public int lvl;
	public UnionCondition condition=new UnionCondition();
	//创建条件
	//0:免费	1:元宝 2:道具
	//创建参数
	//0:免费   元宝数量   道具ID
	public int maxCount;
	//当前成员数量
	public int curCount;

	/// <summary>
	/// Stores the id and caches the icon from UnionIconManager so the two stay in step.
	/// </summary>
	public void SetIcon(int _iconID){
		icon_id=_iconID;
		Icon=UnionIconManager.Instance.GetIcon(icon_id);
	}
}
}
