/*
 * Plays configured start, burst and hit effects and applies the skill's effect handlers either to
 * the current target or to the caster. startSkill plays the start effects. When effectSelf is
 * false, skillShoot works only on a target that is alive, not recycled and not a real building.
 * When effectSelf is true, skillShoot works on the caster with no target check. Before goSkillEff
 * runs, handlers in spell1EffList are rewritten according to other skills the caster owns and
 * their quality, so those rewrites must come first.
 */
using UnityEngine;
using App.Effects;


public class commonAddEffect : xdSkillBase
{
    /// <summary>
    /// Each effect is handed to the role's effect calls only by its object name, and any effect
    /// left unset is skipped.
    /// </summary>
    public GameObject qishouFx;
    public GameObject qishou2Fx;
    public GameObject baofadianFx;
    public GameObject baofadian2Fx;
    public GameObject baofadian3Fx;
    public GameObject beijizhongFx;
    public GameObject beijizhongFx2;
    /// <summary>
    /// When true, skillShoot applies the effects to the caster itself instead of mSkillTargetLg.
    /// </summary>
    public bool effectSelf = false;
    /// <summary>
    /// When true, the target's own choice of target is cleared after the effects land, provided it
    /// is still alive and not recycled.
    /// </summary>
    public bool clearChooseTarget = false;
    
    /// <summary>
    /// The argument must be a commonAddEffect, or the cast throws InvalidCastException.
    /// </summary>
    public override void onCopyData(xdSkillBase obj)
    {
        commonAddEffect t = (commonAddEffect)obj;
        qishouFx = t.qishouFx;
        qishou2Fx = t.qishou2Fx;
        baofadianFx = t.baofadianFx;
        baofadian2Fx = t.baofadian2Fx;
        baofadian3Fx = t.baofadian3Fx;
        beijizhongFx = t.beijizhongFx;
        beijizhongFx2 = t.beijizhongFx2;
        effectSelf = t.effectSelf;
        clearChooseTarget = t.clearChooseTarget;
    }

    public override void initSkill()
    {
        // Only this template class turns on auto-click and gives every spell1 handler the same
        // hurtSort.
        if (skTpl.className == "xdSkillShuangdongzhiren")
        {
            setAutoClickOpen(true);
            for (int i = 0; i < spell1EffList.Count; i++)
            {
                SkillEffectHandler e = spell1EffList[i];
                e.hurtSort = -12;
            }
        }
    }

    public override void startSkill()
    {
        if (qishouFx)
        {
            mRole.setHitFx(mRole, qishouFx.name, EffectBindType.roleBody);
        }
        if (qishou2Fx)
        {
            mRole.setShootFx(mRole, qishou2Fx.name);
        }
    }

