/*
 * TriggerDefinition stores five integer trigger parameters and adds itself to
 * TriggerManager.Instance in its constructor, so constructing one registers it, and AddTrigger
 * drops a definition whose event_type_id is already taken. TriggerEntry wraps one definition.
 */
using UnityEngine;
namespace App.GameFlags
{
	public class TriggerDefinition
	{
		public int event_type_id		= 0;		//事件类型
		public int eventtype			= 0;
		public int condition_param		= 0;		//事件对应的操作参数
		public int event_target_param	= 0;		//事件对应的返回参数
		public int event_pos			= 0;		//这个事件表示的具体含义是在哪边进行的

		public TriggerDefinition(int eventTypeId, int eventType, int conditionParam, int targetParam, int pos)
		{
			event_type_id = eventTypeId;
			eventtype = eventType;
			condition_param = conditionParam;
			event_target_param = targetParam;
			event_pos = pos;
			TriggerManager.Instance.AddTrigger(this);
		}
	}

	public class TriggerEntry
	{
		public TriggerDefinition trigger;
	}
}
