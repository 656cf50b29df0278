/*
 * Generic backpack slot pairing a payload with uuid, position and stack count.
 */
using UnityEngine;

namespace App.Inventory
{
	public class ItemSlot<T>
	{
		public int uuID;
		public int pos;
		public int count;
		public T item_data;
    }
}
