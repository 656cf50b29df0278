/*
 * Casts an area skill around the caster and adds bonus damage to its direct hits. When shot, it
 * plays a shoot effect, gathers every scene object within skillEffectRange[0] of the caster's feet
 * that is alive, not recycled, not a real building and passes the skill's confirm check, then
 * applies the skill effect to each one. initSkill must run before hits land, because it routes
 * direct-damage handlers through effectLeizhong. A hit that succeeds also gets a second effect
 * when the caster has xdSkillbdLeitingzhishen above quality 2.
 */
using UnityEngine;
using Battle2;
using App.Effects;
using Equipment;
using Game.Core;

public class xdSkillzhongshenzhinu : xdSkillBase
{
    public GameObject baofadian1Fx;//爆发点
    public GameObject shandianFx;//电闪
    public GameObject beiJiZhongFx1; // 受击特效
    public bool baohanyinshen;

    public xdSkillzhongshenzhinu():base()
    {
    }

    public override void onCopyData(xdSkillBase i)
    {
        // The cast throws InvalidCastException if i is another skill type.
        xdSkillzhongshenzhinu j = (xdSkillzhongshenzhinu)i;
        this.baofadian1Fx = j.baofadian1Fx;
        this.beiJiZhongFx1 = j.beiJiZhongFx1;
        this.baohanyinshen = j.baohanyinshen;
        this.shandianFx = j.shandianFx;
    }

    public override void initSkill()
    {
        for (int i = 0; i < this.spell1EffList.Count; i++)
        {
            SkillEffectHandler eh = this.spell1EffList[i];
            if (eh.Template.sf_Type == SkillFunctionKind.sft_direct)
            {
                eh.func = new SkillEffectHandler.DamageModifier(effectLeizhong);
            }
        }
    }

    public fennoTo.xdDamageInfo effectLeizhong(xdBaseRoleLogic i, xdBaseRoleLogic j, RoleCombat k, fennoTo.xdDamageInfo l)
    {
        // The loop stops at the first buff 155 that has stacks, so only that buff's stacks count.
        for (int m = 0; m < i.mBufferList.Count; m++)
        {
            BuffInstance buff = i.mBufferList[m];
            if (buff.buffTplBd.ID == 155 && buff.buffStackCount > 0)
            {
                // For example, 3 stacks add 21%: damage 100 becomes 121.
                l.damage += l.damage * ((float)buff.buffStackCount * 0.07f);
                break;
            }
        }
        xdSkillBase skInChar = this.mRole.getModuleNameInAllSkill("xdSkillbdLeitingzhishen");
        if (skInChar != null)
        {
            // This is a flat bonus added after the percentage. Level 3 at quality 2 adds 5 + 4 +
            // 20 = 29.
            l.damage += (5f + 2f * (skInChar.skTpl.lvl - 1) + 20f * (skInChar.skTpl.quality - 1));
        }
        return l;
    }

    public override void startSkill()
    {
    }

    public override void skillShoot()
    {
        if (baofadian1Fx)
        {
            mRole.setShootFx(mRole, baofadian1Fx.name, 0);
        }

        float range = skillEffectRange[0];
        Vector3 pos = mRole.footMan.transform.position;
        // lgList is shared across shots, so it is cleared here to keep earlier targets from being
        // hit again.
        lgList.Clear();
        for (int i = 0; i < sceneZoneManager.inst.zoneRBObjList.Count; i++)
        {
            SceneObject zoneObj = sceneZoneManager.inst.zoneRBObjList[i];
            xdBaseRoleLogic targetLg = (xdBaseRoleLogic)zoneObj.footLogic;
            if (!targetLg || targetLg.isRoleDead() || targetLg.mRecycleFlag || targetLg.isRealBuild())
                continue;

            if (xdSkillBase.isInCycle(targetLg, pos, range) && goSkillConfirmEffectRelative(targetLg))
                lgList.Add(targetLg);
        }
        this.mSkillNeighbourCount = lgList.Count;
        for (int j = 0; j < lgList.Count; j++)
        {
            xdBaseRoleLogic target = lgList[j];
            if (target != null)
            {
                // The lightning effect shows only on targets that are hostile to the caster.
                if (shandianFx && mRole.checkTargetRelative(target) == RelationKind.against)
                {
                    mRole.setHitFx(target, shandianFx.name, 0);
                }
                bool b = goSkillEff(target, beiJiZhongFx1, null);
                if (b)
                {
                    xdSkillBase skInChar = mRole.getModuleNameInAllSkill("xdSkillbdLeitingzhishen");
                    // This effect also requires this skill's template class name to be exactly
                    // xdSkillzhongshenzhinu.
                    if (skInChar != null && skTpl.className == "xdSkillzhongshenzhinu" && skInChar.skTpl.quality > 2)
                    {
                        goSkillEff2(target, null, null);
                    }
                }
            }
        }
    }

    public override void cancelSkill()
    {
    }

    public override bool skillShootUpdate()
    {
        return false;
    }
}
