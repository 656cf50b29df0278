/*
 * While the countdown set by SetUadateTime is positive, each frame subtracts deltaTime from it and
 * sends Refresh to this object. At zero or below, Update does nothing.
 */
using UnityEngine;

namespace Callbacks
{
	// 裁剪面板: 选中动画播放期间关掉拖动并持续刷新面板
	public class lgUpdatePanel : MonoBehaviour
	{
		public Behaviour dragThisPanel;
		float updateTime;

		public void SetUadateTime(float time)
		{
			updateTime = time;
		}

		void Update()
		{
			if (updateTime <= 0)
			{
				return;
			}
			updateTime -= Time.deltaTime;
			gameObject.SendMessage("Refresh", SendMessageOptions.DontRequireReceiver);
		}
	}
}
