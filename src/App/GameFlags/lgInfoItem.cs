/*
 * Reusable grid cell that fills optional labels, up to three icons, a selection mark, a mask and
 * star objects, and reports clicks by sending its ItemId array through SendMessage. Every setter
 * skips references left unassigned in the inspector. A click goes to the choose callback when its
 * target is set; otherwise it falls through to the use callback. The use callback can also be
 * fired from a separate ItemButton object, and setItemCanUse gates it.
 */
using UnityEngine;

namespace App.GameFlags
{
	// 通用条目格子: 名字/数值文字, 三层图标, 选中/遮罩, 点击回调 (参数 ItemId = {id, posId, num})
	public class lgInfoItem : MonoBehaviour
	{
		public UILabel Name;
		public UILabel Data;
		public UILabel Data2;
		public UISprite Icon;
		public UISprite Icon2;
		public UISprite Icon3;
		public GameObject ChooseMark;
		public GameObject MaskPanel;
		public GameObject[] Stars;
		public GameObject ItemButton;

		public int[] ItemId = new int[3];

		GameObject chooseTarget;
		string chooseFun;
		GameObject useTarget;
		string useFun;
		/// <summary>
		/// Starts true, so a fresh cell forwards use clicks until setItemCanUse(false) is called.
		/// </summary>
		bool canUse = true;

		public void SetItemId(int id) { ItemId[0] = id; }
		public void SetItemPosId(int posId) { ItemId[1] = posId; }
		public void SetItemNum(int num) { ItemId[2] = num; }

		public void SetShow(string name)
		{
			if (Name) Name.text = name;
		}

		public void SetShow(string name, string data)
		{
			SetShow(name);
			if (Data) Data.text = data;
		}

		public void SetShow(string name, string data, string data2)
		{
			SetShow(name, data);
			if (Data2) Data2.text = data2;
		}

		/// <summary>
		/// Sets the texts, then shows or hides the whole cell object.
		/// </summary>
		public void SetShow(string name, string data, bool show)
		{
			SetShow(name, data);
			gameObject.SetActive(show);
		}

		public void SetShowIcon(string atlas, string sprite) { SetIcon(Icon, atlas, sprite); }
		public void SetShowIcon2(string atlas, string sprite) { SetIcon(Icon2, atlas, sprite); }
		public void SetShowIcon3(string atlas, string sprite) { SetIcon(Icon3, atlas, sprite); }
		public void SetShowIconActive(bool b) { if (Icon) Icon.gameObject.SetActive(b); }
		public void SetShowIcon2Active(bool b) { if (Icon2) Icon2.gameObject.SetActive(b); }
		public void SetShowIcon3Active(bool b) { if (Icon3) Icon3.gameObject.SetActive(b); }

		/// <summary>
		/// The atlas is looked up by name through lgAtlasMag before the sprite name is assigned, so
		/// the sprite is resolved in the new atlas.
		/// </summary>
		static void SetIcon(UISprite sp, string atlas, string sprite)
		{
			if (sp)
			{
				sp.atlas = lgAtlasMag.inst.GetThisAtlas(atlas);
				sp.spriteName = sprite;
			}
		}

		public void SetItemChoose(bool b)
		{
			if (ChooseMark) ChooseMark.SetActive(b);
		}

		public void SetMaskPanelShow(bool b)
		{
			if (MaskPanel) MaskPanel.SetActive(b);
		}

		/// <summary>
		/// Star object i is shown when i is below star: with star 3 and five objects, indices 0 to
		/// 2 show and 3 to 4 hide; star 0 hides them all.
		/// </summary>
		public void SetStars(int star, int lvl)
		{
			for (int i = 0; Stars != null && i < Stars.Length; i++)
			{
				if (Stars[i]) Stars[i].SetActive(i < star);
			}
		}

		public void setItemCanUse(bool b)
		{
			canUse = b;
		}

		public void SetChooseItemButtonCallBack(GameObject target, string fun)
		{
			chooseTarget = target;
			chooseFun = fun;
		}

		// ItemButton 是另一个物体时, 由它触发使用回调
		public void SetUseItemButtonCallBack(GameObject target, string fun)
		{
			useTarget = target;
			useFun = fun;
			// When ItemButton is the cell itself, OnClick already reaches OnItemButton, so no
			// extra UIButtonMessage is wired.
			if (ItemButton && ItemButton != gameObject)
			{
				UIButtonMessage bt = ItemButton.GetComponent<UIButtonMessage>();
				if (bt == null)
				{
					// An existing UIButtonMessage is reused and retargeted, so repeated calls do
					// not stack components.
					bt = ItemButton.AddComponent<UIButtonMessage>();
				}
				bt.target = gameObject;
				bt.functionName = "OnItemButton";
			}
		}

		void OnClick()
		{
			// A set choose target takes precedence; in that case the use callback fires only
			// through a separate ItemButton.
			if (chooseTarget)
			{
				chooseTarget.SendMessage(chooseFun, ItemId, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				OnItemButton(gameObject);
			}
		}

		void OnItemButton(GameObject go)
		{
			// Needs both canUse and a use target; DontRequireReceiver keeps a missing method on
			// the target from raising an error.
			if (canUse && useTarget)
			{
				useTarget.SendMessage(useFun, ItemId, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
