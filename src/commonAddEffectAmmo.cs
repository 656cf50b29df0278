/*
 * Fires a projectile at the current target and applies the skill's effect handlers when it hits,
 * or applies them at once when noShootAttack is set. initSkill turns on auto-click, and
 * autoClickSkill keeps one indicator effect in autoOpenFxRt in step with mAutoClickOpen;
 * onDestorySelf closes that effect. skillShoot plays the burst effects first. Then, for a live,
 * unrecycled, non-building target, it either launches ammo through xdAmmoMgr with onAmmoHit as the
 * callback or runs the hit logic directly. Both paths rewrite handlers according to other skills
 * the caster owns, then call goSkillEffBringBreak.
 */
using UnityEngine;
using App.Effects;
using Battle2;
using Game.Core;


public class commonAddEffectAmmo : xdSkillBase
{
    /// <summary>
    /// Its name selects the ammo passed to xdAmmoMgr, so it must be set whenever noShootAttack is
    /// false.
    /// </summary>
    public GameObject shootAmmo;
    public GameObject qishouFx; 
    public GameObject qishou2Fx;
    public GameObject baofadianFx;
    public GameObject baofadian2Fx;
    public GameObject autoOpenFx;
    public GameObject beijizhongFx;
    /// <summary>
    /// Passed as the projectile speed argument.
    /// </summary>
    public float jianFeiSuDu = 10;    
    /// <summary>
    /// Copied onto arcFlyHeightSpeed of each launched ammo.
    /// </summary>
    public float jianFeiHuDu = 0;
    public bool noShootAttack = false;
    /// <summary>
    /// Holds the current auto-open effect so it can be closed when auto-click turns off or the
    /// skill is destroyed.
    /// </summary>
    EffectPlayer autoOpenFxRt = null;

    public override void onCopyData(xdSkillBase obj)
    {
        // The argument must be a commonAddEffectAmmo, or the cast throws InvalidCastException.
        commonAddEffectAmmo t = (commonAddEffectAmmo)obj;
        shootAmmo = t.shootAmmo;
        qishouFx = t.qishouFx;
        qishou2Fx = t.qishou2Fx;
        baofadianFx = t.baofadianFx;
        baofadian2Fx = t.baofadian2Fx;
        beijizhongFx = t.beijizhongFx;
        autoOpenFx = t.autoOpenFx;
        noShootAttack = t.noShootAttack;
        jianFeiSuDu = t.jianFeiSuDu;
        jianFeiHuDu = t.jianFeiHuDu;
    }

    public override void initSkill()
    {
        // Every instance enables auto-click, but only the two listed template classes also
        // reassign hurtSort on all spell1 handlers.
        setAutoClickOpen(true);
        if (skTpl.className == "xdSkillHuoyanjian" || skTpl.className == "xdSkillShuangdongjian")
        {
            for (int i = 0; i < spell1EffList.Count; i++)
            {
                SkillEffectHandler e = spell1EffList[i];
                e.hurtSort = -12;
            }
        }
    }

