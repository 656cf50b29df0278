using System;using System.Collections;using System.Collections.Generic;using UnityEngine;namespace App.ServerConfig{
/// <summary>
/// Members carry no explicit numbers: bpt_null is 0, bpt_none 1, bpt_life 2, up to btp_moveSpeed at
/// 9. Inserting or reordering entries renumbers everything after.
/// </summary>
public enum BattlePropertyType{bpt_null,
bpt_none,bpt_life,bpt_magic,bpt_normalAttack,bpt_skillAttack,bpt_phyDefense,bpt_magicDefense,bpt_attactSpeed,btp_moveSpeed,
}
/// <summary>
/// Numbers are explicit and skip 2, 5, 9, 18 and 21. A new member needs an explicit value; an
/// implicit one follows its predecessor and can clash, as ci_born_pos plus one would hit
/// ci_shilian.
/// </summary>
public enum InteractionKind{
ci_none=0,ci_call=1,
ci_born_pos=3,ci_shilian=4,ci_version=6,ci_buy=7,ci_New_Leader=8,ci_zhujueSkillOpen=10,ci_zhujueBabyOpen=11,ci_jjc_rank_jl=12,ci_so_rank_jl=13,ci_so_ls_jl=14,ci_baby_star=15,ci_saodan=16,
ci_supercall=17,
ci_union=19,
ci_store=20,
ci_yuanzheng=22,
}
public enum ActionEffectType{
/// <summary>
/// Only aet_none is numbered. The rest count up from it, aet_camera_shake at 1 through
/// aet_play_fx_nobind at 8, so the order fixes the values.
/// </summary>
aet_none=0,
aet_camera_shake,
aet_role_scale,
aet_change_material_tex,
aet_change_material_color,
aet_play_fx,
aet_play_model_anim,
aet_show_model,
aet_play_fx_nobind,
}
public enum BuffKind{
bt_none=0,//Buff type, none type
bt_debuff = 0x01,//The type of Buff, negative effect of the character state
bt_buff = 0x02,// Buff type, the positive effect of the character state
bt_spe_buff = 0x03,//The type of Buff, the special state of the character
}
public enum DamageOverTimeKind{
dot_none=0,// buff dot type, reserved type
dot_buff = 0x01,//The type of Buff, the type of buff acts on the character itself and will act as an attribute on the character.
dot_phyDamage = 0x02,// buff dot type, physical damage type
dot_magicDamage = 0x03,//Buff dot type, magic damage type
dot_realDamage = 0x04,//Buff dot type, hp loss type
dot_lifeRec = 0x05 ,//buff dot type, hp recovery type
dot_magicRec = 0x06,// buff dot type, magical value recovery type
}// character attribute growth type, character attribute point growth accuracy control type
/// <summary>
/// bpat_null (0) is the default of an unset field, while bpat_none (1) is a configured "no change",
/// so checks must name the one they mean.
/// </summary>
public enum AttributeModifierKind{bpat_null=0,// none
bpat_none =0x1,//no change
bpat_valueAdd =0x2,// increase numerical value type
bpat_valueSub = 0x3,//Reduced value type
bpat_percentAdd = 0x4 ,// increase percentage type
bpat_percentSub =0x5,// lower percentage type
}
public enum ServerRole{ut_app=0x1,ut_db=0x2,ut_bx=0x3,}
}
namespace Equipment{
public enum SkillTargetFlag{st_none=0,//none
normal_1=0x1,//Common monster classification, minion type first
normal_2=0x2,//Common monster classification, the type of personal soldiers
/// <summary>
/// The values 1, 2 and 4 are distinct bits, so combinations such as 3 can be decoded with bitwise
/// tests. Without a Flags attribute, ToString prints a combined value as a bare number.
/// </summary>
mustKill=0x4,
}
public enum SkillTriggerKind{st_none=0,// Buff delivery type, none type, passive type
st_immed = 0x01,//Buff delivery type, kind of instant delivery to a single target
st_dir = 0x02,// Buff distribution type, point type, point to deliver
st_target = 0x03,//Buff delivery type, targeted type, directed delivery to targets
/// <summary>
/// 0x04 is unused between st_target and st_passive.
/// </summary>
st_passive = 0x05 ,//Buff delivery type, passive type, no directed passive effect type
st_static = 0x06 ,//Buff delivery type, static type, which directly implements the type of buff that affects the character.
}
public enum SkillDirectionKind{sd_null=0,//none
/// <summary>
/// sd_null (0) is the unset default, while sd_none (1) is an explicit invalid marker; the two are
/// not interchangeable.
/// </summary>
sd_none =0x1,//invalid value
sd_dir = 0x2,// character direction
sd_target = 0x3,//Target location
}
//skill campaign distribution
public enum SkillRangeShape{sr_none=0,//None, only produces a filter rule for the main target.
sr_single = 0x01,//Deliver skills according to the number of monsters in the specified attack range
sr_fan = 0x02,// sector
sr_circle = 0x03,//circle
sr_rect = 0x04,//rectangle
sr_all = 0x05,//all
}
//Skill category type
public enum SkillGradeKind{sgt_none=0,// none, not under the skill
sgt_normal = 0x01,// Common skills / skills
sgt_ult = 0x02,//Ultimate skill / magic
/// <summary>
/// sgt_count equals sgt_ult (2), the number of real grades, so a stored 2 reads as either name.
/// </summary>
sgt_count = 0x02,
}
public enum SkillSubjectKind{set_none=0,//none
set_me =0x1,//role self
set_target =0x2,//Selected target
set_enemy = 0x03,//enemy
set_ours = 0x04,//friendly
set_ours_hero = 0x05,//ours (only does not contain the main yard)
set_All=0x6,
}//Skill trigger mode type
public enum SkillWarningKind{sw_none=0,//none
sw_immed=0x1,// trigger directly, to meet the trigger conditions / interval conditions, immediate release
sw_lead=0x2,//The front is triggered, the general skill is released after releasing, and the skill is directly released when the ultimate skills meet the trigger conditions.
sw_care=0x3,//Pay attention to the trigger, the general skill is released, and the trigger conditions of the ultimate skill are always judged, and they are released as long as they meet the skill release conditions.
}
/// <summary>
/// stt_null is a second name for 0, so it equals stt_none.
/// </summary>
public enum SkillTeamTarget{stt_none=0,stt_enemy=0x1,stt_ours=0x2,stt_anyone=0x3,stt_null=0,}
/// <summary>
/// Values 2 to 6 match DamageOverTimeKind (physical, magic and real damage, then life and magic
/// recovery), so a cast between the two keeps the meaning. set_normal at 1 pairs with dot_buff only
/// by number.
/// </summary>
public enum SkillDamageKind{set_none=0,set_normal=0x1,set_phyDamage=0x2,set_magicDamage=0x3,set_realDamage=0x4,set_lifeRec=0x5,set_magicRec=0x6,}
public enum SkillSelfEffect{sse_none=0,//none
sse_hitBack = 0x01,// Effect action
sse_hitFly = 0x02,// Effect on flight
sse_onfly = 0x03,//hit air
}
public enum HealthOverTimeKind{hdt_none=0,hdt_hot=0x1,hdt_dot=0x2,
}
public enum EffectInitKind{
eit_none=0,
eit_attack,
}
//Skill casting type
public enum SkillFunctionKind{sft_none=0,// no
sft_direct = 0x01 ,//Directly implement the skill
sft_buff = 0x02 ,//Buff to the corresponding target
sft_call = 0x03 ,//Call the target
sft_clear = 0x04 ,//Clear all the buff effects of the target. Note the existing summons, all recalled, the target is itself, the number is ignored
sft_cd_reduce = 0x05 ,//Skill CD refresh
sft_copy_call = 0x06 ,//Summon a character duplicate
}
public enum SkillMovementKind{sst_none=0,sst_dash=0x1,sst_blink=0x2,}
public enum SkillStackMode{set_none=0,set_onlyOne=0x1,set_sustain=0x2,set_diffuse=0x3,}
public enum SkillEmitMode{sem_none=0,//no
sem_immed=0x1,//Only hit immediately
/// <summary>
/// Takes 2 implicitly from sem_immed, filling the gap before sem_combo at 3.
/// </summary>
sem_sustain,
sem_combo=0x3,//Combo skill, each hurt trigger
}
}
namespace Interface{public enum MenuButton{ButtonNull=-1,ButtonBack=0,MainTeam=0x1,Dungeon=0x2,Player_Heraldry=0x3,Player_Inventory=0x4,
/// <summary>
/// ButtonNull is -1, so an unset MenuButton defaults to ButtonBack (0), not to the null entry.
/// </summary>
Player_Skill=0x5,HeroHome=0x6,HeroUI=0x7,HeroSkill=0x8,Camp=0x9,PVP=0xa,
/// <summary>
/// 0xe is unused between HeroSummo and OpenMail.
/// </summary>
DeCompose=0xb,MyAvatar=0xc,HeroSummo=0xd,OpenMail=0xf,SomeShopS=0x10,
Player_UpGrade=0x11,Player_UpLv=0x12,DailyQuest=0x13,RelationShip=0x14,}
public enum TipLocation{
TipIn_Null=0,TipIn_Fighting=0x1,TipIn_Home=0x2,TipIn_Hero=0x3,TipIn_Artifact=0x4,
TipIn_Shrine=0x5,TipIn_Battlefield1=0x6,TipIn_Battlefield2=0x7,TipIn_Duplicate=0x8,TipIn_Friends=0x9}
public enum SkillDataView{
	UiSkillGetDataTypeNull=0,	//none
	NowSkillData=1,	//Current level skill data
	NextLvlSkillData=2,
	NextQualitySkillData=3,	//Next quality skill data
}
//skill UI interface role
public enum RoleSide{
	RoleNull=0,	//null
	RolePlayer=1,	//player
	RoleHero=2,	//Hero
}
public enum SkillPanelTab{
	skill=0,	//skill
	describe=1,	//description
	friend=2	//Friends
}
// skill UI interface data access choice type type
public enum SkillSource{
	UiSkillNull=0,	//none
	PlayerSkill=1,	//Normal skills
	FriendSkill=2,	//Friends Skills
	MonsterSkill=3,	//Monster skills
}
// lottery call type
public enum SummonCallKind{
	call_null=0,
	normalcall=1,
	sscall=2,
	call10Times=3,
	supercall=4
}
}
namespace Battle{public enum RankBoardKind{
rct_arena_rank=0,
rct_sobattle_rank=0x1,
rct_so_LS=0x2,
}
public enum PlayTrackKind{
PT_BG=0x0,	//background music
PT_Effect=0x1,	//sound effects
PT_JuQing=0x2,	//script storyline music
}
public enum MallKind{MallNull=0,
/// <summary>
/// Implicit numbering: SmallMall is 1 through YuanzhengMall at 6.
/// </summary>
SmallMall,
BigMall,
MeritMall,
ReputeMall,
GonghuiMall,
YuanzhengMall,
}
public enum CheckState{
State_Null,
State_Check,
State_Tiping,
}
public enum PurchaseKind{none=0,chongzhi=0x1,tequan=0x2,}
public enum CurrencyKind {none=0x00,zuanshi=0x01,youxibi=0x02}
}
namespace Battle2{
public enum BattleFlowNode{Node_Null=0,Transitions=0x1,Tip=0x2,Fighting=0x3,EndWait=0x4,PlayWinMovie=0x5,ShowResultUI=0x6,ShowUITip=0x7,ShowManjingtou=0x8,}
/// <summary>
/// NoCondition is -1 and 0 is ConditionFinish, so a default-initialised value reads as finished
/// rather than as no condition.
/// </summary>
public enum BattleEndCondition{NoCondition=-0x1,ConditionFinish=0x0,NOEnemy=0x1,BeatEnemyNum=0x2,UntilTime=0x3,KillSomeOne=0x4,}
public enum KnockbackKind{nl=0,flyUp=0x1,pushOut=0x2,jumpUp=0x3,myHandle=0x4,}
public enum GaugeOperation{nullg=0,addg=0x1,subg=0x2,}
public enum BattleModeKind{Type_Null=0,Normal=0x1,PK=0x2,Explore_Normal=0x3,Explore_PK=0x4,Train=0x5,Shilian=0x6,FriendsLearn=0x7,GuildDu=0x8,Yuanzheng=0x9,}
public enum OutcomeKind{DrawCondition=0,WinCondition=0x1,LoseCondition=0x2,}
/// <summary>
/// Same layout as BattleEndCondition: the default 0 is ConditionFinish, and NoCondition sits at -1.
/// </summary>
public enum FailureCondition{NoCondition=-0x1,ConditionFinish=0x0,HeroDeath=0x1,NotBeatEnemyNum=0x2,FriendAllDie=0x3,LimitTime=0x4,ZhuchengDie=0x5,}
public enum TargetChangeReason{ChangeNull=0,PlayerUseSkill=0x1,PlayerChooseTar=0x2,PlayerByAttack=0x3,ChangeBySkill=0x4,ChangeTarByBT=0x5,}
/// <summary>
/// Numbers skip 20 to 28. maxBuff000000 at 1000 sits above every listed state rather than one past
/// the last.
/// </summary>
internal enum StatusEffect{wudi=1,zhongdu=2,jiasuo=3,yunxuan=4,chenmo=5,yinshen=6,fanyin=7,youbu=8,chanrao=9,bianyang=10,shuimian=11,gongjijinyong=12,gongjiluokong=13,chuifeng=14,momian=15,qihua=16,jinhua=17,mori=18,jianhujia=19,zhanhou=29,mabi=30,maxBuff000000=1000,}
/// <summary>
/// maxValue equals the number of colors (0 to 3), so it serves as an array length or an exclusive
/// loop bound.
/// </summary>
public enum ColorTier{white=0,red=0x1,yellow=0x2,green=0x3,maxValue=0x4,}
}
namespace App.Inventory{
public enum ItemKind{it_none=0,it_item=0x1,it_equip=0x2,it_resource=0x3,}
public enum ChatChannel{none=0,World=0x1,Union=0x2,}
public enum DungeonInfoKind{DungeonNull=0,BattleField=0x1,NormalDuInfo=0x2,EliteDuInfo=0x3,SpecialInfo=0x4,PVP=0x5,Explorer=0x6,}
public enum BarrierKind{BarriersTypeNull=0,KillAllInLimTime=0x1,HoldOnTime=0x2,KillBoss=0x3,KillElite=0x4,SpecialChallenge=0x5,}
public enum LevelCondition{ConditionNull=0,FriendAllDie=0x1,OutLimitTime=0x2,}
public enum AiStateKind{AIStateNull=0,AIStateWait=0x1,AIStateAction=0x2,AIStateBattle=0x3,AIStateDeath=0x4,}
public enum AiPhaseKind{AIActionNull=0,AIActionStart=0x1,AIActionExecute=0x2,AIActionExit=0x3,}
public enum UnionAction{None=0,JoinU=0x1,CreateU=0x2,SearchU=0x3,}
/// <summary>
/// none and all are both 0, so a stored 0 cannot say which was meant.
/// </summary>
public enum ItemCategory{none=0,all=0,property=0x1,equip=0x2,material=0x3,equipment=0x4,}
public enum MessageScope{none=0,PublicMessage=0x1,UnionMessage=0x2,}
/// <summary>
/// SetCaptionUi at 100 is declared before Yuanzheng at 8. Enum.GetValues returns them sorted by
/// value, so Yuanzheng comes first there.
/// </summary>
public enum DungeonCategory{DungeonNull=0,BattleField=0x1,Normal=0x2,Execellent=0x3,SpecialEvent=0x4,PVP=0x5,Explorer=0x6,Exam=0x7,SetCaptionUi=100,Yuanzheng=0x8,}
public enum PhaseState{stay=0,begin=0x1,over=0x2,}
public enum OwnerKind{Type_Null=0,Player=0x1,Hero=0x2,}
public enum DungeonGoal{ConditionNull=0,KillAllInLimTime=0x1,HoldOnTime=0x2,KillSomeOne=0x3,}
public enum LevelObjective{LevelNull=0,BarriersWin=0x1,HeroAlive=0x2,FriendAllAlive=0x3,WinInLimTime=0x4,}
/// <summary>
/// Values 0 to 6 line up with AiActionKind from AC_Null to AC_Defend.
/// </summary>
public enum AiActionKindAlt{AIActionNull=0,AIActionAlert=0x1,AIActionAttack=0x2,AIActionFollow=0x3,AIActionProtect=0x4,AIActionHelpCaptain=0x5,AIActionDefend=0x6,}
public enum AiBehaviourOption{AIBONull=0,AIBOOnlyNormalattack=0x1,AIBOAutoRandomSkill=0x2,}
}
namespace App.Babies{
public enum LaunchStage {
	/// <summary>
	/// Implicit values 0 to 4 follow startup order. Comparisons such as "at least pl_init_Over"
	/// depend on keeping this order.
	/// </summary>
	pl_app_init,
	pl_init_ing,
	pl_init_Over,
	pl_login_ing,
	pl_login_Over,
}
public enum MilestoneKind{
mrt_none=0,
/// <summary>
/// Numbering continues from mrt_none: this is 1 and mrt_holiday_reward is 14. Inserting a member
/// shifts all later values.
/// </summary>
mrt_first_normal_area_vic,
mrt_normal_map_star_three,
mrt_first_elite_map_vic,
mrt_aways_login,
mrt_login_allday,
mrt_player_lvl,		//player level
mrt_hero_count,		
mrt_equip_suit,
mrt_skill_count,
mrt_hero_suit,
mrt_top_up,		//Recharge
mrt_invite,		//Invite
mrt_complete_dailiy_task,		
mrt_holiday_reward,		
}
public enum DailyRewardKind{
drt_none=0,
drt_equip_lvl_up,
drt_skill_lvl_up,
drt_normal_map_victory,
drt_elite_map_victory,
drt_cost_diamond,
}
public enum DailyTaskKind{
rct_get_daily_prize=0,
rct_get_mainline_prize=1,
rct_refresh_daily=2,
rct_cost_daily_complete=3,
rct_send_suggest=4,	
/// <summary>
/// rct_max equals the count of the five entries before it.
/// </summary>
rct_max=5,	
}
public enum SdkChannel{cs_normal,cs_ralvilor}
public enum ResourceCap{
/// <summary>
/// The only member is 4; default(ResourceCap) is 0, which has no name.
/// </summary>
rsc_MAX = 4,
}
}
namespace fennoTo{public struct exmodeInputTyp{public UnityEngine.GameObject objParent;public string weaponName;public int yangShi;public bool zeroPos;}}
