/*
 * Exposes the live seven-day reward panel through the static inst.
 */
using UnityEngine;

//七日奖励面板
public class ui7DayMag : MonoBehaviour
{
	public static ui7DayMag inst;

	void Awake()
	{
		inst = this;
	}

	void OnDestroy()
	{
		if (inst == this)
		{
			inst = null;
		}
	}
}
