namespace Attributes{public enum BattleEntityKind{BT_NONE=0,BT_MINE=1,BT_MONSTER=2,BT_BABY=3,} public enum MonsterTier{mmt_normal=0,//The normal training ground rises directly from the monster
mmt_advanced=1,//After defeating a normal training ground, a challenger can challenge
mmt_elite=2,//Elite training ground
mmt_supper=3,//Super training ground
} 
public enum HeroStatKind{ht_none=0,//No match
ht_strength=1,//force
ht_agile=2,//agile
ht_wit=3,//Intelligence
/// <summary>
/// ht_count shares 3 with ht_wit. It equals the number of real stats (1 to 3), not one past the
/// last.
/// </summary>
ht_count=3,
}
public enum JobKind{JI_none=0,//No such career
JI_fighter=0x1,//Warrior
/// <summary>
/// Values are out of declaration order: shooter is 3 and wizard 2, so sorting by value puts the
/// wizard first.
/// </summary>
JI_shooter=0x3,//Archer
JI_wizard=0x2,//法师
JI_cike=0x4,//Assassin
JI_huwei=0x5,//Ceremony Guard
JI_fuzhu=0x6,//secondary
/// <summary>
/// JI_count at 3 collides with JI_shooter although six careers are listed, and non is a second name
/// for 0, so neither can be told apart by value from the member it shares a number with.
/// </summary>
JI_count=3,
non=0,
}
public enum BabyStatus{baby_not_employ=0,//Not in use
baby_rest=0x1,//In Rest
baby_fight=0x2,//in the fight
}
public enum ConditionKind{ConditionNull=0,TargetLifeAbove=1,TargetLifeBelow=2,MyLifeAbove=3,MyLifeBelow=4,FriendLifeAbove=5,FriendLifeBelow=6,TargetDisAbove=7,TargetDisBelow=8,TargetRangeEnemyAbove=9,TargetRangeEnemyBelow=10,MyRangeEnemyAbove=11,MyRangeEnemyBelow=12,TargetHasDebuff=13,MeHasDebuff=14,TargetCareerIs=15,MeCareerIs=16,TargetAttackType=17,MeAttackType=18,TargetIsTa=19,
}
public enum LevelCriterion{lct_none=0,lct_quality=0x1,lct_lvl=0x2,
}
public enum RoleType{RT_NONE=0,RT_ROLE=1,RT_BOSS=0x2,RT_BABY=0x3,RT_NORMAL_MONSTER=4,RT_ELITE=5,RT_BUILD=0x6,RT_CAILIAO=0x7,}
// The role configures the attack type
public enum AttackType{at_none=0,at_phy=0x1,at_magic=0x2,at_real=0x3,
}
// The role configures the attack distance type
public enum RangeKind{rat_none=0,rat_naer=0x1,rat_far=0x2,
}
// The role configures the battle location type
public enum SpawnPoint{sp_none=0,sp_pos1=0x1,sp_pos2=0x2,sp_pos3=0x3,sp_pos4=0x4,
}// The role configures the racial type
public enum RaceKind{rr_none=0,rr_human=0x1,rr_orc=0x2,rr_spirit=0x3,rr_tianzai=0x4,rr_emo=0x5,rr_longzu=0x6,}
// 逻辑计算参数种类
public enum ParameterFormat{ ParameterType_Null = 0,   Num=1,     Percentage=2,      SomeId=3,}
}
