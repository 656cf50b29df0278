/*
 * Holds public references to one slot's sprites, labels and scene objects, and has no behavior of
 * its own.
 */
using UnityEngine;
namespace App.Effects
{
	public class PositionSlotView
	{
		public UISprite Pos0Icon;
		public UISprite Pos0IconBG;
		public UISprite Pos0IconFG;

		public UILabel Pos0Level;
		public UILabel Pos0Name;
		
		public GameObject changeBT;
		public UISprite lockChange;
		public GameObject activeObj;

		public PositionSlotView()
		{

		}
	}
}
