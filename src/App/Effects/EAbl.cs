/*
 * Codes for scene object kinds, skill phases and activation, hero sorting, skill cast targets and
 * stacking effects, with no behaviour of their own.
 */
namespace App.Effects{public enum SceneObjectKind{noObject=0,roleObject=0x1,staticTerObject=0x2,staticBlockObject=0x3,staticBlockTerBrushObject=0x4,staticFx=0x5,sceneCam=0x6,//摄影机
}// 技能执行模式
/// <summary>
/// Phases are numbered 0 to 6 without gaps, skillNull first, so the default value is skillNull.
/// </summary>
public enum SkillPhase{skillNull=0,skillStart=0x1,skillClick=0x2,skillShoot=0x3,skillSelect=0x4,skillFollowSelect=0x5,skillWait=0x6,}
// 技能下一步执行方式
public enum SkillActivationMode{saHandle=0,saAuto=0x1,}
public enum HeroSortKind{allsort = 0,fighterSort=0,//Warrior
shoterSort=0,//Archer
magicSort=0,//法师
suportSort=0,//辅助
}
// 技能目标类型
public enum SkillCastKind{scMoment=0,scTarget=0x1,scPoint=0x2,scTargetPoint=0x3,scTargetDirect=0x4,scTargetSelf=0x5,scAura=0x6,scStatic=0x7,}
// 叠加效果类型
public enum SkillEffectKind{seasNone=0,seasDamage=0x1,seasDotDamage=0x2,seasAddBuffTime=0x3,seasAddSummTime=0x4,}
}
