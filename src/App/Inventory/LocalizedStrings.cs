/*
 * Holds the game's interface texts, sprite and atlas names and a few fixed numbers as public
 * fields that start with Chinese defaults, all reached through the lazily created Instance.
 * LoadStrings replaces most text fields with values from LanguageManager.Ins, mostly looked up
 * under keys spelled like the field. Comma-joined lists are split into the existing arrays here
 * and into static arrays of DescriptionTables and QualityConfig. Fields it never assigns keep
 * their defaults. The remaining methods read this shared state or the game's managers to build
 * display text: Chinese numerals, comma-grouped numbers, training tips loaded on first use from a
 * text resource, and glyph checks against a bitmap font. Others create digit sprites and convert
 * the server's epoch-second world time into local DateTime values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BattleModel;
using Equipment;
using App.GameFlags;

namespace App.Inventory
{
    /// <summary>
    /// Every text field is public and mutable, and LoadStrings reassigns it in place, so a string a
    /// caller copied before LoadStrings ran keeps the old default. Arrays are filled entry by entry
    /// instead of being replaced, so any held reference to an array sees the loaded entries and the
    /// array lengths never change.
    /// </summary>
    public class LocalizedStrings
    {
        /// <summary>
        /// The values here are shown until LoadStrings runs. Most text fields it reaches are read
        /// under a key with the same spelling as the field name.
        /// </summary>
        public string str_Null = "无";
        public string str_cishu = "次";
        public string str_NoOpenTip = "功能尚未开放,敬请期待!";
        /// <summary>
        /// str_shengjicolor is never reassigned by LoadStrings. Like the other bracketed hex values
        /// in this class, it opens a color tag that UI_ColorEnd closes.
        /// </summary>
        public string str_shengjicolor = "[F5770A]";
        public string str_shengjizhi = "升级至Lv.";
        public string str_cixiaohao = "次，消耗";
        public string str_tili = "体力";
        public string str_xiaohaotili = "消耗所有体力";
        public string str_Duchongzhi = "挑战次数不足\n是否重置?";
        public string str_TipYuekagongneng = "此功能为月卡功能\n是否前往购买月卡?";
        public string str_VipSaodang = "此功能为Vip1功能\n是否前往充值?";
        public string str_saodang = "扫";
        public string str_reflash = "刷新";
        public string str_noSaodang = "重置";
        public string str_BuyTili = "购买体力";
        public string str_BuyDiamand = "钻石不足,是否前往购买钻石?";
        public string str_LimitBuy = "今日限购：";
        public string str_StaReconver = " 5分钟";
        public string str_Common = "普 通";
        public string str_Elit = "精 英";
        public string str_Laba = "喇叭不足,是否前往购买?";
        public string UI_Employ_NoFriend = "添加好友可免费支援";
        public string UI_Employ_NoUseFriend = "全部好友支援完毕";
        public string UI_Employ_E = "佣兵";
        public string UI_Employ_F = "好友";
        public string UI_Employ_zhiyuan = "支援";
        public string UI_Employ_Gold = "金币";
        public string yz_can_not_up = "人数已满，无法上阵";
        public string yz_can_not_up_by_dead = "存在阵亡角色，无法上阵";
        public string yz_can_not_up_by_captain = "请设置队长，否则无法上阵";
        public string yz_can_not_battle = "人数不足，无法战斗";
        public string yz_can_not_up_by_rangeOut = "已达当前等级出战人数上限";
        public string yz_Title = "20级以上英雄可上阵";
        /// <summary>
        /// Starts empty and gets text only when LoadStrings assigns it.
        /// </summary>
        public string UI_DU_NeedAP = string.Empty;
        public string UI_DU_CombatValue = "战斗力:";
        /// <summary>
        /// LoadStrings overwrites this array from one comma-joined value, so the localized list
        /// must keep this order. The array stays at five entries: a shorter list leaves the
        /// remaining defaults in place, and a longer one cannot fit.
        /// </summary>
        public string[] UI_DU_MapType = new string[] { "限时清怪~", "生存!!", "干掉BOSS !", "Kill头领", "活动" };
        /// <summary>
        /// UI_DU_NeedLv and the three punctuation fields below are not reassigned by LoadStrings,
        /// so they read the same in every language.
        /// </summary>
        public string UI_DU_NeedLv = "Lv.";
        /// <summary>
        /// Four reward labels, reloaded by LoadStrings from a comma-joined value under the same
        /// length rule as UI_DU_MapType.
        /// </summary>
        public string[] UI_DU_MapReward = new string[] { "矿石", "卷轴", "符文", "道具" };
        public string UI_DU_Add = "+"; //加倍
        public string UI_DU_Comma = ",";//逗号
        public string UI_DU_Period = "。";//句号
        /// <summary>
        /// normaCamplTitle, hasCaptain, noRole and the yz_ messages above are not reassigned by
        /// LoadStrings.
        /// </summary>
        public string normaCamplTitle = "请选择出战英雄";//左边提示文字 
        public string hasCaptain = "该角色已为队长";
        public string noRole = "没有可设置队长的英雄";
        public string UI_di = "第";  //和章同时使用
        public string UI_zhang = "章";
        /// <summary>
        /// Entry n is the numeral for n, from zero through ten. ToChineseNumeral reads entry 10 as
        /// the tens marker, so a localized list must keep all eleven numerals in this order.
        /// </summary>
        public string[] UI_dashuzi = new string[] { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
        /// <summary>
        /// Six quality names at indices 0 to 5. UI_QualityFrontColor holds the matching color tag
        /// at the same index, and only the names are reloaded.
        /// </summary>
        public string[] UI_QualityName = new string[] { "白", "绿", "蓝", "紫", "橙", "金" };
        public string[] UI_QualityFrontColor = new string[] {"[F1F1F1]", "[6DCC3D]", "[3078F1]", "[984AE7]", "[F4770A]", "[F4CD0A]" };
        /// <summary>
        /// Fixed color tags, each meant to be closed with UI_ColorEnd. LoadStrings leaves all of
        /// them unchanged.
        /// </summary>
        public string UI_GreenColor = "[6DCC3D]";
        public string UI_RedColor = "[E61717]";
        public string UI_GrayColor = "[9C9C9C]";
        public string UI_DeaultColor = "[FFFFFF]";
        public string UI_ZIColor = "[984AE7]";
        public string UI_ColorEnd = "[-]";
        /// <summary>
        /// LoadStrings leaves this int and every other int field of the class unchanged.
        /// </summary>
        public int EliteDuOpenNeed = 3;
        public string UI_Skill_miao = "秒";
        public string UI_Skill_cooldown = "冷却时间: ";
        public string UI_Skill_zhudong = "(主动技能)";
        public string UI_Skill_beidong = "(被动技能)";
        public string UI_Skill_spelllength = "施法距离: ";
        /// <summary>
        /// Eighteen stat labels, overwritten by LoadStrings from one comma-joined value. The
        /// localized list must keep the same order and may hold at most eighteen entries.
        /// </summary>
        public string[] UI_HeroInfo = new string[] {"生命", "攻击", "物防", "魔防", "力量", "智力", "敏捷", "耐力", "攻击速度", "移动速度", "生命恢复", "闪避等级", "暴击等级", "暴击伤害",
        "物防穿透", "魔防穿透","等级","法术"};
        //武将信息
        public string[] UI_Quality_to_des = new string[] { string.Empty, "[f2f2f2]白色[-]", "[6DCC3D]绿色[-]", "[3078F1]蓝色[-]", "[984AE7]紫色[-]", "[F4770A]橙色[-]", "[F4CD0A]金色[-]" };
        /// <summary>
        /// The race labels end with an empty entry, and the quality descriptions just above keep
        /// index 0 empty. A localized list keeps those slots empty only when it has the matching
        /// leading or trailing comma. errorRace itself is never reloaded.
        /// </summary>
        public string[] UI_RoleRace_to_des = new string[] { "中立", "人族", "兽族", "精灵", "亡灵", "恶魔", "龙族", string.Empty };
        public string errorRace = "错误的种族";
        /// <summary>
        /// Index 0 and the last index are empty, leaving the six job labels at indices 1 to 6.
        /// </summary>
        public string[] UI_RoleJob_to_des = new string[] { string.Empty, "战士", "法师", "射手", "刺客", "护卫", "辅助", string.Empty };
        public string Level = "级";
        /// <summary>
        /// Holds a {0} placeholder for string.Format, as do lvl_skill_can_not_open_des,
        /// baby_open_me_lvl, SLRaceLimit, s_ex_gain_coin, s_ex_gain_soul and several union and chat
        /// limits. UnionQuit takes both {0} and {1}.
        /// </summary>
        public string qua_skill_can_not_open_des = "{0}[9c9c9c]品质时解锁[-]";
        public string lvl_skill_can_not_open_des = "{0}等级时解锁";
        public string baby_open_me_lvl = "该位置在主角{0}级时开放";
        /// <summary>
        /// LoadStrings resets Percent to this same literal instead of looking it up.
        /// </summary>
        public string Percent = "%";
        public string PowerTip = "提示：每隔5分钟恢复体力值1点";
        //进阶界面
        public string babytitle = "献 祭";
        public string babySysTitle = "献祭后英雄将永久消失,并获得奖励";
        public string babyButtonTitle = "献 祭";
        public string Equiptitle = "分 解";
        public string EquipSysTitle = "圣器部件可以分解为同品质的圣器精华";
        public string EquipButtonTitle = "分 解";
        public string SM = "伙伴";
        public string JN = "技能";
        public string JS = "介绍";
        public string Fightzhengrong = "当前阵容";
        public string goFight = "请选择位置";
        //培养系统
        public string TrainTipFileName = "TrainTip";
        /// <summary>
        /// Training tips keyed by ID. GetTrainTip fills this on its first call from the text asset
        /// at Settings/ plus TrainTipFileName. init_Ok records only that a load was attempted, not
        /// that it found the asset or read every line.
        /// </summary>
        private Dictionary<int, string> Train_TipDic = new Dictionary<int, string>();
        private bool init_Ok = false;

        //RoleView
        public string KuoChong_Friend = "扩 充";
        public string Good_Friend = "好友";
        public string PlayerPaiming = "玩家排名";
        public string TestPlayer = "测试玩家";
        public string Paiming = "排名";
        public string Max_Level = "已达到最高等级";
        public string ZaiChongzhi = "再充";
        public string ComeBe = "即可成为";
        public string relaxt = "休  息";
        public string Call = "召  唤";
        public string Card_Fight = "上 阵";
        public string NothaveGet = "尚未获得";
        /// <summary>
        /// RefreshTime, SLHelpSting and several help texts carry inline color tags and \n breaks.
        /// LoadStrings replaces each one whole, so a localized value supplies its own tags.
        /// </summary>
        public string RefreshTime = "每日[f2f2f2]22[-]点结算";
        public string revenge_CD = "您的挑战时间还在CD中";
        public string ReCd = "是否重置CD时间";
        public string HdHelpSting = "圣器可以提升队伍中所有成员的战斗属性，大幅提高队伍战斗力；\n集齐整套圣器后可激活圣器技能；\n每套圣器的圣器特技都各不一样，合理的使用这些技能，能在战斗中达到扭转乾坤。\n";
        public string HdNeedMoney = "消耗金币：";
        public string SLHelpSting = "玩法说明：\n操控队伍迎击各个入口处进攻的敌人，保护世界树不被摧毁；\n坚持到最后，击败关底BOSS，赢取战役奖励。\n每日[f2f2f2]24[-]点重置挑战次数。\n\n胜利条件：消灭所有敌人；世界树生存。\n\n失败条件：我方队员全灭或世界树被毁；";
        public string SLRaceLimit = "队伍中只能上阵{0}英雄";
        public string BattleString = "玩法简介：角斗场为玩家之间比武之用，将根据玩家等级自动分配到相应的区域。每日免费5次，退出不扣次数。\n普通奖励：战斗结束后，会获得一定的荣誉和金币；\n连胜奖励：战斗胜利时会累积胜利次数，连胜每满3次，将得到相应的奖励。";
        public string Map_Opne = "(开启)";
        public string Map_Close = "(未开启)";
        public string s_SomeDays = "天前";
        public string s_SomeHours = "小时前";
        public string s_SomeMinutes = "分钟前";
        public string s_Award = "领  取";
        public string s_NoAward = "未领取";
        public string s_Reply = "回  复";
        public string s_Send = "发  送";
        public string s_Enter = "确  定";
        public string s_SendPlayer = "发件人：";
        public string s_ReplyPlayer = "收件人：";
        public string s_System = "公告";
        public string s_Reward = "奖励";
        public string s_Content = "留言";
        public string s_ex_gain_coin = "召唤额外获得{0}个金币";
        public string s_ex_gain_soul = "召唤额外获得{0}个万能战魂";
        public string s_GetShen = "恭喜你获得";
        public string s_GetNvShen = "恭喜你获得了一个新";
        public string s_tishengzhi = "提升至";
        public string s_xing = "星";
        public string s_suicong = "英雄!";
        public string s_GetNvShenSoul = "恭喜你获得";
        public string s_zhuahuachenghun = "英雄！重复英雄转化为战魂";
        public string s_ge = "个";
        public string can_use_soul = "可用万能:";
        public string soul_number = "战魂数量:";
        public string you_fight = "你对";
        public string you_fight_to = "发起挑战，你";
        public string you_win = "获胜了";
        public string you_lose = "战败了";
        public string fight_to_you = "对你发起挑战，你";
        public string position_down = "排名降至第";
        public string position_nochange = "排名不变";
        public string position_up = "排名升至第";
        public string wei = "位";
        public string sheng = "胜";
        public string coin = "金币";
        public string merit = "征服";
        public string repute = "荣誉";
        public string exp = "经验";
        public string diamand = "钻石";
        public string soul = "战魂";
        public string sta = "体力";
        public string Bag = "是否扩充包裹";
        public string BagNumber = "格数?";
        public string Bag_Use = "使    用";
        public string Bag_Sell = "出    售";
        /// <summary>
        /// The sprite and atlas names from here through TheMeBG are resource identifiers rather
        /// than display text, and LoadStrings leaves them alone.
        /// </summary>
        public string StarGray = "UI_JM_Index_IMG_GrayStar";
        public string StarYellow = "UI_JM_Index_IMG_YellowStar";
        public string Fighter = "UI_Icon_Headpic_Hero0_M";
        public string Shoter = "UI_Icon_Headpic_Hero2_F";
        public string Wizar = "UI_Icon_Headpic_Hero1_M";
        public string FighterBig = "UI_Icon_Headpic_Hero0_M_Big";
        public string ShoterBig = "UI_Icon_Headpic_Hero2_F_Big";
        public string WizarBig = "UI_Icon_Headpic_Hero1_M_Big";
        public string CardAtlas = "UI_JM_HeroList";
        public string GodBG = "UI_JM_HeroList_BG_Boss";
        public string MonsterBG = "UI_JM_HeroList_BG_NPC";
        public string TheMeBG = "UI_JM_HeroList_BG_Boss";
        /// <summary>
        /// ReplaceStr is a single fixed character that LoadStrings never reassigns.
        /// </summary>
        public string ReplaceStr = "口";
        /// <summary>
        /// Fixed numbers that no method in this class changes.
        /// </summary>
        public int zhiyuanOpenlvl = 8;
        public int huanyinzhanhunID = 6001;
        public int shourenzhifuzhanhunID = 7024;
        public int shourenzhifuID = 102;
        public int baisujuanzhouID = 5005;
        public int lvsejuanzhouID = 5006;
        public int lansejinglinID = 5233;
        public int shenmingwenzhangID = 1001;
        public int playerIniPosId = 901;
        public int PkplayerIniPosId = 902;
        public string shenyucishu = "今日剩余次数:";
        public string OpenLvl = "级开放";
        public string Nocishu = "今日次数已用完";
        public string meizhou = "每周";
        public string kaifang = "开放";
        public string dunhao = "、";
        /// <summary>
        /// Seven weekday names. The first entry is Sunday, matching the numbering of
        /// System.DayOfWeek, so (int)DayOfWeek can index this array; LoadStrings must keep that
        /// order.
        /// </summary>
        public string[] xingqi = new string[] { "日", "一", "二", "三", "四", "五", "六" };
        public string zanweikaifang = "暂未开放";
        public string meitiankaifang = "每日开放";
        /// <summary>
        /// Two fixed five-entry ID arrays that LoadStrings does not touch.
        /// </summary>
        public int[] HeroExpCard = new int[] { 1050, 1051, 1052, 1053, 1054 };
        public int[] ExpCard = new int[] { 1040, 1041, 1042, 1043, 1044 };

        public string s_youxiaoqi = "有效期剩余";
        public string s_tian = "天";
        public string s_jikaifang = "级开放";
        public string s_guanbishijian = "商店关闭时间:";
        public string s_shuaxinshijian = "商店刷新时间:";
        public string s_shenyu = "剩余 ";
        public string s_xiaoshi = " 小时";
        public string s_shuaxingxiaohao = "刷新本店货品\n（今日已刷新 ";
        public string s_shuaxingcishu = " 次）";
        public string s_findbigmall = "恭喜\n你发现了神秘商店，要不要去看一下？";
        public string Position1 = "通关普通、精英副本成就奖励";
        public string Position2 = "可使用角斗场荣誉点数兑换";
        public string Position3 = "角斗场连胜获得";
        public string Position4 = "可使用竞技场征服点数兑换";
        public string Position5 = "充值奖励中获得";
        public string Position6 = "普通召唤中获得";
        public string Position7 = "英雄召唤中获得";
        public string Position8 = "可使用公会币兑换";
        public string Position9 = "远征获得";
        /// <summary>
        /// Both month-card help texts embed their own colors, numbers and line breaks, and
        /// LoadStrings replaces them as whole strings.
        /// </summary>
        public string yekaHelp1 = "[ffc84b]充值[-] [f2f2f2]30[-][ffc84b] 元即可成为尊贵的月卡用户，享受以下特权：[-]";
        public string yekaHelp2 = "[fbdc9d]1.每日上线可领取 [f2f2f2]100[-] 钻石\n2.月卡用户每日扫荡次数无限制\n3.解锁关卡连续扫荡功能\n4.解锁刷新精英关卡挑战次数功能[-]\n";
        public string Vip = "特权";
        public string Chongzhi = "充值";
        public string TrainTheme = "点击使用经验卡";
        public string TrainBaby = "长按快速使用经验药";

        public string AllType = "全部";
        public string JLingType = "精灵";
        public string SZhuType = "兽族";
        public string RLeiType = "人族";
        public string WLingType = "亡灵";
        public string TShuType = "特殊";
        public string NotCombat = "(未上阵)";
        public string HaveCombat = "(已上阵)";
        public string NotGet = "(未获得)";
        /// <summary>
        /// The race atlas and sprite names and the four arena error texts that follow are never
        /// reassigned by LoadStrings.
        /// </summary>
        public string RaceAtlas = "UI_Icon_Race";
        public string RaceJL = "UI_Icon_Race_Elf";
        public string RaceSZ = "UI_Icon_Race_Orc";
        public string RaceRL = "UI_Icon_Race_Human";
        public string RaceWL = "UI_Icon_Race_Undead";
        public string RaceTS = "UI_Icon_Race_Demon";
        public string errorJJC_Baby = "建竞技场宝宝失败ID: ";
        public string JJC_Over_Error = "竞技场结束错误";
        public string Refalsh_JJC_Error = "刷新竞技场错误";
        public string JJC_Init_Error = "竞技场初始化错误";
        //公会相关
        public string UnionCreateLvlLimit = "主角等级不满{0}级无法创建";
        public string UnionLvlLimit = "需要主角等级";
        public string UnionHuizhang = "会长";
        public string UnionZhanglao = "长老";
        public string UnionChengyuan = "成员";
        /// <summary>
        /// Three labels that LoadStrings overwrites from a comma-joined value under the CheckTitle
        /// key.
        /// </summary>
        public string[] CheckTitle = new string[] { "无限制", "设置等级", "拒绝加入" };
        public string UnionEmpty = "无";
        public string UnionName = "公会";
        public string UnionJoinSuccess = "您已成功加入公会";
        public string UnionCreateSuccess = "您已成功创建公会";
        public string UnionID = "公会ID：";
        public string UnionBossNoReflash = "无";
        public string UnionSetOldMember = "设为长老";
        public string UnionCancelOldMember = "撤销长老";
        public string UnionSetUnionLeader = "设为会长";
        public string UnionKickMember = "踢出公会";
        public string UnionNameLimit = "请输入6个字以内";
        public string UnionWordLimit = "请输入30字以内 (可选)";
        public string UnionChangeWordLimit = "请输入30字以内";
        public string UnionSearchLimit = "请输入公会ID";
        public string UnionNowLimitTime = "退出公会之后{0}小时内无法加入该公会";
        public string UnionNextLimitTime = "退出公会之后{0}小时内无法加入新公会";
        /// <summary>
        /// Needs two format arguments, {0} for one wait and {1} for the other. A localized value
        /// has to use both placeholders in the order the caller passes them.
        /// </summary>
        public string UnionQuit = "退出公会之后{0}小时内无法加入该公会，{1}小时内无法加入新公会，并且[E61717]公会币减半[-]，是否退出？";
        public string UnionCreate = "是否创建公会？";
        public string UnioncAddFunbTimeLine1 = "贡献钻石为全体会员增加1次副本挑战次数";
        public string UnioncAddFunbTimeLine2 = "（每人每日仅有1次贡献机会，贡献后其他会员将无法贡献）";
        public string UnionIsSetUnionLeader = "确定将会长之位传位给他人？ ";
        public string UnionBossHeadAtlas = "UI_Icon_Headpic_Boss";
        public string UnionBossHeadSprite = "UI_Icon_Headpic_Boss200";
        public string UnionJoinLvlLimit = "未满{0}级无法加入任何公会";
        public string UnionIsEmpty = "暂时没有可以加入的公会";
        public string UnionNameIsEmpty = "公会名称不能为空";
        public string UnionNameIsUesd = "公会名重复";
        public string UnionQuitSuccess = "您已退出公会";
        public string UnionAddFubenTime = "所有公会成员的挑战次数都已增加";
        public string UNionAddFubenTimeIsEmpty = "今日增加副本次数已用完";
        public string UnionLikeGodSuccess = "膜拜成功,获得体力值";
        public string UnionKickSomeOneSuccess = "您已被踢出公会";
        public string UnionLikeGodToMe = "不可以膜拜自己";
        public string UnionOldMemberLimit = "当前长老数已满";
        public string UnionLikeGod = "膜 拜";
        public string UnionCheckEmptyWord = "公会名称不能存在空格";
        //聊天相关
        public string ChatSend = "发  送";
        public string ChatLimit = "请输入60字以内的聊天消息";
        public string World = "世界";
        public string ChatLimitXiaolaba = "请输入30字以内的喇叭消息";
        public string SendEmptyContent = "发送到消息不能为空";
        public string LinkChatServer = "聊天服务器尚未开启,请等待";
        public string LinkUnionChat = "您尚未登录公会聊天服务器,请等待";
        public string ChatFree = "免费";
        public string ChatLvlLimit = "主角未满{0}级，无法聊天";
        //技能相关 
        public string SkillUpQuality = "进  阶";
        public string SkillJnd = "获得1个技能点";
        public string SkillFullJnd = "技能点满";
        public string SkillBuyJnd = "购买技能点";
        //升星相关
        public string CharInit = "初始化字符";
        public string StarUp = "升  星";
        public string StarUpChengzhanglv = "成长率";
        public string StarMax = "星级已满";
        //扫荡相关
        public string Saodang = "扫  荡";
        public string LvlNeed = "所需等级: ";
        public string MomoShare = "我正在玩《酷酷爱魔兽》，你也一起来吧";
        //货币符号
        public string Moneyfuhao = "$";
        public string winReward = "胜利奖励";
        public string paihangReward = "排行榜奖励";
        public string jiaodouReward = "角斗场排行奖励";
        public string jjcRwarad = "竞技场排行奖励";
        public string Denglu = "登陆";
        public string Denglutianshu = "登陆天数";
        public string chongzhishu = "已冲值数";
        public string dacheng = "已达成";
        public string jihuma = "请输入激活码";
        public string FreeTime = "免费次数";
        public string kongxian = "空闲";
        public string laterFree = "后免费";
        public string limittime = "限时";
        public string BigBang = "暴击X3";
        public string DeleteFriend = "删除好友";
        public string AddFriend = "加好友";
        public string FightFriend = "切磋";
        public string AddState = "增加";
        public string shangzhen = "上阵";
        public string friendjihuo = "激活";
        public string friendnotjihuo = "未激活";
        public string zuorizuigaoshengli = "昨日最高胜利";
        public string jinriqian = "今日前";
        public string kuaisuzhandou = "场可快速战斗";
        public string getallreward = "今日角斗场连胜奖励已全部领取";
        public string morewin = "再胜";
        public string huodejiangli = "场可获得奖励";
        public string tiaozhan = "挑 战";
        public string loading = "加载中...";
        public string loadmail = "正在加载邮件。。。。";
        public string qu = "区";
        public string battleButtonLiansheng = "胜利奖励";
        public string battleButtonPaiming = "排行奖励";
        public string battlejiesuan = "角斗场奖励根据每天24:00结算时的排名发放邮件，详细奖励：";
        public string jiaodouLianshengReward = "角斗场胜利奖励";
        public string jiaodouLianshengjiesuan = "角斗场胜利后即可领取胜利奖励，每日24:00重置，详细奖励：";
        public string jjcjiesuan = "竞技场奖励根据每天22:00结算时的排名发放邮件，详细奖励：";
        public string paimingdescripe = "您当前的排名";
        public string paimingdescripe2 = "可领取的奖励为：";
        public string paimingnoRank = "（未上榜）";
        public string yz_tip = "远征提示";
        public string yz_lvl_limit = "{0}级开放远征";
        public string setCaption = "设置队长";
        public string cancelCaption = "取消设置";
        public string cantnotSetCaption = "默认当前成员为队长";
        /// <summary>
        /// The two chest arrays share indices: entry n of str_baoxiang_open is the opened form of
        /// entry n of str_baoxiang, and index 0 names the same sprite in both.
        /// </summary>
        public string[] str_baoxiang = new string[] { "UI_JM_Exam", "UI_JM_YuanZheng_Chest1", "UI_JM_YuanZheng_Chest2", "UI_JM_YuanZheng_Chest3" };
        public string[] str_baoxiang_open = new string[] { "UI_JM_Exam", "UI_JM_YuanZheng_OpenChest1", "UI_JM_YuanZheng_OpenChest2", "UI_JM_YuanZheng_OpenChest3" };
        public string UI_zhan = "战";
        public string UI_Shuaxinjindu = "是否刷新远征进度?";
        public string Ui_yitongguan = "已通关";
        public string UI_huodejiangli = "获得奖励";
        //单例
        private static LocalizedStrings inst_ = null;

        /// <summary>
        /// Creates the instance on first read and returns the same one afterwards. LoadStrings has
        /// to be called on this instance for the loaded texts to be seen through Instance.
        /// </summary>
        public static LocalizedStrings Instance
        {
            get
            {
                if (inst_ == null)
                {
                    inst_ = new LocalizedStrings();
                }

                return inst_;
            }

        }

        /// <summary>
        /// Copies the current language into the fields in one fixed sequence and has no guard, so
        /// calling it again reads every key again and overwrites the same fields. It depends on
        /// LanguageManager.Ins being ready, and a failing lookup or split stops the method partway,
        /// leaving later fields at their previous values.
        /// </summary>
        public void LoadStrings()
        {
            UI_DU_NeedAP = LanguageManager.Ins.Get("UI_DU_NeedAP");
            UI_DU_CombatValue = LanguageManager.Ins.Get("UI_DU_CombatValue");
            // Split(',') keeps empty pieces, so a value such as a,,b writes an empty string into
            // the middle slot. The copy loop is bounded only by the piece count, so a list longer
            // than the array throws IndexOutOfRangeException and stops the rest of LoadStrings.
            string[] temp = LanguageManager.Ins.Get("UI_DU_MapType").Split(',');
            for (int i = 0; i < temp.Length; i++)
                UI_DU_MapType[i] = temp[i];

            temp = LanguageManager.Ins.Get("UI_DU_MapReward").Split(',');
            for (int i = 0; i < temp.Length; i++)
                UI_DU_MapReward[i] = temp[i];

            // From here each assignment replaces one field with the value stored under a key of
            // the same spelling.
            str_Null=LanguageManager.Ins.Get("str_Null");
            str_cishu= LanguageManager.Ins.Get("str_cishu");
            str_NoOpenTip= LanguageManager.Ins.Get("str_NoOpenTip");
            str_shengjizhi= LanguageManager.Ins.Get("str_shengjizhi");
            str_cixiaohao= LanguageManager.Ins.Get("str_cixiaohao");
            str_tili= LanguageManager.Ins.Get("str_tili");
            str_xiaohaotili= LanguageManager.Ins.Get("str_xiaohaotili");
            str_Duchongzhi= LanguageManager.Ins.Get("str_Duchongzhi");
            str_TipYuekagongneng= LanguageManager.Ins.Get("str_TipYuekagongneng");
            str_VipSaodang= LanguageManager.Ins.Get("str_VipSaodang");
            str_saodang= LanguageManager.Ins.Get("str_saodang");
            str_reflash= LanguageManager.Ins.Get("str_reflash");
            str_noSaodang= LanguageManager.Ins.Get("str_noSaodang");
            str_BuyTili= LanguageManager.Ins.Get("str_BuyTili");
            str_BuyDiamand= LanguageManager.Ins.Get("str_BuyDiamand");
            str_LimitBuy= LanguageManager.Ins.Get("str_LimitBuy");
            str_StaReconver= LanguageManager.Ins.Get("str_StaReconver");
            str_Common= LanguageManager.Ins.Get("str_Common");
            str_Elit= LanguageManager.Ins.Get("str_Elit");
            str_Laba = LanguageManager.Ins.Get("str_Laba");
            UI_Employ_NoFriend = LanguageManager.Ins.Get("UI_Employ_NoFriend");
            UI_Employ_NoUseFriend = LanguageManager.Ins.Get("UI_Employ_NoUseFriend");
            UI_Employ_E = LanguageManager.Ins.Get("UI_Employ_E");
            UI_Employ_F = LanguageManager.Ins.Get("UI_Employ_F");
            UI_Employ_zhiyuan = LanguageManager.Ins.Get("UI_Employ_zhiyuan");
            UI_Employ_Gold = LanguageManager.Ins.Get("UI_Employ_Gold");
            UI_di = LanguageManager.Ins.Get("UI_di");
            UI_zhang = LanguageManager.Ins.Get("UI_zhang");
            // These numerals feed ToChineseNumeral, so the localized list must still have the tens
            // marker at index 10.
            string[] temp1 = LanguageManager.Ins.Get("UI_dashuzi").Split(',');
            for (int i = 0; i < temp1.Length; i++)
                UI_dashuzi[i] = temp1[i];
            string[] temp2 = LanguageManager.Ins.Get("UI_QualityName").Split(',');
            for (int i = 0; i < temp2.Length; i++)
                UI_QualityName[i] = temp2[i];
            UI_Skill_miao = LanguageManager.Ins.Get("UI_Skill_miao");
            UI_Skill_cooldown = LanguageManager.Ins.Get("UI_Skill_cooldown");
            UI_Skill_zhudong = LanguageManager.Ins.Get("UI_Skill_zhudong");
            UI_Skill_beidong = LanguageManager.Ins.Get("UI_Skill_beidong");
            UI_Skill_spelllength = LanguageManager.Ins.Get("UI_Skill_spelllength");
            string[] temp3 = LanguageManager.Ins.Get("UI_HeroInfo").Split(',');
            for (int i = 0; i < temp3.Length; i++)
                UI_HeroInfo[i] = temp3[i];
            // A localized list that begins with a comma keeps index 0 empty, because Split then
            // yields an empty first piece.
            string[] temp4 = LanguageManager.Ins.Get("UI_Quality_to_des").Split(',');
            for (int i = 0; i < temp4.Length; i++)
                UI_Quality_to_des[i] = temp4[i];
            string[] temp5 = LanguageManager.Ins.Get("UI_RoleRace_to_des").Split(',');
            for (int i = 0; i < temp5.Length; i++)
                UI_RoleRace_to_des[i] = temp5[i];
            string[] temp6 = LanguageManager.Ins.Get("UI_RoleJob_to_des").Split(',');
            for (int i = 0; i < temp6.Length; i++)
                UI_RoleJob_to_des[i] = temp6[i];
            Level = LanguageManager.Ins.Get("Level");
            qua_skill_can_not_open_des = LanguageManager.Ins.Get("qua_skill_can_not_open_des");
            lvl_skill_can_not_open_des = LanguageManager.Ins.Get("lvl_skill_can_not_open_des");
            baby_open_me_lvl = LanguageManager.Ins.Get("baby_open_me_lvl");
            // Percent and dunhao are set to literals rather than looked up, so they stay the same
            // across languages.
            Percent = "%";
            PowerTip = LanguageManager.Ins.Get("PowerTip");
            babytitle = LanguageManager.Ins.Get("babytitle");
            babySysTitle = LanguageManager.Ins.Get("babySysTitle");
            babyButtonTitle = LanguageManager.Ins.Get("babyButtonTitle");
            Equiptitle = LanguageManager.Ins.Get("Equiptitle");
            EquipSysTitle = LanguageManager.Ins.Get("EquipSysTitle");
            EquipButtonTitle = LanguageManager.Ins.Get("EquipButtonTitle");
            SM = LanguageManager.Ins.Get("SM");
            JN = LanguageManager.Ins.Get("JN");
            JS = LanguageManager.Ins.Get("JS");
            // The key here comes from dc.ZR instead of a literal spelled like the field.
            Fightzhengrong = LanguageManager.Ins.Get(dc.ZR);
            goFight = LanguageManager.Ins.Get("goFight");
            KuoChong_Friend = LanguageManager.Ins.Get("KuoChong_Friend");
            Good_Friend = LanguageManager.Ins.Get("Good_Friend");
            PlayerPaiming = LanguageManager.Ins.Get("PlayerPaiming");
            TestPlayer = LanguageManager.Ins.Get("TestPlayer");
            Paiming = LanguageManager.Ins.Get("Paiming");
            Max_Level = LanguageManager.Ins.Get("Max_Level");
            ZaiChongzhi = LanguageManager.Ins.Get("ZaiChongzhi");
            ComeBe = LanguageManager.Ins.Get("ComeBe");
            relaxt = LanguageManager.Ins.Get("relaxt");
            Call = LanguageManager.Ins.Get("Call");
            Card_Fight = LanguageManager.Ins.Get("Card_Fight");
            NothaveGet = LanguageManager.Ins.Get("NothaveGet");
            RefreshTime = LanguageManager.Ins.Get("RefreshTime");
            revenge_CD = LanguageManager.Ins.Get("revenge_CD");
            ReCd = LanguageManager.Ins.Get("ReCd");
            HdHelpSting = LanguageManager.Ins.Get("HdHelpSting");
            HdNeedMoney = LanguageManager.Ins.Get("HdNeedMoney");
            SLHelpSting = LanguageManager.Ins.Get("SLHelpSting");
            SLRaceLimit = LanguageManager.Ins.Get("SLRaceLimit");
            BattleString = LanguageManager.Ins.Get("BattleString");
            Map_Opne = LanguageManager.Ins.Get("Map_Opne");
            Map_Close = LanguageManager.Ins.Get("Map_Close");
            s_SomeDays = LanguageManager.Ins.Get("s_SomeDays");
            s_SomeHours = LanguageManager.Ins.Get("s_SomeHours");
            s_SomeMinutes = LanguageManager.Ins.Get("s_SomeMinutes");
            s_Award = LanguageManager.Ins.Get("s_Award");
            s_NoAward = LanguageManager.Ins.Get("s_NoAward");
            s_Reply = LanguageManager.Ins.Get("s_Reply");
            s_Send = LanguageManager.Ins.Get("s_Send");
            s_Enter = LanguageManager.Ins.Get("s_Enter");
            s_SendPlayer = LanguageManager.Ins.Get("s_SendPlayer");
            s_ReplyPlayer = LanguageManager.Ins.Get("s_ReplyPlayer");
            s_System = LanguageManager.Ins.Get("s_System");
            s_Reward = LanguageManager.Ins.Get("s_Reward");
            s_Content = LanguageManager.Ins.Get("s_Content");
            s_ex_gain_coin = LanguageManager.Ins.Get("s_ex_gain_coin");
            s_ex_gain_soul = LanguageManager.Ins.Get("s_ex_gain_soul");
            s_GetShen = LanguageManager.Ins.Get("s_GetShen");
            s_GetNvShen = LanguageManager.Ins.Get("s_GetNvShen");
            s_tishengzhi = LanguageManager.Ins.Get("s_tishengzhi");
            s_xing = LanguageManager.Ins.Get("s_xing");
            s_suicong = LanguageManager.Ins.Get("s_suicong");
            s_GetNvShenSoul = LanguageManager.Ins.Get("s_GetNvShenSoul");
            s_zhuahuachenghun = LanguageManager.Ins.Get("s_zhuahuachenghun");
            s_ge = LanguageManager.Ins.Get("s_ge");
            can_use_soul = LanguageManager.Ins.Get("can_use_soul");
            soul_number = LanguageManager.Ins.Get("soul_number");
            you_fight = LanguageManager.Ins.Get("you_fight");
            you_fight_to = LanguageManager.Ins.Get("you_fight_to");
            you_win = LanguageManager.Ins.Get("you_win");
            you_lose = LanguageManager.Ins.Get("you_lose");
            fight_to_you = LanguageManager.Ins.Get("fight_to_you");
            position_down = LanguageManager.Ins.Get("position_down");
            position_nochange = LanguageManager.Ins.Get("position_nochange");
            position_up = LanguageManager.Ins.Get("position_up");
            wei = LanguageManager.Ins.Get("wei");
            sheng = LanguageManager.Ins.Get("sheng");
            coin = LanguageManager.Ins.Get("coin");
            merit = LanguageManager.Ins.Get("merit");
            repute = LanguageManager.Ins.Get("repute");
            exp = LanguageManager.Ins.Get("exp");
            diamand = LanguageManager.Ins.Get("diamand");
            soul = LanguageManager.Ins.Get("soul");
            sta = LanguageManager.Ins.Get("sta");
            Bag = LanguageManager.Ins.Get("Bag");
            BagNumber = LanguageManager.Ins.Get("BagNumber");
            Bag_Use = LanguageManager.Ins.Get("Bag_Use");
            Bag_Sell = LanguageManager.Ins.Get("Bag_Sell");
            shenyucishu = LanguageManager.Ins.Get("shenyucishu");
            OpenLvl = LanguageManager.Ins.Get("OpenLvl");
            Nocishu = LanguageManager.Ins.Get("Nocishu");
            meizhou = LanguageManager.Ins.Get("meizhou");
            kaifang = LanguageManager.Ins.Get("kaifang");
            dunhao = "、";
            // Split into the seven weekday slots; the localized list must keep Sunday first so
            // indexing by day number still works.
            string[] temp9 = LanguageManager.Ins.Get("xingqi").Split(',');
            for (int i = 0; i < temp9.Length; i++)
                xingqi[i] = temp9[i];
            zanweikaifang = LanguageManager.Ins.Get("zanweikaifang");
            meitiankaifang = LanguageManager.Ins.Get("meitiankaifang");
            s_youxiaoqi = LanguageManager.Ins.Get("s_youxiaoqi");
            s_tian = LanguageManager.Ins.Get("s_tian");
            s_jikaifang = LanguageManager.Ins.Get("s_jikaifang");
            s_guanbishijian = LanguageManager.Ins.Get("s_guanbishijian");
            s_shuaxinshijian = LanguageManager.Ins.Get("s_shuaxinshijian");
            s_shenyu = LanguageManager.Ins.Get("s_shenyu");
            s_xiaoshi = LanguageManager.Ins.Get("s_xiaoshi");
            s_shuaxingxiaohao = LanguageManager.Ins.Get("s_shuaxingxiaohao");
            s_shuaxingcishu = LanguageManager.Ins.Get("s_shuaxingcishu");
            s_findbigmall = LanguageManager.Ins.Get("s_findbigmall");
            yekaHelp1 = LanguageManager.Ins.Get("yekaHelp1");
            yekaHelp2 = LanguageManager.Ins.Get("yekaHelp2");
            Vip = LanguageManager.Ins.Get("Vip");
            Chongzhi = LanguageManager.Ins.Get("Chongzhi");
            TrainTheme = LanguageManager.Ins.Get("TrainTheme");
            TrainBaby = LanguageManager.Ins.Get("TrainBaby");
            AllType = LanguageManager.Ins.Get("AllType");
            JLingType = LanguageManager.Ins.Get("JLingType");
            SZhuType = LanguageManager.Ins.Get("SZhuType");
            RLeiType = LanguageManager.Ins.Get("RLeiType");
            WLingType = LanguageManager.Ins.Get("WLingType");
            TShuType = LanguageManager.Ins.Get("TShuType");
            NotCombat = LanguageManager.Ins.Get("NotCombat");
            HaveCombat = LanguageManager.Ins.Get("HaveCombat");
            NotGet = LanguageManager.Ins.Get("NotGet");
            
            //公会
            UnionCreateLvlLimit = LanguageManager.Ins.Get("UnionCreateLvlLimit");
            UnionLvlLimit = LanguageManager.Ins.Get("UnionLvlLimit");
            UnionHuizhang = LanguageManager.Ins.Get("UnionHuizhang");
            UnionZhanglao = LanguageManager.Ins.Get("UnionZhanglao");
            UnionChengyuan = LanguageManager.Ins.Get("UnionChengyuan");
            // Overwrites the three CheckTitle labels in order, with the same length rule as the
            // other array copies in this method.
            string[] temp14 = LanguageManager.Ins.Get("CheckTitle").Split(',');
            for (int i = 0; i < temp14.Length; i++)
                CheckTitle[i] = temp14[i];
            UnionEmpty = LanguageManager.Ins.Get("UnionEmpty");
            UnionName = LanguageManager.Ins.Get("UnionName");
            UnionJoinSuccess = LanguageManager.Ins.Get("UnionJoinSuccess");
            UnionCreateSuccess = LanguageManager.Ins.Get("UnionCreateSuccess");
            UnionID = LanguageManager.Ins.Get("UnionID");
            UnionBossNoReflash = LanguageManager.Ins.Get("UnionBossNoReflash");
            UnionSetOldMember = LanguageManager.Ins.Get("UnionSetOldMember");
            UnionCancelOldMember = LanguageManager.Ins.Get("UnionCancelOldMember");
            UnionSetUnionLeader = LanguageManager.Ins.Get("UnionSetUnionLeader");
            UnionKickMember = LanguageManager.Ins.Get("UnionKickMember");
            UnionNameLimit = LanguageManager.Ins.Get("UnionNameLimit");
            UnionWordLimit = LanguageManager.Ins.Get("UnionWordLimit");
            UnionChangeWordLimit = LanguageManager.Ins.Get("UnionChangeWordLimit");
            UnionSearchLimit = LanguageManager.Ins.Get("UnionSearchLimit");
            UnionNowLimitTime = LanguageManager.Ins.Get("UnionNowLimitTime");
            UnionNextLimitTime = LanguageManager.Ins.Get("UnionNextLimitTime");
            UnionQuit = LanguageManager.Ins.Get("UnionQuit");
            UnionCreate = LanguageManager.Ins.Get("UnionCreate");
            UnioncAddFunbTimeLine1 = LanguageManager.Ins.Get("UnioncAddFunbTimeLine1");
            UnioncAddFunbTimeLine2 = LanguageManager.Ins.Get("UnioncAddFunbTimeLine2");
            UnionIsSetUnionLeader = LanguageManager.Ins.Get("UnionIsSetUnionLeader");
            // Both boss head names are reset to their default resource names, not looked up.
            UnionBossHeadAtlas = "UI_Icon_Headpic_Boss";
            UnionBossHeadSprite = "UI_Icon_Headpic_Boss200";
            UnionJoinLvlLimit = LanguageManager.Ins.Get("UnionJoinLvlLimit");
            UnionIsEmpty = LanguageManager.Ins.Get("UnionIsEmpty");
            UnionNameIsEmpty = LanguageManager.Ins.Get("UnionNameIsEmpty");
            UnionNameIsUesd = LanguageManager.Ins.Get("UnionNameIsUesd");
            UnionQuitSuccess = LanguageManager.Ins.Get("UnionQuitSuccess");
            UnionAddFubenTime = LanguageManager.Ins.Get("UnionAddFubenTime");
            UNionAddFubenTimeIsEmpty = LanguageManager.Ins.Get("UNionAddFubenTimeIsEmpty");
            UnionLikeGodSuccess = LanguageManager.Ins.Get("UnionLikeGodSuccess");
            UnionKickSomeOneSuccess = LanguageManager.Ins.Get("UnionKickSomeOneSuccess");
            UnionLikeGodToMe = LanguageManager.Ins.Get("UnionLikeGodToMe");
            UnionOldMemberLimit = LanguageManager.Ins.Get("UnionOldMemberLimit");
            UnionLikeGod = LanguageManager.Ins.Get("UnionLikeGod");
            UnionCheckEmptyWord = LanguageManager.Ins.Get("UnionCheckEmptyWord");
            //聊天
            ChatSend = LanguageManager.Ins.Get("ChatSend");
            ChatLimit = LanguageManager.Ins.Get("ChatLimit");
            World = LanguageManager.Ins.Get("World");
            ChatLimitXiaolaba = LanguageManager.Ins.Get("ChatLimitXiaolaba");
            SendEmptyContent = LanguageManager.Ins.Get("SendEmptyContent");
            LinkChatServer = LanguageManager.Ins.Get("LinkChatServer");
            LinkUnionChat = LanguageManager.Ins.Get("LinkUnionChat");
            ChatFree = LanguageManager.Ins.Get("ChatFree");
            ChatLvlLimit = LanguageManager.Ins.Get("ChatLvlLimit");
            //技能
            SkillUpQuality = LanguageManager.Ins.Get("SkillUpQuality");
            SkillJnd = LanguageManager.Ins.Get("SkillJnd");
            SkillFullJnd = LanguageManager.Ins.Get("SkillFullJnd");
            SkillBuyJnd = LanguageManager.Ins.Get("SkillBuyJnd");
            //人物初始化
            CharInit = LanguageManager.Ins.Get("CharInit");
            //升星
            StarUp = LanguageManager.Ins.Get("StarUp");
            StarUpChengzhanglv = LanguageManager.Ins.Get("StarUpChengzhanglv");
            StarMax = LanguageManager.Ins.Get("StarMax");
            //扫荡
            Saodang = LanguageManager.Ins.Get("Saodang");
            LvlNeed = LanguageManager.Ins.Get("LvlNeed");
            MomoShare = LanguageManager.Ins.Get("MomoShare");
            Moneyfuhao = LanguageManager.Ins.Get("Moneyfuhao");
            winReward = LanguageManager.Ins.Get("winReward");
            paihangReward = LanguageManager.Ins.Get("paihangReward");
            jiaodouReward = LanguageManager.Ins.Get("jiaodouReward");
            jjcRwarad = LanguageManager.Ins.Get("jjcRwarad");
            //登陆
            Denglu = LanguageManager.Ins.Get("Denglu");
            Denglutianshu = LanguageManager.Ins.Get("Denglutianshu");
            chongzhishu = LanguageManager.Ins.Get("chongzhishu");
            dacheng = LanguageManager.Ins.Get("dacheng");
            jihuma = LanguageManager.Ins.Get("jihuma");
            FreeTime = LanguageManager.Ins.Get("FreeTime");
            kongxian = LanguageManager.Ins.Get("kongxian");
            laterFree = LanguageManager.Ins.Get("laterFree");
            limittime = LanguageManager.Ins.Get("limittime");
            BigBang = LanguageManager.Ins.Get("BigBang");
            DeleteFriend = LanguageManager.Ins.Get("DeleteFriend");
            AddFriend = LanguageManager.Ins.Get("AddFriend");
            FightFriend = LanguageManager.Ins.Get("FightFriend");
            AddState = LanguageManager.Ins.Get("AddState");
            shangzhen = LanguageManager.Ins.Get("shangzhen");
            // These three copies write into static arrays owned by DescriptionTables and
            // QualityConfig, so the text changes for every reader of those arrays. Unlike the
            // loops above, each one is bounded by both lengths, so extra localized entries are
            // dropped instead of throwing.
            string[] temp15 = LanguageManager.Ins.Get("des_shengXiaoType_cn").Split(',');
            for (int i = 0; i < temp15.Length && DescriptionTables.des_shengXiaoType_cn.Length > i; i++)
                DescriptionTables.des_shengXiaoType_cn[i] = temp15[i];
            string[] temp16 = LanguageManager.Ins.Get("des_effect_impact_type_cn").Split(',');
            for (int i = 0; i < temp16.Length && DescriptionTables.des_effect_impact_type_cn.Length > i; i++)
                DescriptionTables.des_effect_impact_type_cn[i] = temp16[i];
            string[] temp17 = LanguageManager.Ins.Get("prop_descrip_cn").Split(',');
            for (int i = 0; i < temp17.Length && QualityConfig.prop_descrip_cn.Length > i; i++)
                QualityConfig.prop_descrip_cn[i] = temp17[i];
            //角斗场
            zuorizuigaoshengli = LanguageManager.Ins.Get("zuorizuigaoshengli");
            jinriqian = LanguageManager.Ins.Get("jinriqian");
            kuaisuzhandou = LanguageManager.Ins.Get("kuaisuzhandou");
            getallreward = LanguageManager.Ins.Get("getallreward");
            morewin = LanguageManager.Ins.Get("morewin");
            huodejiangli = LanguageManager.Ins.Get("huodejiangli");
            tiaozhan = LanguageManager.Ins.Get("tiaozhan");
            loading = LanguageManager.Ins.Get("loading");
            loadmail = LanguageManager.Ins.Get("loadmail");
            qu = LanguageManager.Ins.Get("qu");
            Position1 = LanguageManager.Ins.Get("Position1");
            Position2 = LanguageManager.Ins.Get("Position2");
            Position3 = LanguageManager.Ins.Get("Position3");
            Position4 = LanguageManager.Ins.Get("Position4");
            Position5 = LanguageManager.Ins.Get("Position5");
            Position6 = LanguageManager.Ins.Get("Position6");
            Position7 = LanguageManager.Ins.Get("Position7");
            Position8 = LanguageManager.Ins.Get("Position8");
            Position9 = LanguageManager.Ins.Get("Position9");
            //远征
            yz_tip = LanguageManager.Ins.Get("yz_tip");
            friendjihuo = LanguageManager.Ins.Get("friendjihuo");
            friendnotjihuo = LanguageManager.Ins.Get("friendnotjihuo");
            // Only yz_tip, battlejiesuan and jjcjiesuan are reloaded from their group.
            // yz_lvl_limit, the captain texts, the arena win texts and the ranking descriptions
            // keep their defaults.
            battlejiesuan = LanguageManager.Ins.Get("battlejiesuan");
            jjcjiesuan = LanguageManager.Ins.Get("jjcjiesuan");
        }

        /// <summary>
        /// Builds the numeral from UI_dashuzi: the tens digit only when it is above one, then the
        /// marker at index 10, then the units digit when it is not zero. For 25, nums is 2 and nume
        /// is 5, giving entries 2, 10 and 5. For 10 only entry 10 is used, and for 7 only entry 7.
        /// Zero and every negative number give an empty string, because neither part is positive.
        /// Indices stay inside the eleven entries only while num is below 110.
        /// </summary>
        public string ToChineseNumeral(int num)
        {
            int nums = num / 10;//十位数
            int nume = num % 10;//个位数
            string str = string.Empty;
            if (nums > 0)//十位数不为0
            {
                if (nums > 1)//十位数大于1
                {
                    str += UI_dashuzi[nums];
                }
                str += UI_dashuzi[10];
            }
            if (nume > 0)
            {
                str += UI_dashuzi[nume];
            }
            return str;
        }

        /// <summary>
        /// Returns the tip stored for BabyID, or an empty string when the ID has none. The first
        /// call, and the first call after ResetTrainTips, loads the asset with Resources.Load and
        /// fills Train_TipDic.
        /// </summary>
        public string GetTrainTip(int BabyID)
        {
            string str = string.Empty;
            if (!init_Ok)
            {
                // The flag is set before loading, so a missing asset or a line that throws is not
                // retried on later calls. The dictionary keeps whatever lines were added before a
                // throw.
                init_Ok = true;
                UnityEngine.Object textObject = Resources.Load("Settings/" + TrainTipFileName);
                if (textObject != null)
                {
                    string content = textObject.ToString();
                    // Splitting on CR and LF separately turns each CRLF pair into an empty piece
                    // between lines, which the empty check below skips.
                    string[] lines = content.Split('\r', '\n');
                    for (int i = 0; i < lines.Length; i++)
                    {
                        if (lines[i] != string.Empty)
                        {
                            // Each line is read as id,text. int.Parse throws on an id that is not
                            // a whole number, and a line without a comma fails at words[1]. Text
                            // after a second comma is dropped, and a repeated id makes Add throw
                            // ArgumentException.
                            string[] words = lines[i].Split(',');
                            int id = int.Parse(words[0]);
                            Train_TipDic.Add(id, words[1]);
                        }
                    }
                }
            }

            // IDs absent from the asset, or any ID when the asset was not found, fall through to
            // the empty string.
            if (Train_TipDic.ContainsKey(BabyID))
            {
                str = Train_TipDic[BabyID];
            }

            return str;
        }

        /// <summary>
        /// Drops the cached tips and clears the loaded flag, so the next GetTrainTip reads the
        /// asset again from scratch.
        /// </summary>
        public void ResetTrainTips()
        {
            init_Ok = false;
            Train_TipDic.Clear();
        }

        /// <summary>
        /// Passes a null label, so the glyph check uses the font held by lgAtlasMag.inst.useFont.
        /// </summary>
        public bool CheckGlyphs(string str, out char outchar)
        {
            UILabel label = null;
            return CheckGlyphs(str, label, out outchar);
        }

        /// <summary>
        /// Takes the bitmap font from the label when one is given, otherwise from
        /// lgAtlasMag.inst.useFont, and hands the character scan to the BMFont overload.
        /// </summary>
        public bool CheckGlyphs(string str, UILabel ui, out char outchar)
        {
            BMFont bmFont = null;
            if (ui == null)
            {
                bmFont = lgAtlasMag.inst.useFont.bmFont;
            }
            else
            {
                bmFont = ui.font.bmFont;
            }
            return CheckGlyphs(str, bmFont, out outchar);
        }

        /// <summary>
        /// Returns true when every character of str has a glyph in bmFont. At the first character
        /// without one it stops, returns false and puts that character in outchar. An empty string
        /// or a null font also returns false but leaves outchar as a space, so outchar names a
        /// missing character only when the scan actually ran.
        /// </summary>
        public bool CheckGlyphs(string str, BMFont bmFont, out char outchar)
        {
            outchar = ' ';
            if (str == string.Empty || bmFont == null)
                return false;
            bool result = true;
            // Characters are checked one UTF-16 unit at a time, so each half of a surrogate pair
            // is looked up separately.
            for (int i = 0; i < str.Length; ++i)
            {
                char wordChar = str[i];//获取字
                BMGlyph glyph = bmFont.GetGlyph(wordChar);
                if (glyph == null)
                {
                    result = false;
                    outchar = wordChar;
                    break;
                }
            }
            return result;
        }

        //判断新字体是否存在 判断字符串是否符合要求
        //替换不符合字体的字符,补充需要的字符
        public bool ReplaceMissingGlyphs(string str, string WordNo, out string outString)
        {
            // Passes a null label, so replacement uses the font held by lgAtlasMag.inst.useFont.
            UILabel label = null;
            return ReplaceMissingGlyphs(str, label, WordNo, out outString);
        }

        /// <summary>
        /// Chooses the label's font when a label is given, otherwise lgAtlasMag.inst.useFont, and
        /// hands the work to the BMFont overload.
        /// </summary>
        public bool ReplaceMissingGlyphs(string str, UILabel ui, string WordNo, out string outString)
        {
            BMFont bmFont = null;
            if (ui == null)
            {
                bmFont = lgAtlasMag.inst.useFont.bmFont;
            }
            else
            {
                bmFont = ui.font.bmFont;
            }
            return ReplaceMissingGlyphs(str, bmFont, WordNo, out outString);
        }

        /// <summary>
        /// Copies str into outString with WordNo in place of each character the font has no glyph
        /// for, and returns false if any were replaced. Unlike CheckGlyphs it scans the whole
        /// string. Example: if the font lacks only 'b', str "abc" with WordNo "*" gives "a*c" and
        /// false. An empty str or a null font returns false with an empty outString.
        /// </summary>
        public bool ReplaceMissingGlyphs(string str, BMFont bmFont, string WordNo, out string outString)
        {
            outString = string.Empty;
            if (str == string.Empty || bmFont == null)
                return false;
            bool result = true;
            for (int i = 0; i < str.Length; ++i)
            {
                char wordChar = str[i];//获取字
                BMGlyph glyph = bmFont.GetGlyph(wordChar);
                if (glyph == null)
                {
                    result = false;
                    // WordNo is inserted as given, so a multi-character WordNo makes outString
                    // longer than str.
                    outString += WordNo;
                }
                else
                    outString += wordChar;
            }
            return result;
        }

        /// <summary>
        /// Picks a tutorial sound name from LevelManager.Ins.curAreaID and curNormalLevelID
        /// together with the map ID and map type passed in. Only area 1 with map ID 1 can match.
        /// Normal level 0 with type 1, level 2 with type 3 and level 5 with type 6 each return a
        /// name. Level 1 with type 2 returns an empty string, the same result as any combination
        /// not listed.
        /// </summary>
        public string GetTutorialSound(int mapId, int mapType)
        {
            string title = string.Empty;
            int chapterId = LevelManager.Ins.curAreaID;
            int normaLevel = LevelManager.Ins.curNormalLevelID;
            if ((chapterId == 1) && normaLevel == 0 && (mapId == 1) && (mapType == 1))
                title = "lgBTTrain2";
            else if ((chapterId == 1) && (normaLevel == 1) && (mapId == 1) && (mapType == 2))
                title = string.Empty;
            else if ((chapterId == 1) && (normaLevel == 2) && (mapId == 1) && (mapType == 3))
                title = "lgBTTrain4";
            else if ((chapterId == 1) && (normaLevel == 5) && (mapId == 1) && (mapType == 6))
                title = "lgBTTrain5";
            return title;
        }

        /// <summary>
        /// Returns true only when every character is an ASCII letter, digit or underscore. An empty
        /// string returns true because the loop never runs. Spaces, punctuation and non-ASCII
        /// letters such as Chinese characters return false at the first one found.
        /// </summary>
        public bool CheckOrder(string str)
        {
            for (int i = 0; i < str.Length; i++)
            {
                char typeChar = str[i];
                if (typeChar >= 'a' && typeChar <= 'z')
                {
                    continue;
                }
                else if (typeChar >= 'A' && typeChar <= 'Z')
                {
                    continue;
                }
                else if (typeChar >= '0' && typeChar <= '9')
                {
                    continue;
                }
                else if (typeChar == '_')
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Maps type codes 100 through 108 onto Position1 through Position9 in order, so 104 gives
        /// Position5. Any other code gives an empty string.
        /// </summary>
        public string GetPositionDesc(int type)
        {
            switch (type)
            {
                case 100:
                    return Position1;
                case 101:
                    return Position2;
                case 102:
                    return Position3;
                case 103:
                    return Position4;
                case 104:
                    return Position5;
                case 105:
                    return Position6;
                case 106:
                    return Position7;
                case 107:
                    return Position8;
                case 108:
                    return Position9;
                default:
                    return string.Empty;
            }
        }

        //将传进来的值每三位中间加,然后返回
        public string FormatNumberWithCommas(int num)
        {
            // Works in two passes. The first pass counts the comma-separated groups above the last
            // three digits, leaving num2 equal to the number of commas. The second pass writes
            // each higher group followed by a comma and reduces num to its last group, which is
            // then padded and appended.
            string str = string.Empty;
            int val = num;
            int num2 = 0;
            int num3 = 1;
            // Trace for 1234567: val goes 1234567, 1234, 1, so num2 ends at 2. For any num below
            // 1000, including zero and every negative value, the loop never runs and num2 stays 0,
            // so the number is returned as num.ToString().
            while (val / 1000 > 0)
            {
                num2 = num3;
                val /= 1000;
                num3++;
            }
            for (int i = num2; i > 0; i--)
            {
                // Mathf.Pow works in float. 1000, 1000000 and 1000000000 are exact there, which
                // covers every int because num2 can be at most 3.
                int divisor = (int)Mathf.Pow(1000, i);
                int group = num / divisor;
                // The leftmost group is written without padding and the inner ones are padded with
                // D3. For 1234567, i = 2 writes "1," and i = 1 writes "234,", leaving num at 567.
                str += (i < num2 ? group.ToString("D3") : group.ToString()) + ",";
                num %= divisor;
            }
            // num5 ends as the digit count of the last group minus one: 567 gives 2, 5 gives 0.
            int num4 = num;
            int num5 = 0;
            int num6 = 1;
            while (num4 / 10 > 0)
            {
                num5 = num6;
                num4 /= 10;
                num6++;
            }
            // Pads the last group with zeros to three digits, but only when at least one comma was
            // written. For 1005 the group pass writes "1,", num becomes 5 and num5 is 0, so two
            // zeros are added and the result is "1,005". For 1234567 num5 is 2, nothing is added,
            // and the result is "1,234,567".
            for (int i = 2; num2 > 0 && i > num5; i--)
            {
                str += "0";
            }
            str += num.ToString();
            return str;
        }

        /// <summary>
        /// Returns the digit sprite name for indices 0 to 9 and an empty string for anything else.
        /// BuildNumberSprites writes these same names itself instead of calling this method.
        /// </summary>
        public string GetNumberSpriteName(int index)
        {
            string str = string.Empty;
            switch (index)
            {
                case 0:
                    return "UI_JM_IMGNumber_Num0";
                case 1:
                    return "UI_JM_IMGNumber_Num1";
                case 2:
                    return "UI_JM_IMGNumber_Num2";
                case 3:
                    return "UI_JM_IMGNumber_Num3";
                case 4:
                    return "UI_JM_IMGNumber_Num4";
                case 5:
                    return "UI_JM_IMGNumber_Num5";
                case 6:
                    return "UI_JM_IMGNumber_Num6";
                case 7:
                    return "UI_JM_IMGNumber_Num7";
                case 8:
                    return "UI_JM_IMGNumber_Num8";
                case 9:
                    return "UI_JM_IMGNumber_Num9";
            }
            return str;
        }

        /// <summary>
        /// Replaces the objects in objList with one numPrefab instance per decimal digit of Combat,
        /// each parented under parentPos, then lays them out along x. Digits are taken from the
        /// lowest up, so objList[0] holds the units digit. A Combat of zero or less creates no
        /// sprites, so the value 0 shows as nothing. The caller owns objList; the objects it held
        /// before the call are destroyed first.
        /// </summary>
        public void BuildNumberSprites(int Combat, List<GameObject> objList, GameObject parentPos, GameObject numPrefab, int distance, bool isMiddle)
        {
            DeleteGameObj(objList);
            while (Combat > 0)
            {
                // Combat % 10 gives the lowest digit and Combat /= 10 below drops it. For 305 the
                // sprites are created in the order 5, 0, 3.
                int single = Combat % 10;
                switch (single)
                {
                    case 0:
                        GameObject num0 = GameObject.Instantiate(numPrefab) as GameObject;
                        num0.GetComponent<UISprite>().spriteName = "UI_JM_IMGNumber_Num0";
                        num0.transform.parent = parentPos.transform;
                        // The scale is set after parenting, so it is local to parentPos.
                        num0.transform.localScale = new Vector3(52.0f, 70.0f, 0.0f);
                        objList.Add(num0);
                        break;
                    case 1:
                        GameObject num1 = GameObject.Instantiate(numPrefab) as GameObject;
                        num1.GetComponent<UISprite>().spriteName = "UI_JM_IMGNumber_Num1";
                        num1.transform.parent = parentPos.transform;
                        num1.transform.localScale = new Vector3(52.0f, 70.0f, 0.0f);
                        objList.Add(num1);
                        break;
                    case 2:
                        GameObject num2 = GameObject.Instantiate(numPrefab) as GameObject;
                        num2.GetComponent<UISprite>().spriteName = "UI_JM_IMGNumber_Num2";
                        num2.transform.parent = parentPos.transform;
                        num2.transform.localScale = new Vector3(52.0f, 70.0f, 0.0f);
                        objList.Add(num2);
                        break;
                    case 3:
                        GameObject num3 = GameObject.Instantiate(numPrefab) as GameObject;
                        num3.GetComponent<UISprite>().spriteName = "UI_JM_IMGNumber_Num3";
                        num3.transform.parent = parentPos.transform;
                        num3.transform.localScale = new Vector3(52.0f, 70.0f, 0.0f);
                        objList.Add(num3);
                        break;
                    case 4:
                        GameObject num4 = GameObject.Instantiate(numPrefab) as GameObject;
                        num4.GetComponent<UISprite>().spriteName = "UI_JM_IMGNumber_Num4";
                        num4.transform.parent = parentPos.transform;
                        num4.transform.localScale = new Vector3(52.0f, 70.0f, 0.0f);
                        objList.Add(num4);
                        break;
                    case 5:
                        GameObject num5 = GameObject.Instantiate(numPrefab) as GameObject;
                        num5.GetComponent<UISprite>().spriteName = "UI_JM_IMGNumber_Num5";
                        num5.transform.parent = parentPos.transform;
                        num5.transform.localScale = new Vector3(52.0f, 70.0f, 0.0f);
                        objList.Add(num5);
                        break;
                    case 6:
                        GameObject num6 = GameObject.Instantiate(numPrefab) as GameObject;
                        num6.GetComponent<UISprite>().spriteName = "UI_JM_IMGNumber_Num6";
                        num6.transform.parent = parentPos.transform;
                        num6.transform.localScale = new Vector3(52.0f, 70.0f, 0.0f);
                        objList.Add(num6);
                        break;
                    case 7:
                        GameObject num7 = GameObject.Instantiate(numPrefab) as GameObject;
                        num7.GetComponent<UISprite>().spriteName = "UI_JM_IMGNumber_Num7";
                        num7.transform.parent = parentPos.transform;
                        num7.transform.localScale = new Vector3(52.0f, 70.0f, 0.0f);
                        objList.Add(num7);
                        break;
                    case 8:
                        GameObject num8 = GameObject.Instantiate(numPrefab) as GameObject;
                        num8.GetComponent<UISprite>().spriteName = "UI_JM_IMGNumber_Num8";
                        num8.transform.parent = parentPos.transform;
                        num8.transform.localScale = new Vector3(52.0f, 70.0f, 0.0f);
                        objList.Add(num8);
                        break;
                    case 9:
                        GameObject num9 = GameObject.Instantiate(numPrefab) as GameObject;
                        num9.GetComponent<UISprite>().spriteName = "UI_JM_IMGNumber_Num9";
                        num9.transform.parent = parentPos.transform;
                        num9.transform.localScale = new Vector3(52.0f, 70.0f, 0.0f);
                        objList.Add(num9);
                        break;
                    default:
                        break;
                }
                Combat /= 10;
            }

            // Without isMiddle the row is centered on the parent: x = -((count - 1) * distance /
            // 2) + distance * (count - 1 - i). For three digits and distance 40, the hundreds
            // digit (i = 2) lands at -40, the tens at 0 and the units at 40, so the number reads
            // left to right. The half offset uses integer division, so an odd (count - 1) *
            // distance drops the half unit.
            if (!isMiddle)
            {
                for (int i = objList.Count - 1; i >= 0; --i)
                {
                    objList[i].transform.localPosition = new Vector3(-((objList.Count - 1) * distance / 2) + distance * (objList.Count - 1 - i), 0.0f, 0.0f);
                }
            }
            else
            {
                // With isMiddle each digit i goes to -i * (distance / 2), so the units digit sits
                // at 0 and higher digits step left by half the distance. With distance 40 the
                // positions are 0, -20 and -40. distance / 2 is integer division, so 41 still
                // steps by 20.
                for (int i = objList.Count - 1; i >= 0; --i)
                {
                    objList[i].transform.localPosition = new Vector3(-i * (distance / 2), 0.0f, 0.0f);
                }
            }
        }

        void DeleteGameObj(List<GameObject> Quality_List)
        {
            // Each object is detached before Destroy, because Unity destroys objects at the end of
            // the frame. Detaching removes it from the parent's children at once, so it stops
            // appearing among them for the rest of the frame. The list is cleared afterwards so it
            // holds only what BuildNumberSprites adds next.
            for (int i = 0; i < Quality_List.Count; i++)
            {
                Quality_List[i].transform.parent = null;
                GameObject.Destroy(Quality_List[i]);
            }
            Quality_List.Clear();
        }

        //获取服务器当前时间 时分秒的秒数
        public int GetCurrentDaySeconds()
        {
            // Returns the seconds since local midnight, 0 to 86399, for the server world time.
            // WorldTime is read as whole seconds since the Unix epoch.
            string str = string.Empty;
            // If FeatureFlags.Ins is missing, str stays empty and the parsed tick count is 0, so
            // the result is the local time of day of the epoch itself.
            if (FeatureFlags.Ins != null)
                str = FeatureFlags.Ins.WorldTime.ToString();
            // The epoch is moved into the device's local time zone before the span is added, so
            // the hour, minute and second come out in local time.
            DateTime dt = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Appending seven zeros multiplies the seconds by 10,000,000, the number of
            // 100-nanosecond ticks in a second. Example: 3661 becomes 36610000000 ticks, one hour,
            // one minute and one second. long.Parse throws FormatException if the text is not a
            // whole number.
            long lc = long.Parse(str + "0000000");
            TimeSpan toNow = new TimeSpan(lc);
            DateTime specifiedTime = dt.Add(toNow);
            // Only the time-of-day part of the DateTime is used. With a UTC zone, WorldTime 3661
            // returns 3661.
            return specifiedTime.Hour * 3600 + specifiedTime.Minute * 60 + specifiedTime.Second;
        }

        /// <summary>
        /// Returns the seconds from the current world time to a target given as epoch-seconds text.
        /// The result is positive while the target lies ahead and negative once it has passed. Both
        /// times go through ParseWorldTime with the same local epoch, so the time-zone shift
        /// cancels. Example: "1000" with WorldTime 400 gives 600. FeatureFlags.Ins is read directly
        /// here, so it has to exist before this is called.
        /// </summary>
        public float GetSecondsUntil(string lastLoginOut)
        {
            DateTime targetTime = ParseWorldTime(lastLoginOut);
            DateTime nowTime = ParseWorldTime(FeatureFlags.Ins.WorldTime.ToString());
            TimeSpan cha = targetTime - nowTime;
            return (float)cha.TotalSeconds;
        }

        /// <summary>
        /// Turns a string of whole epoch seconds into a local DateTime. It appends seven zeros to
        /// get ticks and adds them to the epoch shifted into local time. An empty string parses as
        /// zero ticks and returns the local epoch. Text that is not a whole number makes long.Parse
        /// throw.
        /// </summary>
        public DateTime ParseWorldTime(string time)
        {
            DateTime dt = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            long lc = long.Parse(time + "0000000");
            TimeSpan toNow = new TimeSpan(lc);
            return dt.Add(toNow);
        }
    }
}
