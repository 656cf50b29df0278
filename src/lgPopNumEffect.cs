/*
 * Holds the numbers to pop up and the position they appear at. InitPopNums stores the caller's
 * list reference itself.
 */
using System.Collections.Generic;
using UnityEngine;

//属性提升时弹出的数字
public class lgPopNumEffect : MonoBehaviour
{
	public static lgPopNumEffect Ins;

	public float WordX;
	public float WordY;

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

	public List<string> PopNums = new List<string>();

	public void InitPopNums(List<string> nums, float x, float y)
	{
		PopNums = nums;
		WordX = x;
		WordY = y;
	}
}
