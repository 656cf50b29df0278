/*
 * Registers this component as a listener on the current MainRole, in the player or hero list
 * according to OwnerKind, and runs the stored callback whenever CB_UpdateUI is called. Del removes
 * it from both lists, and DestroyCB drops the callback but leaves the registration in place.
 */
using UnityEngine;
using App.Inventory;
using App.Babies;
using Events;

namespace App.GameFlags
{
	// 角色/宝宝 UI 更新监听 (MainRole.list_event_me / list_event_baby)
	public class lgCheckUpdate : MonoBehaviour
	{
		CompleteCallback cb;
		OwnerKind kind;

		public void Ini(CompleteCallback callback, OwnerKind ownerKind)
		{
			// Unregistering first means a repeated Ini does not leave a second entry, or an entry
			// in the other list, on the current role.
			Del();
			cb = callback;
			kind = ownerKind;
			MainRole me = PlayerManager.Ins.theMe;
			if (me == null)
			{
				// With no current role the callback is stored but nothing is registered; an
				// OwnerKind other than Player or Hero also registers nothing.
				return;
			}
			if (kind == OwnerKind.Player)
			{
				me.list_event_me.Add(this);
			}
			else if (kind == OwnerKind.Hero)
			{
				me.list_event_baby.Add(this);
			}
		}

		public void CB_UpdateUI()
		{
			if (cb != null)
			{
				cb();
			}
		}

		public void Del()
		{
			MainRole me = PlayerManager.Ins.theMe;
			if (me != null)
			{
				me.list_event_me.Remove(this);
				me.list_event_baby.Remove(this);
			}
		}

		public void DestroyCB()
		{
			cb = null;
		}
	}
}
