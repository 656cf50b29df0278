/*
 * Applies one configured skill effect to a target role for a skill or for a buff: summoning,
 * applying buffs with damage, clearing buffs by group, reducing cooldowns, or dealing direct
 * damage or healing. One of the two start overloads binds a handler to its template and owner.
 * TrySummon or ApplyEffect then does the work, and TakeObtainedBuffer hands over any buffer that
 * was kept. A one-shot modifier (effAddSub with addSubOpParam1) can be set before a call; every
 * exit path of TrySummon and ApplyEffect resets it. SkillFactory is a lazily created singleton
 * that builds skill objects or adds them as components to a GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Attributes;
using Equipment;
using Game.Core;
using App.Effects;
using Battle2;
using App.ServerConfig;
using App.UiTriggers;
using StatusEffect = App.ServerConfig.StatusEffect;

namespace App.Effects
{
    //技能效果
	public class SkillEffectHandler
	{
        public SkillEffectHandler()
        {
            
        }

        /// <summary>
        /// Drops every reference so the handler can be reused; the counters, hurtSort and the
        /// one-shot modifier are left as they are, and FallbackLogic itself stays assigned even
        /// though its contents are cleared.
        /// </summary>
        public void Reset()
        {
            Template = null;
            parentSkill = null;
            mRole = null;
            mRbfRole = null;
            mObtainSummRole = null;
            if (FallbackLogic != null)
            {
                FallbackLogic.RoleLogic = null;
                FallbackLogic.mProp = null;

                // A() is called on each non-null entry before the list is emptied, so every entry
                // gets that call exactly once.
                for (int i = 0; i < FallbackLogic.mUpdateEventPropList.Count; i++)
                {
                    if (FallbackLogic.mUpdateEventPropList[i] != null)
                    {
                        FallbackLogic.mUpdateEventPropList[i].A();
                    }
                }

                FallbackLogic.mUpdateEventPropList.Clear();
            }
        }

        /// <summary>
        /// Binds the handler to a skill. The acting role comes from the skill, and FallbackLogic is
        /// cleared so damage is computed through that role's own combat logic.
        /// </summary>
        public void start(EffectTemplate _effTplIf,xdSkillBase _parentSkill)
        {
            Template = _effTplIf;
            parentSkill = _parentSkill;
            mRole       = parentSkill.mRole;
            FallbackLogic        = null;
        }

        /// <summary>
        /// Binds the handler to a buff's combat logic. mRole is cleared, so the acting role becomes
        /// mRbfRole, which this class never assigns except for Reset clearing it; parentSkill is
        /// left as it was.
        /// </summary>
        public void start(EffectTemplate _effTplIf, RoleCombat _parentBuffer)
        {
            Template    = _effTplIf;
            FallbackLogic        = _parentBuffer;
            mRole       = null;
        }

        /// <summary>
        /// Reports only whether the target's relation to the acting role matches the template's
        /// target side; unlike CanApplyTo, it does not reject summon effects or a negative
        /// effId_Ex.
        /// </summary>
        public bool IsValidTarget(xdBaseRoleLogic _to)
        {
            if (_to == null)
            {
                return false;
            }

            // Prefers mRole and falls back to mRbfRole when mRole does not test true.
            xdBaseRoleLogic tr_Role = (!mRole) ? mRbfRole : mRole;

            RelationKind tv_QRelative = tr_Role.checkTargetRelative(_to);
            // stt_enemy accepts any relation other than alliance, stt_ours accepts only alliance,
            // and stt_anyone or stt_null accept every target.
            if (
                (Template.effectTarget == SkillTeamTarget.stt_enemy && tv_QRelative != RelationKind.alliance)
                || (Template.effectTarget == SkillTeamTarget.stt_ours && tv_QRelative == RelationKind.alliance)
                || (Template.effectTarget == SkillTeamTarget.stt_anyone || Template.effectTarget == SkillTeamTarget.stt_null)
               )
            {
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates a summoned role for sft_call or sft_copy_call templates and reports whether one
        /// was made. Any other type, or a negative effId_Ex, returns false and just consumes the
        /// modifier.
        /// </summary>
        public bool TrySummon()
        {
            // Clears the previous summon first, so a failed or non-summon call leaves no stale
            // role in mObtainSummRole.
            if (mObtainSummRole)
            {
                mObtainSummRole = null;
            }

            if (Template.effId_Ex < 0)
            {
                addSubOpParam1 = 0;
                effAddSub = SkillEffectKind.seasNone;
                return false;
            }

            if (Template.sf_Type == SkillFunctionKind.sft_call)
            {
                // The summon lasts sustainTime plus addSubOpParam1, but only when the modifier is
                // seasAddSummTime; for example, 10 + 5 = 15 seconds. The skill level and
                // mObtainSummLevel are passed along.
                mObtainSummRole = lgByUseBattleScene.inst.CreatRoleBySkill(mRole, Template.buffID, parentSkill.skTpl.lvl, mObtainSummLevel, Template.sustainTime + ((effAddSub != SkillEffectKind.seasAddSummTime) ? 0 : addSubOpParam1), true, true);
                if (mObtainSummRole != null)
                {
                    mObtainSummRole.isASummoner = true;
                }
                addSubOpParam1 = 0;
                effAddSub = SkillEffectKind.seasNone;
                return mObtainSummRole != null;
            }
            else
            if (Template.sf_Type == SkillFunctionKind.sft_copy_call)
            {
                // Copies mRole using the parent skill's role, then copies AI onto the new role
                // with the same extended duration rule as sft_call.
                mObtainSummRole = xdBattleSceneLeader.inst.copyCreateRole(mRole, parentSkill.mRole);
                if (mObtainSummRole != null)
                {
                    mObtainSummRole.isASummoner = true;
                    AiFunctions.inst.CopyAi(mRole, mObtainSummRole, Template.sustainTime + ((effAddSub != SkillEffectKind.seasAddSummTime) ? 0 : addSubOpParam1));
                }
                addSubOpParam1 = 0;
                effAddSub = SkillEffectKind.seasNone;
                return mObtainSummRole != null;
            }

            addSubOpParam1 = 0;
            effAddSub = SkillEffectKind.seasNone;
            return false;
        }

        /// <summary>
        /// Returns the buffer kept by the last ApplyEffect and clears it, so each buffer is handed
        /// out once.
        /// </summary>
        public BuffInstance TakeObtainedBuffer()
        {
            BuffInstance tr_res = mObtainBuffer;
            mObtainBuffer = null;
            return tr_res;
        }

        /// <summary>
        /// Same side test as IsValidTarget, but also rejects summon types and a negative effId_Ex,
        /// which ApplyEffect would refuse anyway. The modifier is not consumed here.
        /// </summary>
        public bool CanApplyTo(xdBaseRoleLogic _to)
        {
            if (_to == null ||
                Template.sf_Type == SkillFunctionKind.sft_call || Template.sf_Type == SkillFunctionKind.sft_copy_call || Template.effId_Ex < 0)
            {
                return false;
            }

            xdBaseRoleLogic tr_Role = (!mRole) ? mRbfRole : mRole;

            RelationKind tv_QRelative = tr_Role.checkTargetRelative(_to);
            if (
                (Template.effectTarget == SkillTeamTarget.stt_enemy && tv_QRelative != RelationKind.alliance)
                || (Template.effectTarget == SkillTeamTarget.stt_ours && tv_QRelative == RelationKind.alliance)
                || (Template.effectTarget == SkillTeamTarget.stt_anyone || Template.effectTarget == SkillTeamTarget.stt_null)
               )
            {
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies the effect to one target and returns whether it took hold. _hurtSort scales
        /// non-healing damage down. Results are left in alreadyHurt, alreadyCure, byFalseSort and
        /// mObtainBuffer for the caller to read.
        /// </summary>
        public bool ApplyEffect(xdBaseRoleLogic _to,int _hurtSort)
        {
            // Per-call results are zeroed first, so after the call they describe only this
            // application.
            alreadyHurt         = 0;
            alreadyCure         = 0;
            byFalseSort         = 0;
            mObtainBuffer       = null;
            if (_to == null ||
                Template.sf_Type == SkillFunctionKind.sft_call || Template.sf_Type == SkillFunctionKind.sft_copy_call || Template.effId_Ex < 0)
            {
                addSubOpParam1 = 0;
                effAddSub = SkillEffectKind.seasNone;
                return false;
            }

            xdBaseRoleLogic tr_Role = (!mRole) ? mRbfRole : mRole;

            RelationKind tv_QRelative = tr_Role.checkTargetRelative(_to);
            if (
                (Template.effectTarget == SkillTeamTarget.stt_enemy && tv_QRelative != RelationKind.alliance)
                || (Template.effectTarget == SkillTeamTarget.stt_ours && tv_QRelative == RelationKind.alliance)
                || (Template.effectTarget == SkillTeamTarget.stt_anyone || Template.effectTarget == SkillTeamTarget.stt_null)
               )
            {
            }
            else
            {
                addSubOpParam1 = 0;
                effAddSub = SkillEffectKind.seasNone;
                return false;
            }

            // sft_none falls through to the shared success exit.
            switch (Template.sf_Type)
            {
                case SkillFunctionKind.sft_none: break;
                case SkillFunctionKind.sft_buff:
                    {
                        bool tr_BufferOperation = true;
                        BuffData tGBI = null;

                        // Each buff entry gets its own damage computation, resist roll and
                        // application; a failed application stops the loop.
                        for (int i = 0; i < Template.list_buff.Count; i++)
                        {
                            tGBI = Template.list_buff[i];
                            //相关buff的数据和效果

                            RoleCombat tr_buffEv = (!mRole) ? FallbackLogic : mRole.mRoleBehaviorLg.inner;
                            fennoTo.xdDamageInfo tr_di = tr_buffEv.ComputeSkillDamage(this, _to, null);
                            // seasDotDamage raises the damage by that fraction; for example, 50
                            // with param 0.2 becomes 60.
                            if (effAddSub == SkillEffectKind.seasDotDamage)
                            {
                                tr_di.damage += tr_di.damage * addSubOpParam1;
                            }

                            if (tr_di.type != DamageType.recovery && tr_di.type != DamageType.recoveryMagic)
                            {
                                // Values above 5 give ×0.5, exactly 5 gives ×0.6, 4 gives ×0.7 and
                                // 3 gives ×0.8, while 2 or below keeps full damage; for example,
                                // 100 at _hurtSort 4 becomes 70.
                                if (_hurtSort > 5)
                                {
                                    tr_di.damage *= 0.5f;
                                }
                                else if (_hurtSort > 4)
                                {
                                    tr_di.damage *= 0.6f;
                                }
                                else if (_hurtSort > 3)
                                {
                                    tr_di.damage *= 0.7f;
                                }
                                else if (_hurtSort > 2)
                                {
                                    tr_di.damage *= 0.8f;
                                }
                            }


                            xdBaseRoleBufferMgr tr_buffManager = xdBaseRoleBufferMgr.inst;
                            // Only control-type buffs (stun, silence, no move, model change, no
                            // control, sleep) get the level-based resist roll.
                            if (tGBI.cType == StatusEffect.st_stun || tGBI.cType == StatusEffect.st_silent || tGBI.cType == StatusEffect.st_forbid_move || tGBI.cType == StatusEffect.st_changce_model
                                || tGBI.cType == StatusEffect.st_noControl
                                || tGBI.cType == StatusEffect.st_sleep)
                            {
                                // The chance to land is 1 minus 1% per level that the target is
                                // above the skill level. A target at level 30 against skill level
                                // 25 gets 0.95, so about 5% of rolls resist. Without a parent
                                // skill the chance stays at 1.
                                float tv_Score = parentSkill ? _to.propIO.a(RoleProperty.rpLevel) - parentSkill.skTpl.lvl : 0;
                                if (tv_Score < 0)
                                {
                                    tv_Score = 0;
                                }
                                tv_Score = 1 - tv_Score * 0.01f;

                                // On a resist the target is notified with a default damage info
                                // and -1000, and the loop moves to the next buff without applying
                                // this one.
                                if (tv_Score <= UnityEngine.Random.Range(0f, 1f))
                                {
                                    _to.notifyByHurt(
                                        fennoTo.xdDamageInfo.Default
                                        , mRole, -1000, 0);
                                    continue;
                                }
                            }

                            // The duration is sustainTime, plus addSubOpParam1 only under
                            // seasAddBuffTime. The hot flag is true when the template's hodType is
                            // hdt_hot.
                            BuffInstance tr_buffer = tr_buffManager.applyBuffer(
                                                    _to
                                                    , tr_Role
                                                    , ((effAddSub != SkillEffectKind.seasAddBuffTime) ? 0 : addSubOpParam1) + Template.sustainTime
                                                    , tGBI.dotSpaceTime
                                                    , tr_di
                                                    , Template.hodType == HealthOverTimeKind.hdt_hot
                                                    , tGBI, inWhichBuffList);//通知相关单位
                            // When inWhichBuffList is positive, the latest result is kept even if
                            // it is null, and it is later read through TakeObtainedBuffer.
                            if (inWhichBuffList > 0)
                            {
                                mObtainBuffer = tr_buffer;
                            }

                            if (tr_buffer == null)
                            {
                                tr_BufferOperation = false;
                                break;
                            }
                        }

                        if (!tr_BufferOperation)
                        {
                            // A dead or recycled target returns false quietly, without byFalseSort
                            // or a notification.
                            if (_to.isRoleDead() || _to.mRecycleFlag)
                            {
                                addSubOpParam1 = 0;
                                effAddSub = SkillEffectKind.seasNone;
                                return false;
                            }

                            // byFalseSort = 1 marks a rejected application for the caller, and the
                            // target receives a zero-value notification.
                            byFalseSort = 1;
                            _to.notifyByHurt(
                                fennoTo.xdDamageInfo.Default
                                , mRole, 0, 0);

                            addSubOpParam1 = 0;
                            effAddSub = SkillEffectKind.seasNone;
                            return false;
                        }
                    }
                    break;
                case SkillFunctionKind.sft_clear:
                    {
                        xdBaseRoleLogic tGB = _to;
                        int tGBI = 0;

                        int sss = 0;
                        int tr_cnt = 0;
                        int tr_last_cnt = 0;
                        // Each group id in list_buff_zk removes every buffer on the target whose
                        // buff_zk matches.
                        for (sss = 0; sss < Template.list_buff_zk.Count; sss++)
                        {
                            tGBI            = Template.list_buff_zk[sss];
                            tr_cnt          = tGB.mBufferList.Count;
                            tr_last_cnt     = 0;
                            // After a match, the index is not advanced and the count is re-read,
                            // so when b() shrinks the list the next entry, now at the same index,
                            // is still checked.
                            while (tr_last_cnt < tr_cnt)
                            {
                                if (tGB.mBufferList[tr_last_cnt].buffTplBd.buff_zk == tGBI)
                                {
                                    tGB.mBufferList[tr_last_cnt].b();
                                    tr_cnt = tGB.mBufferList.Count;
                                }
                                else
                                {
                                    tr_last_cnt++;
                                }
                            }
                        }
                    }

                    addSubOpParam1 = 0;
                    effAddSub = SkillEffectKind.seasNone;
                    return true;
                case SkillFunctionKind.sft_cd_reduce:
                    {
                        // The reduction fraction is lvlBaseValue plus lvlQModifyValue times the
                        // skill quality. With base 0.1, modifier 0.05 and quality 2 it is 0.2, so
                        // a skill with a 10-second cooldown has its mCoolDownAge reduced by 2.
                        float tr_reduceScore = Template.lvlBaseValue + (parentSkill ? Template.lvlQModifyValue * parentSkill.skTpl.quality : 0);
                        xdSkillBase tr_sk = null;
                        for (int i = 0; i < _to.mSkillTolList.Count; i++)
                        {
                            tr_sk = _to.mSkillTolList[i];
                            // The skill that owns this effect is skipped, so it cannot reduce its
                            // own cooldown.
                            if (tr_sk != null && tr_sk != parentSkill)
                            {
                                tr_sk.mCoolDownAge -= tr_reduceScore * tr_sk.skillCoolDownTime;

                                // Clamped at zero so a large reduction cannot leave a negative
                                // age.
                                if (tr_sk.mCoolDownAge < 0)
                                {
                                    tr_sk.mCoolDownAge = 0;
                                }
                            }
                        }

                        addSubOpParam1 = 0;
                        effAddSub = SkillEffectKind.seasNone;
                        return true;
                    }
                default:
                    {
                        RoleCombat tr_buffEv = (!mRole) ? FallbackLogic : mRole.mRoleBehaviorLg.inner;
                        float ttv_test = 0;
                        // seasDamage adds addSubOpParam1 to the shared template value only for the
                        // damage computation and restores it right after, so other users of the
                        // template see the original value.
                        if (effAddSub == SkillEffectKind.seasDamage)
                        {
                            ttv_test = Template.lvlEffectValue;
                            Template.lvlEffectValue += addSubOpParam1;
                        }
                        fennoTo.xdDamageInfo tr_di = tr_buffEv.ComputeSkillDamage(this, _to, null);
                        if (effAddSub == SkillEffectKind.seasDamage)
                        {
                            Template.lvlEffectValue = ttv_test;
                        }

                        bool ttv_incombin = false;

                        //伤害累加
                        if (Template.effId_Ex > 0 && parentSkill)
                        {
                            // parentListIdx 0 picks spell1EffList and any other value picks
                            // spell2EffList. Every handler in it whose effectID equals effId_Ex
                            // adds its own damage to this hit.
                            List<SkillEffectHandler> ttv_list = parentListIdx == 0 ? parentSkill.spell1EffList : parentSkill.spell2EffList;

                            for (int i = 0; i < ttv_list.Count; i++)
                            {
                                SkillEffectHandler tHBEL = ttv_list[i];
                                if (tHBEL.Template.effectID == Template.effId_Ex)
                                {
                                    fennoTo.xdDamageInfo tGDI = tr_buffEv.ComputeSkillDamage(tHBEL, _to, null);
                                    // baseDi is assigned before the extra damage is added to
                                    // tr_di. When several handlers match, mDamageIE keeps only the
                                    // last pair.
                                    mDamageIE.baseDi = tr_di;
                                    mDamageIE.ExtraDamage = tGDI;
                                    tr_di.damage += tGDI.damage;
                                    ttv_incombin = true;
                                }
                            }
                        }

                        if (tr_di.type != DamageType.recovery && tr_di.type != DamageType.recoveryMagic)
                        {
                            if (_hurtSort > 5)
                            {
                                tr_di.damage *= 0.5f;
                            }
                            else if (_hurtSort > 4)
                            {
                                tr_di.damage *= 0.6f;
                            }
                            else if (_hurtSort > 3)
                            {
                                tr_di.damage *= 0.7f;
                            }
                            else if (_hurtSort > 2)
                            {
                                tr_di.damage *= 0.8f;
                            }
                        }

                        // The optional modifier sees the damage after hurtSort scaling and may
                        // replace it completely.
                        if (func != null)
                        {
                            tr_di = func(_to, mRole, tr_buffEv, tr_di);
                        }

                        //受伤,通知相关单位
                        bool tr_hurtRes = _to.notifyHitMe(
                            tr_di
                            , tr_Role, false, hurtSort + 12,
                            !ttv_incombin ? null : mDamageIE
                            );

                        // A rejected hit sets byFalseSort and returns false, so alreadyHurt and
                        // alreadyCure stay at zero.
                        if (!tr_hurtRes)
                        {
                            byFalseSort = 1;
                            addSubOpParam1 = 0;
                            effAddSub = SkillEffectKind.seasNone;
                            return false;
                        }

                        if (tr_di.type != DamageType.recovery && tr_di.type != DamageType.recoveryMagic)
                        {
                            alreadyHurt += tr_di.damage;
                        }

                        // Only DamageType.recovery counts as a cure; recoveryMagic is counted in
                        // neither total.
                        if (tr_di.type == DamageType.recovery)
                        {
                            alreadyCure += tr_di.damage;
                        }
                    }
                    break;
            }

            addSubOpParam1 = 0;
            effAddSub = SkillEffectKind.seasNone;
            return true;
        }

        /// <summary>
        /// Receives the target, the acting role, the combat logic used for the computation, and the
        /// damage so far, and returns the damage to apply.
        /// </summary>
        public delegate fennoTo.xdDamageInfo DamageModifier(xdBaseRoleLogic _a,xdBaseRoleLogic _b,RoleCombat _buff, fennoTo.xdDamageInfo _di);

        public DamageModifier func;

        public EffectTemplate Template;

        public xdSkillBase parentSkill;
        public xdBaseRoleLogic mRole;
        /// <summary>
        /// Acting role when mRole is not set; the side checks and buff application use it in that
        /// case.
        /// </summary>
        public xdBaseRoleLogic mRbfRole;
        public xdBaseRoleLogic mObtainSummRole;

        /// <summary>
        /// Combat logic used for damage computation when the handler was started for a buff and
        /// mRole is unset.
        /// </summary>
        public RoleCombat FallbackLogic;
        public BuffInstance mObtainBuffer;

        /// <summary>
        /// Filled only when extra damage from a linked effect is combined into a direct hit.
        /// </summary>
        public DamageProfile mDamageIE = new DamageProfile();

        public int hurtSort;
        /// <summary>
        /// Passed as the summon level to CreatRoleBySkill on the sft_call path.
        /// </summary>
        public int mObtainSummLevel = 1;

        public int parentListIdx = 0;
        public int byFalseSort = 0;
        public int inWhichBuffList = 0;

        public float alreadyHurt = 0;
        public float alreadyCure = 0;
        /// <summary>
        /// Value of the one-shot modifier chosen by effAddSub. TrySummon and ApplyEffect reset both
        /// fields on every return.
        /// </summary>
        public float addSubOpParam1 = 0;

        public SkillEffectKind effAddSub;
    }

    /// <summary>
    /// Lazily created singleton. ClearInstance drops it so the next Instance read builds a fresh
    /// one.
    /// </summary>
    public class SkillFactory
    {
        public static SkillFactory Inst;

        public SkillFactory()
        {
            
        }

        public static SkillFactory Instance
        {
            get
            {
                if (Inst == null)
                {
                    Inst = new SkillFactory();
                }
                return Inst;
            }
        }

        public void ClearInstance()
        {
            Inst = null;
        }

        /// <summary>
        /// Creates a plain instance of any type with a parameterless constructor.
        /// </summary>
        public T applyXdSkill<T>() where T : new()
        {
            return new T();
        }

        /// <summary>
        /// Adds a T component to the GameObject. The created component is not returned.
        /// </summary>
        public void applyXdSkill<T>(GameObject gd ) where T : xdSkillBase
        {
            T tr_data = gd.AddComponent<T>();

        }
    }
}
