/*
 * Component that stores the weapon transform passed to initWeapon.
 */
using UnityEngine;

namespace Battle2
{
	// 投掷物预制体上的武器组件
	public class xdWeaponLogic : MonoBehaviour
	{
		public Transform weaponTrans;

		public void initWeapon(Transform trans)
		{
			weaponTrans = trans;
		}
	}
}
