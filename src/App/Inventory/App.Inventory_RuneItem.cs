/*
 * Resource entry whose constructor sets pack_type to it_resource, which FindResourceSlot filters
 * on.
 */
using UnityEngine;
using Attributes;
using App.GameFlags;
using Equipment;
using Callbacks;

namespace App.Inventory {
	public class RuneItem : ItemEntry {
		public RuneItem () {
			pack_type = ItemKind.it_resource;
		}
	}
}
