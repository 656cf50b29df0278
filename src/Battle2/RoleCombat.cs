/*
 * Combat arithmetic for one role: a once-per-second health and mana regeneration tick, and damage
 * results for normal, magic, real and skill hits. Every method reads mProp, so SetRoleLogic or
 * SetProps must come first. UpdateRegen reads Time.deltaTime, so calling it each frame advances a
 * timer that runs RegenerateTick once per elapsed second. The damage methods roll dodge, jitter
 * the attack by a band that narrows with its size, pass it through CalcDamage and/or
 * ScaleByResistance, then roll a critical multiplier; when a PropertySet is passed, its propList
 * values replace mProp's own for the attacker side.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using App.Effects;
using Game.Core;

namespace Battle2
{
    public class RoleCombat
    {
        public RoleCombat() { }

        //一个实体物体
        public xdBaseRoleLogic RoleLogic;
		//属性
		public AttrSet	mProp;
		//属性更新事件列表
		public List<AttrSet> mUpdateEventPropList = new List<AttrSet>(0);

        //减少恢复速度的时间和比率
        public float reduceRecHealth,reduceRecHealthAge;
		
		//计时器
		float tM;
		
		//设置
		public void SetRoleLogic( xdBaseRoleLogic i ){

			// If i is null, mProp keeps its previous value.
			RoleLogic = i;
			if ( RoleLogic )
				mProp = RoleLogic.propIO;
		}
        //开始
        public void UpdateRegen()
        {
			
			// Nothing advances while the role is missing, recycled or dead, so both the timer and
			// the reduction countdown pause.
			if (!RoleLogic || RoleLogic.mRecycleFlag || RoleLogic.isRoleDead()) return;
            tM += UnityEngine.Time.deltaTime;
            
            reduceRecHealthAge -= UnityEngine.Time.deltaTime;
			
			// Once more than a second has built up, the timer returns to 0 and the extra fraction
			// is dropped; the countdown is kept from going below 0 before the tick reads it.
			if (tM > 1 ){
				if ( reduceRecHealthAge < 0 ) reduceRecHealthAge = 0;
	            tM = 0;
	            RegenerateTick();
	        }
        }
		
		//等级改变
		public void SetProps( AttrSet i ){
			
			mProp = i;
		}
		
		//受到伤害
		public void ApplyChange( PropertySet i ){
			
			mProp.A( i );
		}
		
		//角色属性更新 1s更新一次
        private void RegenerateTick()
        {
			//生命恢复
            float ls0 = mProp.A( RoleProperty.rpHealth );
            float ls1 = mProp.B( RoleProperty.rpHealth );
            float ls2;

            // Example: with ls0 = 1000, rpHealthRecv 5 and rpHealthRecvPre 0.01, a tick adds 5 +
            // 10 = 15, or 7.5 while the reduction runs with reduceRecHealth 0.5.
            if (reduceRecHealthAge > 0)
            {
                ls2 = (mProp.A(RoleProperty.rpHealthRecv) + ls0 * mProp.A(RoleProperty.rpHealthRecvPre));
                ls1 += ls2 * reduceRecHealth;
                
            }
            else
            {
                ls1 += mProp.A(RoleProperty.rpHealthRecv);
                ls1 += ls0 * mProp.A(RoleProperty.rpHealthRecvPre);
            }

            // The result is clamped into [0, ls0] before being written back.
            ls1 = Mathf.Max( Mathf.Min(ls0,ls1) , 0 );
            
            mProp.a( RoleProperty.rpHealth,ls1 );
			
			//魔法恢复
			float ls5 = mProp.B( RoleProperty.rpMana );
            ls5 += mProp.A( RoleProperty.rpManaRecv );
			// Mana follows the same pattern with no reduction: the rpManaRecv value is added and
			// the sum is clamped into [0, mProp.A(rpMana)].
			ls5 = Mathf.Max( Mathf.Min(mProp.A( RoleProperty.rpMana ),ls5) , 0 );

            mProp.a( RoleProperty.rpMana, ls5 );

        }
		
		public static float Difference( float i,float j ){

			float ls1 = i - j;

			return ls1;
		}
		
		
		/// <summary>
		/// Negative j is raised to 0, then k is subtracted, and m = 14.5 × l + 100. Example: i =
		/// 100, j = 50, k = 10, l = 2 give j = 40, m = 129, r = 100 × 129 / 169 ≈ 76.3; with j = 20
		/// and k = 30, j becomes −10 and r = 100 × 139 / 129 ≈ 107.8. Results below 1 become 1.
		/// </summary>
		public static float CalcDamage( float i,float j,float k,float l ){
			
			if ( j < 0 ) j = 0;
			j = RoleCombat.Difference( j,k );

			float m = (14.5f * l + 100);
			
			float r = 0;
			
			if ( j < 0 )
				r = i * ((m - j) / m);
			else
				r = i * (m / (m + j));
				
			if (r < 1)
				r = 1;
			
			return r;
		}
		
		/// <summary>
		/// For positive j, i is scaled by 500 / (j + 500), so i = 200 with j = 500 gives 100; zero
		/// or negative j leaves i unchanged, and the result is never below 1.
		/// </summary>
		public static float ScaleByResistance( float i,float j ){
			
			float lrt = i;
			if ( j > 0 ){
				
				lrt *= 500/(j+500);
				
			}
			
			if (lrt < 1)
				lrt = 1;
			
			return lrt;
		}
		
		//计算伤害
		public fennoTo.xdDamageInfo ComputeDamage( xdBaseRoleLogic i,PropertySet j ){
			
			// The rpDamageSort value picks the formula: above 1 gives real damage, above 0 up to 1
			// gives magic, and 0 or below gives normal.
			float rs0 = mProp.a( RoleProperty.rpDamageSort );
			if ( rs0 > 0 ){
				if ( rs0 > 1 )
					return ComputeRealDamage( i,j );
				else
					return this.ComputeMagicDamage( i,j );
			} else
				return this.ComputeNormalDamage( i,j );
		}
		
		//普通攻击，减去 等级防御力
		public fennoTo.xdDamageInfo ComputeNormalDamage( xdBaseRoleLogic i,PropertySet j ){

            fennoTo.xdDamageInfo rLr;
			
			// Dodge happens when a uniform roll in [0, 1] does not exceed the target's rpDodgePre,
			// so 0.2 dodges about one hit in five.
			float rDodge = i.propIO.A( RoleProperty.rpDodgePre );
			if ( UnityEngine.Random.Range(0f, 1f) > rDodge ){
				rLr.type = DamageType.normal;
			} else {
				rLr.type = DamageType.dodge;
			}
			
			//闪躲
			if ( rLr.type == DamageType.dodge ){
				rLr.damage = 0;
			} else {
				float rLevel = mProp.A( RoleProperty.rpLevel );
				float rAtk;
				
				// A non-null j supplies attack, rpDefenseSpPre, critical chance and critical
				// multiplier from its propList, indexed by the RoleProperty value; otherwise mProp
				// supplies them.
				if (j != null)
					rAtk = j.propList[(int)RoleProperty.rpAttack];
				else
					rAtk = mProp.A( RoleProperty.rpAttack );
				
				
				
				// Attack is jittered by ±20% below 20, ±15% below 30, ±10% below 40, ±7% below 50
				// and ±5% otherwise, measured on its absolute value; an attack of 35 ends between
				// 31.5 and 38.5.
				float rs3 = Mathf.Abs( rAtk );
				if (rs3 < 20)
                {
					rAtk += rAtk * UnityEngine.Random.Range(-0.2f,0.2f);
                }
                else if (rs3 < 30)
                {
					rAtk += rAtk * UnityEngine.Random.Range(-0.15f,0.15f);
                }
                else if (rs3 < 40)
                {
					rAtk += rAtk * UnityEngine.Random.Range(-0.1f,0.1f);
                }
                else if (rs3 < 50)
                {
					rAtk += rAtk * UnityEngine.Random.Range(-0.07f,0.07f);
                }
                else
                {
					rAtk += rAtk * UnityEngine.Random.Range(-0.05f,0.05f);
                }
				
				float rDefense = i.propIO.A( RoleProperty.rpDefense );
				float rR;
				
				if (j != null)
					rR = j.propList[(int)RoleProperty.rpDefenseSpPre];
				else
					rR = mProp.A( RoleProperty.rpDefenseSpPre );
				
				// Defense comes from the target, and rpDefenseSpPre and level come from the
				// attacker side.
				rLr.damage = RoleCombat.CalcDamage( rAtk,rDefense,rR,rLevel );

				float rDblHitPre;
				
				if (j != null)
					rDblHitPre = j.propList[(int)RoleProperty.rpAttackDblHitPre];
				else
					rDblHitPre = mProp.A( RoleProperty.rpAttackDblHitPre );
				
				// The critical roll follows the same rule as dodge; a critical multiplies the
				// damage by rpAttackDblPre and replaces the type.
				if ( UnityEngine.Random.Range(0f, 1f) > rDblHitPre ){
					
					rLr.type = DamageType.normal;
					
				} else {
					rLr.type = DamageType.critical;
					if (j != null)
						rLr.damage *= j.propList[(int)RoleProperty.rpAttackDblPre];
					else
						rLr.damage *= mProp.A( RoleProperty.rpAttackDblPre );
				}		
				
			}
			
			//攻击方式
			rLr.attackType = DamageCategory.physical; 
			//攻击参考属性
			rLr.type2 = DamageType.normal; 
			
			return rLr;
		}
		
		//魔法攻击
		public fennoTo.xdDamageInfo ComputeMagicDamage( xdBaseRoleLogic i,PropertySet j ){
			
			fennoTo.xdDamageInfo rLr;
			
			float rDodge = i.propIO.A( RoleProperty.rpDodgePre );
			if ( UnityEngine.Random.Range(0f, 1f) > rDodge ){
				rLr.type = DamageType.magic;
			} else {
				rLr.type = DamageType.dodge;
			}
			
			//闪躲
			if ( rLr.type == DamageType.dodge ){
				rLr.damage = 0;
			} else {
				
				float rLevel = mProp.A( RoleProperty.rpLevel );
				float rAtk;
				
				//在场景战斗中， 用使用者的属性攻击
				if (j != null)
					rAtk = j.propList[(int)RoleProperty.rpAttack];
				else
					rAtk = mProp.A( RoleProperty.rpAttack );
				
				float rs3 = Mathf.Abs( rAtk );
				if (rs3 < 20)
                {
					rAtk += rAtk * UnityEngine.Random.Range(-0.2f,0.2f);
                }
                else if (rs3 < 30)
                {
					rAtk += rAtk * UnityEngine.Random.Range(-0.15f,0.15f);
                }
                else if (rs3 < 40)
                {
					rAtk += rAtk * UnityEngine.Random.Range(-0.1f,0.1f);
                }
                else if (rs3 < 50)
                {
					rAtk += rAtk * UnityEngine.Random.Range(-0.07f,0.07f);
                }
                else
                {
					rAtk += rAtk * UnityEngine.Random.Range(-0.05f,0.05f);
                }
				
				// Same steps as ComputeNormalDamage, with rpMagicDefense and rpMagicDefenseSpPre
				// in place of the physical values.
				float rDefense = i.propIO.A( RoleProperty.rpMagicDefense );
				float rR;
				
				//在场景战斗中， 用使用者的属性攻击
				if (j != null)
					rR = j.propList[(int)RoleProperty.rpMagicDefenseSpPre];
				else
					rR = mProp.A( RoleProperty.rpMagicDefenseSpPre );
				
				rLr.damage = RoleCombat.CalcDamage( rAtk,rDefense,rR,rLevel );
				
				float rDblHitPre;
				
				if (j != null)
					rDblHitPre = j.propList[(int)RoleProperty.rpAttackDblHitPre];
				else
					rDblHitPre = mProp.A( RoleProperty.rpAttackDblHitPre );				

				if ( UnityEngine.Random.Range(0f, 1f) > rDblHitPre ){
					
					rLr.type = DamageType.magic;
					
				} else {
					rLr.type = DamageType.critical;
					if (j != null)
						rLr.damage *= j.propList[(int)RoleProperty.rpAttackDblPre];
					else
						rLr.damage *= mProp.A( RoleProperty.rpAttackDblPre );
				}
				
			}
			
			//攻击方式
			rLr.attackType = DamageCategory.physical; 
			//攻击参考属性
			rLr.type2 = DamageType.magic; 
			
			return rLr;
		}
		
		//真实伤害
		public fennoTo.xdDamageInfo ComputeRealDamage( xdBaseRoleLogic i,PropertySet j ){

            fennoTo.xdDamageInfo rLr;
			
			float rDodge = i.propIO.A( RoleProperty.rpDodgePre );
			if ( UnityEngine.Random.Range(0f, 1f) > rDodge ){
				rLr.type = DamageType.real;
			} else {
				rLr.type = DamageType.dodge;
			}
			
			
			//闪躲
			if ( rLr.type == DamageType.dodge ){
				rLr.damage = 0;
			} else {
				
				float rDamage;
				
				//在场景战斗中， 用使用者的属性攻击
				if (j != null)
					rDamage = j.propList[(int)RoleProperty.rpAttack];
				else
					rDamage = mProp.A( RoleProperty.rpAttack );
				
				float rs3 = Mathf.Abs( rDamage );
				if (rs3 < 20)
                {
					rDamage += rDamage * UnityEngine.Random.Range(-0.2f,0.2f);
                }
                else if (rs3 < 30)
                {
					rDamage += rDamage * UnityEngine.Random.Range(-0.15f,0.15f);
                }
                else if (rs3 < 40)
                {
					rDamage += rDamage * UnityEngine.Random.Range(-0.1f,0.1f);
                }
                else if (rs3 < 50)
                {
					rDamage += rDamage * UnityEngine.Random.Range(-0.07f,0.07f);
                }
                else
                {
					rDamage += rDamage * UnityEngine.Random.Range(-0.05f,0.05f);
                }
				
                // Real damage skips CalcDamage; ScaleByResistance with 0 only raises results below
                // 1 to 1.
                rLr.damage = RoleCombat.ScaleByResistance(rDamage, 0);
				
				float rDblHitPre;
				
				if (j != null)
					rDblHitPre = j.propList[(int)RoleProperty.rpAttackDblHitPre];
				else
					rDblHitPre = mProp.A( RoleProperty.rpAttackDblHitPre );
				
				if ( UnityEngine.Random.Range(0f, 1f) > rDblHitPre ){
					
					rLr.type = DamageType.real;
				} else {
					
					rLr.type = DamageType.critical;
					
					if (j != null)
						rLr.damage *= j.propList[(int)RoleProperty.rpAttackDblPre];
					else
						rLr.damage *= mProp.A( RoleProperty.rpAttackDblPre );
					
				}
			}
			
			//攻击方式
			rLr.attackType = DamageCategory.physical; 
			//攻击参考属性
			rLr.type2 = DamageType.real; 
			
			return rLr;
		}
		
		
		//阵法攻击计算
		public fennoTo.xdDamageInfo ComputeSkillDamage( SkillEffectHandler i,xdBaseRoleLogic j,PropertySet k ){

			float forSkill = mProp.a( RoleProperty.rpDamageSort );
			
			// The skill template's effectType picks the formula; set_normal uses the plain normal
			// attack without the template, and any kind not listed uses ComputeSkillNormalDamage.
			switch (i.Template.effectType){
			case Equipment.SkillDamageKind.set_magicDamage:
                return ComputeSkillMagicDamage(i, j, k);
			case Equipment.SkillDamageKind.set_realDamage:
            return ComputeSkillRealDamage(i, j, k);
			case Equipment.SkillDamageKind.set_lifeRec:
            return this.ComputeSkillLifeRecovery(i, j, k);
			case Equipment.SkillDamageKind.set_magicRec:
            return ComputeSkillManaRecovery(i, j, k);
			case Equipment.SkillDamageKind.set_normal:
            return ComputeNormalDamage(j, k);
			default:
				return ComputeSkillNormalDamage( i,j,k );
			}
		}
		
		//一般阵法伤害计算
		fennoTo.xdDamageInfo ComputeSkillNormalDamage( SkillEffectHandler i,xdBaseRoleLogic j,PropertySet k ){
			
			fennoTo.xdDamageInfo rLr;
			
			//倍数
			float c12 = i.Template.spellModifyValue;
			//等级伤害
			float c13 = i.Template.lvlEffectValue;
			
			//在场景战斗中， 用使用者的属性攻击
			float l2;
			if (k != null)
				l2 = k.propList[i.Template.impact_type];
			else
				l2 = mProp.A( (RoleProperty)i.Template.impact_type );
				
			// The base is the stat chosen by impact_type times spellModifyValue plus
			// lvlEffectValue, for example 100 × 1.5 + 20 = 170.
			l2 = l2*c12 + c13;
			
			//减去等级防御力
			float l0 = mProp.A( RoleProperty.rpLevel );
			float l1 = j.propIO.A( RoleProperty.rpDefense );
			
			//在场景战斗中， 用使用者的属性攻击
			float l5;
			if (k != null)
				l5 = k.propList[(int)RoleProperty.rpDefenseSpPre];
			else
				l5 = mProp.A( RoleProperty.rpDefenseSpPre );
				
			float l3 = mProp.A( RoleProperty.rpRealDefensePre );
			
			// The base goes through CalcDamage with the target's defense, then through
			// ScaleByResistance with mProp's rpRealDefensePre value; unlike plain attacks, there
			// is no dodge, jitter or critical roll.
			rLr.damage = RoleCombat.ScaleByResistance( RoleCombat.CalcDamage(l2,l1,l5,l0),l3 );
			rLr.type = DamageType.normal;
			
			//攻击方式
			rLr.attackType = DamageCategory.skill; 
			//攻击参考属性
			rLr.type2 = DamageType.normal; 
			
			return rLr;
		}
		//阵法魔法伤害计算
		fennoTo.xdDamageInfo ComputeSkillMagicDamage( SkillEffectHandler i,xdBaseRoleLogic j,PropertySet k ){
			fennoTo.xdDamageInfo rLr;
			
			//倍数
			float c12 = i.Template.spellModifyValue;
			//等级伤害
			float c13 = i.Template.lvlEffectValue;
			
			//在场景战斗中， 用使用者的属性攻击
			float l2;
			if (k != null)
				l2 = k.propList[i.Template.impact_type];
			else
				l2 = mProp.A( (RoleProperty)i.Template.impact_type );
			
			l2 = l2*c12 + c13;
			
			//减去等级防御力
			float l0 = mProp.A( RoleProperty.rpLevel );
			float l1 = j.propIO.A( RoleProperty.rpMagicDefense );
			
			//在场景战斗中， 用使用者的属性攻击
			float l5;
			if (k != null)
				l5 = k.propList[(int)RoleProperty.rpMagicDefenseSpPre];
			else
				l5 = mProp.A( RoleProperty.rpMagicDefenseSpPre );
			
			float l3 = mProp.A( RoleProperty.rpRealDefensePre );
			
			// Same as ComputeSkillNormalDamage, using the magic defense values.
			rLr.damage = RoleCombat.ScaleByResistance( RoleCombat.CalcDamage(l2,l1,l5,l0),l3 );
			rLr.type = DamageType.magic;
			//攻击方式
			rLr.attackType = DamageCategory.skill; 
			//攻击参考属性
			rLr.type2 = DamageType.magic; 
			return rLr;
		}
		//阵法真实伤害计算
		fennoTo.xdDamageInfo ComputeSkillRealDamage( SkillEffectHandler i,xdBaseRoleLogic j,PropertySet k ){
			fennoTo.xdDamageInfo rLr;
			
			//倍数
			float c12 = i.Template.spellModifyValue;
			//等级伤害
			float c13 = i.Template.lvlEffectValue;
			
			//在场景战斗中， 用使用者的属性攻击
			float l2;
			if (k != null)
				l2 = k.propList[i.Template.impact_type];
			else
				l2 = mProp.A( (RoleProperty)i.Template.impact_type );
			
			l2 = l2*c12 + c13;
			
			// No defense step; only the floor of 1 applies.
			rLr.damage = RoleCombat.ScaleByResistance( l2, 0 );
			rLr.type = DamageType.real;
			//攻击方式
			rLr.attackType = DamageCategory.skill; 
			//攻击参考属性
			rLr.type2 = DamageType.real; 
			return rLr;
		}
		//阵法生命恢复
		fennoTo.xdDamageInfo ComputeSkillLifeRecovery( SkillEffectHandler i,xdBaseRoleLogic j,PropertySet k ){
			fennoTo.xdDamageInfo rLr;
			
			//倍数
			float c12 = i.Template.spellModifyValue;
			//等级伤害
			float c13 = i.Template.lvlEffectValue;

			//在场景战斗中， 用使用者的属性攻击
			float l2;
			if (k != null)
				l2 = k.propList[i.Template.impact_type];
			else
				l2 = mProp.A( (RoleProperty)i.Template.impact_type );

			l2 = l2*c12 + c13;
			
			// The recovery amount is the base value unchanged, with no floor, so it can be 0 or
			// negative.
			rLr.damage = l2;
			rLr.type = DamageType.recovery;
			//攻击方式
			rLr.attackType = DamageCategory.skill;
			//攻击参考属性
			rLr.type2 = DamageType.recovery; 
			return rLr;
		}
		//阵法魔法恢复
		fennoTo.xdDamageInfo ComputeSkillManaRecovery( SkillEffectHandler i,xdBaseRoleLogic j,PropertySet k ){
            fennoTo.xdDamageInfo rLr;
			// Returns a zero amount with the recoveryMagic kind whatever the arguments.
			rLr.damage = 0;
			rLr.type = DamageType.magic;
			rLr.attackType = DamageCategory.skill;
			rLr.type2 = DamageType.recoveryMagic;
			return rLr;
		}
    }
}
