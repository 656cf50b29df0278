using UnityEngine;

namespace App.GameFlags
{
	// 技能面板
	public class SkillPanel : MonoBehaviour
	{
		public static SkillPanel Ins;
		public int selID;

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

		public void RefreshSkillList()
		{
			throw new System.NotImplementedException();
		}

		public void RefreshUpgradeInfo()
		{
			throw new System.NotImplementedException();
		}

		public void RefreshReinforceInfo()
		{
			throw new System.NotImplementedException();
		}
	}
}