    public override void onDestorySelf()
    {

        if (autoOpenFxRt != null)
        {
            autoOpenFxRt.Close();
            autoOpenFxRt = null;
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

    public override void autoClickSkill()
    {
        if (autoOpenFx)
        {
            if (mAutoClickOpen)
            {
                // Any previous effect is closed before a new one is stored, so at most one is
                // held.
                if (autoOpenFxRt != null)
                {
                    autoOpenFxRt.Close();
                }                
                autoOpenFxRt = mRole.setHitFx(mRole, autoOpenFx.name, EffectBindType.fuheGameobject);
                autoOpenFxRt.SetPlayTimes(-1);
            }
            else
            {
                // Turning auto-click off closes the effect and clears the handle, so later calls
                // and onDestorySelf do not close it again.
                if (autoOpenFxRt != null)
                {
                    autoOpenFxRt.Close();
                }
                autoOpenFxRt = null;
            }

        }
    }


    public override void skillShoot()
    {        
        // The burst effects play on the caster whether or not the target is valid.
        if (baofadianFx)
        {
            mRole.setHitFx(mRole, baofadianFx.name);
        }
        if (baofadian2Fx)
        {
            mRole.setShootFx(mRole, baofadian2Fx.name);
        }
        if (mSkillTargetLg && !mSkillTargetLg.isRoleDead() && !mSkillTargetLg.mRecycleFlag && !mSkillTargetLg.isRealBuild())
        {
            if (!noShootAttack)
            {
                // The ammo carries zero damage; the skill's effects come from onAmmoHit calling
                // goSkillEffBringBreak.
                fennoTo.xdDamageInfo d;
                d.damage = 0;
                d.type2 = 0;
                d.attackType = DamageCategory.physical;
                d.type = 0;
                AmmoShot a = xdAmmoMgr.Instance.giveMeAmmoHitEnemy(mRole, mSkillTargetLg, shootAmmo.name, null, jianFeiSuDu, d, onAmmoHit);
                a.arcFlyHeightSpeed = jianFeiHuDu;
            }
            else
            {
                // Without a projectile, the Kuangre follow-up needs quality above 0, one step
                // lower than the quality above 1 that onAmmoHit checks.
                xdSkillBase skill = mRole.getModuleNameInAllSkill("xdSkillbdKuangre");
                if (skill!=null && skTpl.className == "xdSkillHuoyanjian" && skill.skTpl.quality > 0)
                {
                    goSkillEff2(mSkillTargetLg, null, null);
                }
                skill = mRole.getModuleNameInAllSkill("xdSkillbdSiwangqixi");
                if (skill!=null && skTpl.className == "xdSkillAnyingjian")
                {
                    // The parameter is reset to 0 first, so quality 1 or below leaves no bonus
                    // from an earlier cast. Quality 2 gives 7% and quality 3 or higher gives 14%
                    // of lvlEffectValue plus magic attack. For example, 100 plus 200 gives 21 or
                    // 42.
                    SkillEffectHandler e = spell1EffList[0];
                    e.addSubOpParam1 = 0;
                    if (skill.skTpl.quality > 1)
                    {
                        e.effAddSub = SkillEffectKind.seasDamage;
                        e.addSubOpParam1 = (e.Template.lvlEffectValue + mRole.propIO.GetValue(RoleProperty.rpMagicAttack)) * 0.07f;
                    }
                    if (skill.skTpl.quality > 2)
                    {
                        e.effAddSub = SkillEffectKind.seasDamage;
                        e.addSubOpParam1 = (e.Template.lvlEffectValue + mRole.propIO.GetValue(RoleProperty.rpMagicAttack)) * 0.14f;
                    }
                }
                bool bringBreak = goSkillEffBringBreak(mSkillTargetLg, beijizhongFx, null);
                
            }
            
        }

    }

    /// <summary>
    /// Runs when the ammo hits and checks the target again at impact time, since its state may have
    /// changed during flight.
    /// </summary>
    void onAmmoHit(AmmoShot actor, xdBaseRoleLogic r, bool out_)
    {
        if (mSkillTargetLg == null || mSkillTargetLg.isRoleDead() || mSkillTargetLg.mRecycleFlag || mSkillTargetLg.isRealBuild())
        {
            return;
        }

        xdSkillBase skill = mRole.getModuleNameInAllSkill("xdSkillbdKuangre");
        if (skill!=null && skTpl.className == "xdSkillHuoyanjian" && skill.skTpl.quality > 1)
        {
            goSkillEff2(mSkillTargetLg, null, null);
        }
        skill = mRole.getModuleNameInAllSkill("xdSkillbdSiwangqixi");
        if (skill!=null && skTpl.className == "xdSkillAnyingjian")
        {
            // This is the same handler rewrite as in the no-projectile path, computed with the
            // caster's magic attack at impact.
            SkillEffectHandler e = spell1EffList[0];
            e.addSubOpParam1 = 0;
            if (skill.skTpl.quality > 1)
            {
                e.effAddSub = SkillEffectKind.seasDamage;
                e.addSubOpParam1 = (e.Template.lvlEffectValue + mRole.propIO.GetValue(RoleProperty.rpMagicAttack)) * 0.07f;
                
            }
            if (skill.skTpl.quality > 2)
            {
                e.effAddSub = SkillEffectKind.seasDamage;
                e.addSubOpParam1 = (e.Template.lvlEffectValue + mRole.propIO.GetValue(RoleProperty.rpMagicAttack)) * 0.14f;
            }
        }

        // Applies the handlers to mSkillTargetLg, not to the role passed in r.
        bool bringBreak = goSkillEffBringBreak(mSkillTargetLg, beijizhongFx, null);
        
    }

}
