/*
 * Stores a skill cooldown's duration and progress; clearStart sets progress to 1 with no duration.
 */
using UnityEngine;

//技能按钮冷却遮罩
public class RectMaskEffect : MonoBehaviour
{
	public float cdTime;
	public float cdPre;

	public void StartEffect(float time)
	{
		cdTime = time;
		cdPre = 0;
	}

	public void setCDPre(float pre)
	{
		cdPre = pre;
	}

	public void clearStart()
	{
		cdTime = 0;
		cdPre = 1;
	}
}
