/*
 * Numeric codes the AI uses for helper commands, movement, target search and choice, triggers,
 * music, events, unit ids, messages and scene directives; they are values only, with no behaviour.
 * HelperCommand and AiActionKind line up value for value, so an int cast between them keeps the
 * member name: CH_Attack is 2 and so is AC_Attack, and CH_MoveNow is 0x65 and so is AC_MoveNow.
 * Most of these enums give 0 to a null-named member, which is what a new field of that type holds.
 */
namespace AiOrders{public enum HelperCommand{CH_Null=0,CH_Alert=0x1,CH_Attack=0x2,CH_Follow=0x3,CH_Protect=0x4,CH_HelpCaptain=0x5,CH_Defend=0x6,CH_FollowNow=0x63,CH_FuckIt=0x64,CH_MoveNow=0x65,}
// ai的移动类型
public enum MoveOrder{Move_Null=0,NoMove=0x1,MoveTo_Role=0x2,MoveTo_Pos=0x3,MoveTo_RandomPos=0x4,MoveTo_AroundRandomPos=0x5,MoveTo_Team=0x6,MoveTo_PlayerTeam=0x7,MoveAway_Role=0x65,MoveAway_Pos=0x66,MoveTo_PosByList=0x67,}
// ai类型
public enum TargetSearchMode{AC_NearEnemy=0,AC_NearTa=0x1,AC_NearPalyer=0x2,}// ai的指令
/// <summary>
/// Same names as in HelperCommand but packed from 1 to 5, so an int cast does not carry the name
/// across: OrderKind.FollowNow is 4, which as a HelperCommand is CH_Protect.
/// </summary>
public enum OrderKind{Order_null=0,FuckIt=0x1,Follow=0x2,Attack=0x3,FollowNow=0x4,MoveNow=0x5,}
/// <summary>
/// MyAvatar is 0, so a default ControlAction is MyAvatar rather than a null member; values run
/// without gaps up to BTTrainBoxMax at 10.
/// </summary>
public enum ControlAction{MyAvatar=0,Head_0=0x1,Head_1=0x2,Head_2=0x3,Movepos=0x4,UseSkill1=0x5,ChangeTarget=0x6,AutoFight=0x7,KillThisOne=0x8,UseWenzhangSkill=0x9,BTTrainBoxMax=0xa,
}
// ai触发类型
public enum TriggerCondition{cdt_null=0,cdt_AtTime=0x1,cdt_GapTime=0x2,cdt_GapTimeNum=0x3,cdt_AtTimeAfterCreate=0x4,cdt_RoleAppear=0xb,cdt_RoleDie=0xc,cdt_RoleLive=0xd,cdt_RoleHp=0xe,cdt_RoleAtPos=0xf,cdt_RoleUseSkill=0x10,}
// ai的音乐
public enum MusicCue{PlayNull=0,PlayBg=0x1,PlayThisMusic=0x2,PlayEve=0x3,PlayEliteAppear=0x4,PlayBossAppear=0x5,}// ai事件类型
public enum EventKind{EventNull=0,eve_VariableTimeCreate=0x1,eve_StationaryTimeCreate=0x2,eve_LoopListCreate=0x3,eve_NoMonsterNow=0x4,eve_GailvCreateEnemy=0x5,eve_CreateTaByTime=0x6,eve_EventCreate=0x7,eve_BSEvent=0x8,}
// 目标类型
public enum TargetChoice{Choose_Null=0,AttackMe=0x1,InAlert=0x2,NearInAlert=0x3,InView=0x4,NearInView=0x5,AttackCaptain=0x6,CaptainAttack=0x7,InAttackView=0x8,NearInAttackView=0x9,NearInViewPlayer=0xa,NearInViewTa=0xb,NearInAlertPlayer=0xc,NearInAlertTa=0xd,In7View=0xe,InAlertAdd=0xf,}
/// <summary>
/// AC_Fight, 7, has no HelperCommand counterpart, so casting it gives a HelperCommand value with no
/// name.
/// </summary>
public enum AiActionKind{AC_Null=0,AC_Alert=0x1,AC_Attack=0x2,AC_Follow=0x3,AC_Protect=0x4,AC_HelpCaptain=0x5,AC_Defend=0x6,AC_Fight=0x7,AC_FollowNow=0x63,AC_FuckIt=0x64,AC_MoveNow=0x65,}
public enum BelongKind{Belong_Null=0,Order=0x1,EnvironmentCondition=0x2,TeamMode=0x3,RoleActionMode=0x4,}
// ai的id
public enum UnitIdentity{id_null=0,id_Player=0x1,id_hero1=0x2,id_hero2=0x3,id_hero3=0x4,id_hero4=0x5,id_herohelp=0x6,id_PkPlayer=0xb,id_Pkhero1=0xc,id_Pkhero2=0xd,id_Pkhero3=0xe,id_Pkhero4=0xf,id_Zhaohuanguaiwu=-3,id_Zhaohuanyingxiong=-4,}
// 消息类型
public enum GameMessageKind{MessageNull=0,msg_ReduceEnemy=0x1,msg_HeroDeath=0x2,msg_FriendDie=0x3,msg_EnemyAllDown=0x4,msg_FriendAllDown=0x5,msg_SomeOneBeKilled=0x6,msg_CreateEnemy=0x7,msg_CreateEnemyVariableTime=0x8,msg_CreateEnemySameTime=0x9,msg_CreateEnemyLoopList=0xa,msg_CreateEnemyNoMonsterNow=0xb,msg_CreateEnemyNoMonsterNowLimitTime=0xc,msg_SceneLimTimeOut=0xd,msg_UntilTimeOut=0xe,msg_GailvCreateEnemy=0xf,msg_CreatTaByTime=0x10,}
// 事件产生的效果
public enum GameDirective{do_null=0,do_CreateNewEve=0x1,do_DelEve=0x2,do_CreateRole=0x3,do_RoleMove=0x4,do_RoleUseSkill=0x5,do_PlotDialog=0x6,do_MoveCamera=0x7,do_Tip=0x8,do_MapTip=0x9,do_Win=0xa,do_Lose=0xb,do_CreatePlayer=0xc,do_CreatePkPlayer=0xd,do_ShowFuhuo=0xe,do_CreateTa=0xf,do_DelTa=0x10,do_Deliver=0x11,do_ExplosionMoney=0x12,do_KillSome=0x13,do_ShowBTTip=0x14,do_StopAllAiAndLg=0x15,do_CycleRoleSelfDirect=0x16,do_HideUIAndPlayerNoOp=0x17,do_CameraCG=0x18,do_Manjingtou=0x19,}
}
