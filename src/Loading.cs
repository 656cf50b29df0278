/*
 * Keeps a counting loading overlay: each StartLoading adds one and shows the panel, and
 * StopLoading hides it only once the count is back to zero, never going below zero.
 */
using UnityEngine;

//网络等待的加载圈, 按请求计数
public class Loading : MonoBehaviour
{
	public static Loading Ins;

	public GameObject LoadingPanel;
	int count;

	void Awake()
	{
		Ins = this;
	}

	public void StartLoading()
	{
		count++;
		LoadingPanel.SetActive(true);
	}

	public void StopLoading()
	{
		if (count > 0)
		{
			count--;
		}
		if (count == 0)
		{
			LoadingPanel.SetActive(false);
		}
	}
}
