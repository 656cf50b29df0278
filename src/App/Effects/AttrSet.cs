/*
 * Holds two property sets indexed by RoleProperty. A(p) and GetValue read maxProp, B and a read or
 * write curProp, and A(PropertySet) adds deltas to curProp.
 */
using Game.Core;

namespace App.Effects
{
	// 角色战斗属性: maxProp 为属性值/上限, curProp 为当前值 (生命、魔法等)
	public class AttrSet
	{
		public string propName;
		public PropertySet maxProp = new PropertySet();
		public PropertySet curProp = new PropertySet();

		public float A(RoleProperty p)
		{
			return maxProp.propList[(int)p];
		}

		public float GetValue(RoleProperty p)
		{
			return A(p);
		}

		public float B(RoleProperty p)
		{
			return curProp.propList[(int)p];
		}

		public float a(RoleProperty p)
		{
			return curProp.propList[(int)p];
		}

		public void a(RoleProperty p, float value)
		{
			curProp.propList[(int)p] = value;
		}

		// 把一组变化量加到当前值上
		public void A(PropertySet change)
		{
			// Stops at the shorter list, so with 5 changes and 3 current values only the first 3
			// are added.
			for (int i = 0; i < change.propList.Count && i < curProp.propList.Count; i++)
			{
				curProp.propList[i] += change.propList[i];
			}
		}

		public void A()
		{
			dispose();
		}

		public void dispose()
		{
			// Empties both lists, so the indexed getters have nothing to read until the sets are
			// refilled.
			maxProp.propList.Clear();
			curProp.propList.Clear();
		}
	}
}
