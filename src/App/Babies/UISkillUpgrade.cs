/*
 * Skill upgrade panel singleton. Awake registers it, and OnDestroy clears Ins only if Ins is still
 * this panel. Hiding only deactivates the object, so Ins stays set.
 */
using UnityEngine;

namespace App.Babies
{
    // 技能升级面板
    public class UISkillUpgrade : MonoBehaviour
    {
        public static UISkillUpgrade Ins;

        void Awake()
        {
            Ins = this;
        }

        void OnDestroy()
        {
            if (Ins == this)
            {
                Ins = null;
            }
        }

        public void HideSkillUpgradePanel()
        {
            gameObject.SetActive(false);
        }
    }
}