    public override void skillShoot()
    {
        if (!effectSelf)
        {
            // The targeted branch does nothing at all when the target is missing, dead, flagged
            // for recycling or a real building.
            if (mSkillTargetLg && !mSkillTargetLg.isRoleDead() && !mSkillTargetLg.mRecycleFlag && !mSkillTargetLg.isRealBuild())
            {
                if (baofadianFx)
                {
                    mRole.setHitFxNoBind(mRole, baofadianFx.name);
                }
                if (baofadian3Fx)
                {
                    mRole.setHitFx(mRole, baofadian3Fx.name);
                }
                if (baofadian2Fx)
                {
                    mRole.setShootFx(mRole, baofadian2Fx.name);
                }

                // Each block looks up another skill the caster owns by module name. Combined with
                // this skill's template class and that skill's quality, it either rewrites a
                // handler before goSkillEff or fires goSkillEff2 at the target.
                xdSkillBase skill = mRole.getModuleNameInAllSkill("xdSkillbdHuihuangguanghuan");
                if (skill!=null && skTpl.className == "xdSkillbingfenjinzhi" && skill.skTpl.quality > 1)
                {
                    // Index 1 requires at least two spell1 handlers.
                    SkillEffectHandler e = spell1EffList[1];
                    e.effAddSub = SkillEffectKind.seasAddBuffTime;
                    e.addSubOpParam1 = 1.0f;
                }

                skill = mRole.getModuleNameInAllSkill("xdSkillbdWangshiaishang");
                if (skill!=null && skTpl.className == "xdSkillShuangdongzhiren" && skill.skTpl.quality > 3)
                {
                    goSkillEff2(mSkillTargetLg, null, null);
                }

                skill = mRole.getModuleNameInAllSkill("xdSkillbdLongzuxuetong");
                if (skill!=null && skTpl.className == "xdSkillDunji" && skill.skTpl.quality > 3)
                {
                    SkillEffectHandler e = spell1EffList[1];
                    e.effAddSub = SkillEffectKind.seasAddBuffTime;
                    e.addSubOpParam1 = 0.5f;
                }


                // The returned flag gates beijizhongFx2, which plays on the target rather than on
                // the caster.
                bool bringBreak = goSkillEff(mSkillTargetLg, beijizhongFx, null);
                if (bringBreak && beijizhongFx2)
                {
                    mRole.setHitFx(mSkillTargetLg, beijizhongFx2.name);
                }
                // Liveness is checked again after goSkillEff has run, so clearing is skipped for a
                // target that is no longer alive or has been recycled.
                if (clearChooseTarget && !mSkillTargetLg.isRoleDead() && !mSkillTargetLg.mRecycleFlag)
                {
                    mSkillTargetLg.clearRoleChooseSelf();
                }
                //相互攻击
                if (skTpl.className == "xdSkillAnyingsha")
                {
                    // Each side chooses the other's footMan, so caster and target lock onto each
                    // other.
                    mSkillTargetLg.chooseTarget(mRole.footMan);
                    mRole.chooseTarget(mSkillTargetLg.footMan);
                }

            }
        }
        else
        {
            if (baofadianFx)
            {
                mRole.setHitFxNoBind(mRole, baofadianFx.name);
            }
            if (baofadian3Fx)
            {
                mRole.setHitFx(mRole, baofadian3Fx.name);
            }
            if (baofadian2Fx)
            {
                mRole.setShootFx(mRole, baofadian2Fx.name);
            }
            xdSkillBase skill = mRole.getModuleNameInAllSkill("xdSkillbdKuangre");
            //这个类型的kuangre理论上应该是1级基础属性了，就不继续检查1级的时候了
            if (skill !=null && skTpl.className == "xdSkillSao")
            {
                // At quality 4 the parameter is set to 1.0. At quality 5 or above both checks
                // pass, and the second overwrites it with 2.0. At quality 3 or below the handler
                // is left untouched.
                SkillEffectHandler e = spell1EffList[0];
                if (skill.skTpl.quality > 3)
                {
                    e.effAddSub = SkillEffectKind.seasAddBuffTime;
                    e.addSubOpParam1 = 1.0f;
                }
                if (skill.skTpl.quality > 4)
                {
                    e.effAddSub = SkillEffectKind.seasAddBuffTime;
                    e.addSubOpParam1 = 2.0f;
                }
            }
            // The effects land on the caster here, so beijizhongFx2 also plays on the caster.
            bool bringBreak = goSkillEff(mRole, beijizhongFx, null);
            if (bringBreak && beijizhongFx2)
            {
                mRole.setHitFx(mRole, beijizhongFx2.name);
            }

            skill = mRole.getModuleNameInAllSkill("xdSkillbdXuezhou");
            if (skill!=null && skTpl.className == "xdSkillZhimingzhongji" && skill.skTpl.quality > 2)
            {
                // goSkillEff2 is aimed at mSkillTargetLg even though the main effects went to the
                // caster.
                goSkillEff2(mSkillTargetLg, null, null);
            }
        }
    }
}
