/*
 * Holds the anchor objects that guide tip boxes are attached to, and shows or hides the
 * full-screen blocking object.
 */
using UnityEngine;

//新手引导界面根节点: 提示框锚点和全屏遮挡
public class lgTrainingUIRoot : MonoBehaviour
{
	public GameObject[] AddAnchorS = new GameObject[0];
	public GameObject FullScreenBox;

	public void SetFullScreenBoxActive(bool active)
	{
		FullScreenBox.SetActive(active);
	}
}
