/*
 * Shows a harvest result by revealing its parts one after another. Callers set the title, exp and
 * gold labels and add item objects with SetInventoryItem, then call SetAnimationBegin. From then
 * on, Update runs a numbered state machine that waits MidTime between steps. It shows the title,
 * its animation, exp, gold, then the first row's items one at a time, then the second row's, and
 * finally marks the phase as over. Separately, SetMove slides the whole panel 402 units left over
 * MoveTime.
 */
using UnityEngine;
using System.Collections.Generic;
using App.Inventory;

public class UIHavestItem : MonoBehaviour {
	
	public GameObject Title;

	public UILabel Title_Label;

	public GameObject TitleAnimation;

	public GameObject Exp;

	public UILabel Exp_Label;

	public GameObject Gold;
	
	public UILabel Gold_Label;
	
	public GameObject Inventory1;
	
	public GameObject Inventroy1_UIGrid;
	
	public GameObject Inventroy2;
	
	public GameObject Inventroy2_UIGrid;

	public GameObject NoItem;

	public PhaseState type;

	public float MidTime = 0.3f;

	float timer;

	/// <summary>
	/// Current step of the reveal sequence in Update. It runs from 0 to 8 and is never reset, so a
	/// second SetAnimationBegin on the same object ends almost at once.
	/// </summary>
	int state;

	/// <summary>
	/// Next column slots for row one and row two; each item is placed 99 units right of the
	/// previous one.
	/// </summary>
	int a_x;

	int b_x;

	List<GameObject> cache_itemList = new List<GameObject>();

	List<GameObject> cache_itemList2 = new List<GameObject>();

	public float MoveTime = 0.3f;

	bool moveBegin;

	float time_move;

	float percent;

	Vector3 tmepLocation;

	public void SetTitle(string i)
	{
		Title_Label.text = i;
	}

	public void SetExp(int i)
	{
		Exp_Label.text = "+" + i;
	}

	public void SetGold(int i)
	{
		Gold_Label.text = "+" + i;
	}
	
	public void SetAnimationBegin()
	{
		type = PhaseState.begin;
	}

	/// <summary>
	/// The first four items go to row one at x 0, 99, 198 and 297; every later item goes to row two
	/// with its own column counter. Items stay hidden until Update reveals them. Destroy removes
	/// any UIPanel only at the end of the frame.
	/// </summary>
	public void SetInventoryItem(GameObject i)
	{
		if (i.GetComponent<UIPanel>() != null)
		{
			Destroy(i.GetComponent<UIPanel>());
		}
		
		if (cache_itemList.Count == 4)
		{
			i.SetActive(false);
			i.transform.parent = Inventroy2_UIGrid.transform;
			i.transform.localScale = Vector3.one;
			i.transform.localPosition = new Vector3(99 * b_x, 0, 0);
			b_x++;
			cache_itemList2.Add(i);
		}
		else if (cache_itemList.Count < 4)
		{
			i.SetActive(false);
			i.transform.parent = Inventroy1_UIGrid.transform;
			i.transform.localScale = Vector3.one;
			i.transform.localPosition = new Vector3(99 * a_x, 0, 0);
			a_x++;
			cache_itemList.Add(i);
		}
	}

	public void SetMove()
	{
		time_move = 0;
		percent = 0;
		// The start position is saved so the slide interpolates from a fixed origin, not from the
		// position already moved.
		tmepLocation = transform.localPosition;
		moveBegin = true;
	}

