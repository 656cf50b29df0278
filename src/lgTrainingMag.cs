/*
 * Ends tutorials by destroying every TrainRoot below this object, including inactive ones. It also
 * toggles a full-screen box that blocks input between tutorial steps.
 */
using UnityEngine;

//新手引导管理: 引导 (TrainRoot) 挂在它下面
public class lgTrainingMag : MonoBehaviour
{
	public lgTrainingUIRoot lgTrainingUIRootCS;

	//结束当前引导
	public void CB_EndTrain()
	{
		foreach (TrainRoot train in GetComponentsInChildren<TrainRoot>(true))
		{
			train.DestroySelf();
		}
		lgTrainingUIRootCS.SetFullScreenBoxActive(false);
	}

	//提示框被点: 到下一步的提示出来前挡住全屏 (结束或暂停时才放开)
	public void TipBoxOnClick(Vector3 pos)
	{
		lgTrainingUIRootCS.SetFullScreenBoxActive(true);
	}
}
