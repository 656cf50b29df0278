/*
 * Shows a red count badge: SetNoticePos parents it under a button at unit scale with local z =
 * -offset, and SetNoticeCount writes the number.
 */
using UnityEngine;

//按钮上的红色数字提示
public class NoticeNumber : MonoBehaviour
{
	public UILabel NumberLabel;

	public void SetNoticePos(GameObject father, int offset)
	{
		transform.parent = father.transform;
		transform.localScale = Vector3.one;
		transform.localPosition = new Vector3(0, 0, -offset);
	}

	public void SetNoticeCount(int count)
	{
		NumberLabel.text = count.ToString();
	}
}