	void Update()
	{
		if (type == PhaseState.begin)
		{
			switch (state)
			{
			// With MidTime 0.3, the title shows at 0.3 s, its animation at 0.6 s, exp at 0.9 s and
			// gold at 1.2 s.
			case 0:
				timer += Time.deltaTime;
				if (timer >= MidTime)
				{
					Title.SetActive(true);
					timer = 0;
					state = 1;
				}
				break;
			case 1:
				timer += Time.deltaTime;
				if (timer >= MidTime)
				{
					TitleAnimation.SetActive(true);
					TitleAnimation.GetComponent<Animation>().enabled = true;
					TitleAnimation.GetComponent<Animation>().Play();
					timer = 0;
					state = 2;
				}
				break;
			case 2:
				timer += Time.deltaTime;
				if (timer >= MidTime)
				{
					Exp.SetActive(true);
					Exp.GetComponent<Animation>().enabled = true;
					Exp.GetComponent<Animation>().Play();
					timer = 0;
					state = 3;
				}
				break;
			case 3:
				timer += Time.deltaTime;
				if (timer >= MidTime)
				{
					Gold.SetActive(true);
					Gold.GetComponent<Animation>().enabled = true;
					Gold.GetComponent<Animation>().Play();
					timer = 0;
					state = 4;
				}
				break;
			case 4:
				// With no first-row items, "no item" is shown and the machine jumps straight to
				// the end, skipping row two.
				if (cache_itemList.Count != 0)
				{
					timer += Time.deltaTime;
					if (timer >= MidTime)
					{
						Inventory1.SetActive(true);
						timer = 0;
						state = 5;
					}
				}
				else
				{
					NoItem.SetActive(true);
					timer = 0;
					state = 8;
				}
				break;
			case 5:
				// Every MidTime, the first still-hidden item is shown and its animation played.
				// Items are revealed in list order, so the step ends once the last one is active.
				if(cache_itemList.Count != 0 && !cache_itemList[cache_itemList.Count - 1].activeInHierarchy)
				{
					timer += Time.deltaTime;
					if (timer >= MidTime)
					{
						for (int i = 0; i < cache_itemList.Count; i ++)
						{
							if (!cache_itemList[i].activeInHierarchy)
							{
								cache_itemList[i].SetActive(true);
								cache_itemList[i].GetComponent<Animation>().enabled = true;
								cache_itemList[i].GetComponent<Animation>().Play();
								timer = 0;
								break;
							}
						}
					}
				}
				else
				{
					timer = 0;
					state = 6;			
				}
				break;
			case 6:
				if (cache_itemList2.Count != 0)
				{
					timer += Time.deltaTime;
					if (timer >= MidTime)
					{
						Inventroy2.SetActive(true);
						timer = 0;
						state = 7;
					}
				}
				else
				{
					timer = 0;
					state = 8;
				}
				break;
			case 7:
				if (cache_itemList2.Count != 0 && !cache_itemList2[cache_itemList2.Count - 1].activeInHierarchy)
				{
					timer += Time.deltaTime;
					if (timer >= MidTime)
					{
						for (int i = 0; i < cache_itemList2.Count; i ++)
						{
							if (!cache_itemList2[i].activeInHierarchy)
							{
								cache_itemList2[i].SetActive(true);
								cache_itemList2[i].GetComponent<Animation>().enabled = true;
								cache_itemList2[i].GetComponent<Animation>().Play();
								timer = 0;
								break;
							}
						}
					}
				}
				else
				{
					timer = 0;
					state = 8;
				}
				break;
			// Setting the type to over stops the machine, because it only runs while the type is
			// begin.
			case 8:
				type = PhaseState.over;
				break;
			}
		}
		
		if (moveBegin)
		{
			time_move += Time.deltaTime;
			percent = time_move / MoveTime;
			Vector3 temp = transform.localPosition;
			// Mathf.Lerp clamps percent to 1, so the last frame lands exactly 402 left of the
			// start. With MoveTime 0.3, after 0.15 s the panel is 201 left. Only x changes.
			temp.x = Mathf.Lerp(tmepLocation.x, tmepLocation.x - 402, percent);
			gameObject.transform.localPosition = temp;
			if (time_move >= MoveTime)
			{
				moveBegin = false;
				time_move = 0;
				percent = 0;
			}
		}
	}
}
