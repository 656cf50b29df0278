/*
 * Codes for parameter kinds, leaderboard scope, connection states, relations, union ranks, status,
 * damage and role properties; values only.
 */
namespace Game.Core{public enum ParamKind{none=0,role=0x1,equip=0x2,place=0x3,number=0x4,quality=0x5,time=0x6,skill=0x7,str=0x8,hero=0x9,}
/// <summary>
/// No member is 0, so a default LeaderboardScope holds a value with no name; the same holds for
/// UnionJobRank.
/// </summary>
public enum LeaderboardScope{pd_world=0x1,pd_gonghui=0x2,pd_private=0x3,pd_lb_normal=0x4,pd_lb_super=0x5,}
public enum EnterState{cs_init=0,cs_enter_ask=0x1,cs_enter_ok=0x2,cs_enter_error=0x3,}
public enum RelationKind{normal=0,alliance=0x1,against=0x2,}
public enum DamageCategory{physical=0,skill=0x1,}
/// <summary>
/// States come in ask, ok, error triples, gate at 1 to 3 and query at 4 to 6, after ss_init at 0.
/// </summary>
public enum ServerConnectState{ss_init=0,ss_gate_ask=0x1,ss_gate_ok=0x2,ss_gate_error=0x3,ss_query_ask=0x4,ss_query_ok=0x5,ss_query_error=0x6,}
public enum UnionJobRank{uj_member=0x1,uj_zhanghlao=0x2,uj_huizhang=0x3,}
public enum StatusFlag{normal=0,invincible=0x1,curse=0x2,poision=0x3,magicImmune=0x4,attackImmune=0x5,death=0x6,}
public enum DamageType{normal=0,magic=0x1,real=0x2,critical=0x3,recovery=0x4,recoveryMagic=0x5,dodge=0x6,}
/// <summary>
/// none repeats rpNull's 0; rpMaxValue, 41, is one above rpTenacity at 40, so every property value
/// fits an index below it.
/// </summary>
public enum RoleProperty{rpNull=0,rpHealth=1,rpHealthRecv=2,rpMana=3,rpManaRecv=4,rpSunViewDist=5,rpNightViewDist=6,rpRotSpeed=7,rpWalkSpeed=8,rpDefenseSpPre=9,rpMagicDefenseSpPre=10,rpAttack=11,rpNoAttack=12,rpAttackCDTime=13,rpAttackDblPre=14,rpAttackDblHitPre=15,rpDefense=16,rpMagicDefense=17,rpDodgePre=18,rpHealthStealPre=19,rpShield=20,rpDamageSort=21,rpLevel=22,rpQuality=23,rpAttackView=24,rpAlertView=25,rpAiView=26,rpEyeView=27,rpAlertAttackSort=28,rpShootAttack=29,epe_strength=30,epe_agile=31,epe_wit=32,eps_Stamina=33,rpHealthRecvPre=34,rpRealDefensePre=35,rpSkillCDReducePre=36,rpMagicAttack=37,rpMagicShield=38,rpDamageReduce=39,rpTenacity=40,rpMaxValue=41,none=0,}
}
