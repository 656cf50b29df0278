/*
 * Holds the unlock levels for a set of features and a list of trigger definitions keyed by event
 * type id. It is created lazily through Instance, and Initialize builds the definitions from the
 * level fields. AddTrigger refuses a second definition for an id that is already in
 * list_trigger_DB. FindTrigger returns the first definition with a matching id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using App.ServerConfig;

namespace App.GameFlags
{
	public class TriggerManager : Equipment.GameModule
	{
		public TriggerManager(){}
		static TriggerManager instance;
		public static TriggerManager Instance
		{
			get
			{
				// Initialize runs right after construction. Field initializers have already set
				// the level fields by then, so the definitions use 33, 34 and so on unless a field
				// is changed before the first access.
				if (instance == null)
				{
					instance = new TriggerManager();
					instance.Initialize();
				}
				return instance; 
			}
		}

		public int open_suicong_lvl			= 33;
		public int open_baoguo_lvl			= 34;		//包裹开启等级
		public int open_wenzhang_lvl		= 35;
		public int open_shangcheng_lvl		= 36;		//商城开启等级
		public int open_yindi_lvl			= 37;

		public int open_zhanyi_lvl			= 20;
		public int open_jiaoduchang_lvl		= 30;
		public int open_jjc_lvl				= 15;		//jjc竞技等级开启
		public int open_Yz_lvl				= 25;
		public int open_saodang				= 10;


		public List<TriggerDefinition> list_trigger_DB		= new List<TriggerDefinition>();
		public List<TriggerEntry> list_events = new List<TriggerEntry>();

		public void AddTrigger(TriggerDefinition trigger)
		{
			// The first registration for an event type id wins. A duplicate is logged as an error
			// and dropped.
			TriggerDefinition existing = FindTrigger(trigger.event_type_id);
			if(existing != null)
			{
				Debug.LogError("重复注册触发事件:  " + trigger.event_type_id);
				return;
			}
			list_trigger_DB.Add(trigger);
		}
		

		override public void Reset()
		{
		}

		public void AttachEvent(TriggerEntry entry)
		{
		}
		public void DetachEvent(TriggerEntry entry)
		{
		}

		public TriggerDefinition FindTrigger(int eventTypeId)
		{
			// This is a linear scan in insertion order. It returns null when there is no match or
			// the list is empty.
			for(int count = list_trigger_DB.Count, index = 0; index < count; index++)
			{
				TriggerDefinition trigger = list_trigger_DB[index];
				if(trigger.event_type_id == eventTypeId)
				{
					return trigger;
				}
			}
			return null;
		}
		public List<TriggerDefinition> FindTriggers(int eventTypeId)
		{

			return new List<TriggerDefinition>();
		}

		public List<TriggerEntry> FindEvents(int eventTypeId)
		{
			return null;
		}

		override public void Initialize()
		{
			// One definition is built per feature, with its level field passed as the third
			// argument. The last argument is 0 for the first five entries and 1 for the last
			// three. None of the instances is stored by this method.
			new TriggerDefinition((int)EventTriggerId.eti_me_skill_1_open,0,open_suicong_lvl,0,0);
			new TriggerDefinition((int)EventTriggerId.eti_baoguo_1_open,0,open_baoguo_lvl,0,0);
			new TriggerDefinition((int)EventTriggerId.eti_wenzhang_1_open,0,open_wenzhang_lvl,0,0);
			new TriggerDefinition((int)EventTriggerId.eti_shangcheng_1_open,0,open_shangcheng_lvl,0,0);
			new TriggerDefinition((int)EventTriggerId.eti_yindi_1_open,0,open_yindi_lvl,0,0);
			new TriggerDefinition((int)EventTriggerId.eti_zhanyi_1_open,0,open_zhanyi_lvl,0,1);
			new TriggerDefinition((int)EventTriggerId.eti_jiaoduchang_1_open,0,open_jiaoduchang_lvl,0,1);
			new TriggerDefinition((int)EventTriggerId.eti_zhujifenlu_1_open,0,open_jjc_lvl,0,1);
		}

		
		public void AddMeSkillTrigger(SlotLevelEntry entry)
		{
			int level = entry.Level;
			int oc = entry.openCount;
			var leType = EventTriggerId.eti_none;
			// An openCount of 2, 3 or 4 picks the matching skill event, and any other value keeps
			// eti_none. For example, openCount 3 with Level 40 builds eti_me_skill_3_open at level
			// 40.
			if(oc == 2)
			{
				leType =EventTriggerId.eti_me_skill_2_open;
			}
			else if(oc == 3)
			{
				leType =EventTriggerId.eti_me_skill_3_open;
			}
			else if(oc == 4)
			{
				leType =EventTriggerId.eti_me_skill_4_open;
			}
			new TriggerDefinition((int)leType,0,level,0,0);

		}
		public void AddMeBabyTrigger(SlotLevelEntry entry)
		{
			int level = entry.Level;
			int oc = entry.openCount;
			// The mapping matches AddMeSkillTrigger but picks the baby events, so an openCount
			// outside 2 to 4 still builds a definition with eti_none.
			var leType = EventTriggerId.eti_none;
			if(oc == 2)
			{
				leType =EventTriggerId.eti_me_baby_2_open;
			}
			else if(oc == 3)
			{
				leType =EventTriggerId.eti_me_baby_3_open;
			}
			else if(oc == 4)
			{
				leType =EventTriggerId.eti_me_baby_4_open;
			}
			new TriggerDefinition((int)leType,0,level,0,0);
		}

	}

}
