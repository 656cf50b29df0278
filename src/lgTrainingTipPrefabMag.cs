/*
 * A guide tip box: IniTipPrefab parents it under an anchor and keeps the TrainRoot, clicks report
 * its world position to TipBoxOnClick, and DestroySelf unlinks it before destroying it.
 */
using UnityEngine;

//新手引导的提示框
public class lgTrainingTipPrefabMag : MonoBehaviour
{
	//挂在引导根节点的哪个锚点 (lgTrainingUIRoot.AddAnchorS 的下标)
	public int FatherSideType;

	TrainRoot train;

	public void IniTipPrefab(GameObject father, TrainRoot root)
	{
		train = root;
		// Assigning transform.parent keeps the world pose and rewrites the local values, so the
		// prefab's own local scale and position are saved here and restored afterwards.
		Vector3 scale = transform.localScale;
		Vector3 pos = transform.localPosition;
		transform.parent = father.transform;
		transform.localScale = scale;
		transform.localPosition = pos;
	}

	void OnClick()
	{
		if (train != null)
		{
			train.TipBoxOnClick(transform.position, true);
		}
	}

	public void DestroySelf()
	{
		train = null;
		Destroy(gameObject);
	}
}
