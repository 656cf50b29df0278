/*
 * Declares the integer-backed enums for UI triggers, game-flow state and server status codes,
 * split across three namespaces. None of them has behavior of its own. Renumbering a member that
 * has an explicit value changes which member any stored or transmitted int maps to.
 */
namespace App.UiTriggers
{
	//按钮触发类型
	public enum ButtonTrigger : int
	{
		OnClick = 0, //被单击时
		OnHover = 1, //hover移上时
		OnPress = 2, //按下和放开时
		OnHoverTrue = 3, //hover移上时（只有移动到上方才触发）
		OnHoverFalse = 4, //hover移上时（只有当从上方移开才触发）
		OnPressTrue = 5, //按下时
		OnPressFalse = 6, //放开时
		OnActivate = 7, //在选中按下+抬起时
		OnActivateTrue = 8, //在选中时（按下）
		OnActivateFalse = 9, //在选中时（抬起）
		OnDoubleClick = 10, //被双击时
		OnSelect = 11, //选中触发按下和抬起
		OnSelectTrue = 12, //选择时
		OnSelectFalse = 13, //取消时
	};

	/// <summary>
	/// Reverse and Forward have opposite signs around Toggle, so a direction can be negated or
	/// compared with zero.
	/// </summary>
	public enum PlayDirection : int
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,	
	};

	/// <summary>
	/// Uses the same -1/0/1 layout as PlayDirection: -1 lines up with Reverse and 1 with Forward.
	/// </summary>
	public enum DisableMode : int
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	};

	public enum ActivationMode : int
	{
		DoNothing = 0,
		EnableThenPlay = 1,	
	};
}

namespace App.GameFlags
{
	public enum DecomposeKind
	{
		EquipDecompose,
		BabyDecompose,
	};

	public enum ChallengeType {
		none,
		Sta,
		JYFuben,
		JJC,
	};

	public enum HdUiState : int
	{
		Ui_null = 0,
		ChooseHd = 1,
		OneHdUI = 2,
	 	UpHdUI = 3,
	};

	public enum EntryPlace : int
	{
		ep_main = 0,
		ep_fight = 1,    
	}; 

	public enum DataSourceMode : int
	{
		ds_normal = 0,
		ds_debug = 1,
	};

	public enum FingerStage : int
	{
		fs_none = 0,
		fs_press = 1,
		fs_move = 2,
		fs_up = 3,
	};
	/// <summary>
	/// Shares the names fs_none and fs_up with FingerStage, but fs_up is 1 here and 3 there, so the
	/// two enums must not be converted through their int values.
	/// </summary>
	public enum SwipeStage : int
	{
		fs_none = 0,
		fs_up = 1,
		fs_down = 2,
	};

	public enum EventTriggerId : int
	{
		eti_none = 0,
		eti_me_skill_2_open = 1,
		eti_me_skill_3_open = 2,
		eti_me_skill_4_open = 3,
		eti_me_baby_2_open = 4,
		eti_me_baby_3_open = 5,
		eti_me_baby_4_open = 6,
		eti_main_suicheng = 7,
		eti_main_wenzhang = 8,
		eti_main_baoguo = 9,
		eti_main_shangcheng = 10,
		eti_main_yingdi = 11,
		/// <summary>
		/// Values jump from 11 to 21; nothing is defined for 12 through 20.
		/// </summary>
		eti_fight_zhangyi = 21,
		eti_fight_jiaoduchang = 22,
		eti_fight_jjc = 23,
		eti_fight_huodong = 24,
		eti_fight_shaodang = 25,
		/// <summary>
		/// These members have no explicit values, so they continue after 25: eti_me_skill_1_open is
		/// 26 and eti_zhujifenlu_1_open is 33.
		/// </summary>
		eti_me_skill_1_open, eti_baoguo_1_open, eti_wenzhang_1_open, eti_shangcheng_1_open, eti_yindi_1_open, eti_zhanyi_1_open, eti_jiaoduchang_1_open, eti_zhujifenlu_1_open,
	};
	public enum MessageTipType : int
	{
		MT_Normal = 1,
		MT_Pop = 2,
	};

	public enum EventTriggerType : int
	{
		ett_me_lvl = 0, //我的属性等级提升
		ett_map = 1, //地图
	};
	public enum GuideTargetType : int
	{
		lgt_none = 0,
		lgt_suicheng = 1,
		lgt_item = 2,
		lgt_res = 3,
		lgt_wenzhang = 4,
	};
}

namespace App.ServerConfig
{
	public enum StatusEffect : int
	{
		/// <summary>
		/// st_null (0) and st_none (1) are different codes; a default-initialized StatusEffect
		/// field holds st_null.
		/// </summary>
		st_null = 0,
		st_none = 1,
		st_stun = 2,
		st_silent = 3,
		st_forbid_move = 4,
		st_changce_model = 5,
		st_reflect_attack = 6,
		st_bianlong = 7, //变龙状态
		st_reflect_addBuff = 8, //反弹buff
		st_noControl = 9,
		st_hurtResist = 10,
		st_immunization = 11,
		st_damage_up = 12,
		st_conditionBuff = 13,
		st_stack = 14, //叠加buffer层数
		st_sleep = 15, //沉睡，免疫一切buffer

	    st_damage_immunization = 16, //免疫伤害
	    st_prop_add_onTime = 17,//增加属性一定时间
	    st_skill_noControl = 18,//技能免控制
	};
}
