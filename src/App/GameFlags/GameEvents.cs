/*
 * Keeps a string-keyed table of delegates, shared with EventRegistry, through which code
 * subscribes to, unsubscribes from and fires named events. GameEvents holds the event name strings
 * and handles parameterless CancelHandler delegates, while EventDispatcher<T0> does the same for
 * one-argument GenericHandler<T0> delegates over the same dictionary. Each subscribe or
 * unsubscribe calls an EventRegistry hook first and then rewrites the key's entry with
 * Delegate.Combine or Delegate.Remove. Dispatch does nothing for a key that is absent and throws
 * when the stored delegate is not of the dispatching type, so a key must be used with one handler
 * signature.
 */
using UnityEngine;
using System.Collections.Generic;
using App.UiTriggers;
using Callbacks;

namespace App.GameFlags
{
	public static class GameEvents
	{
		/// <summary>
		/// Keys into the event table: a subscriber and a dispatcher reach each other only when they
		/// use the same string. These fields are static but neither const nor readonly, so any code
		/// can reassign one and redirect later subscriptions.
		/// </summary>
		public static string ME_LVLUP					= "me_lvl_up";
		public static string ME_EQUIP_UPDATE			= "me_equip_update";
		public static string ME_SKILL_UPDATE			= "me_skill_update";
		public static string ME_FIGHT_UPDATE			= "me_fight_update";
		public static string ME_ACC_UPDATE				= "ME_ACC_UPDATE";
		public static string BABY_LVL_UPDATE			= "baby_lvl_update";
		public static string BABY_EQUIP_UPDATE			= "baby_equip_update";
		public static string BABY_SKILL_UPDATE			= "baby_skill_update";
		public static string BABY_INFO_UPDATE			= "baby_info_update";
		public static string PACK_RES_UPDATE			= "PACK_RES_UPDATE";
		public static string PACK_UPDATE				= "pack_update";
		public static string REWARD_UPDATE				= "REWARD_UPDATE";
		public static string PK_LIST_UPDATE				= "PK_LIST_UPDATE";
		public static string ARENA_INIT					= "ARENA_INIT";
		public static string FIGHT_BABY_UPDATE			= "FIGHT_BABY_UPDATE";
		public static string SO_INIT_EVENT = "SO_INIT_EVENT";
		public static string SO_NEXT					= "SO_NEXT";
		public static string SO_COMBO					= "SO_COMBO";
		public static string SO_COMBO_GET					= "SO_COMBO_GET";
		public static string SO_EVENT_CLEAR = "SO_EVENT_CLEAR";
		public static string CALL_SUCC_EVENT			= "CALL_SUCC_EVENT";
		public static string CALL_FAIL_EVENT			= "CALL_FAIL_EVENT";
		public static string EXCHANGE_SUCC_EVENT		= "EXCHANGE_SUCC_EVENT";
		public static string TEN_BABY_CALL_EVENT = "TEN_BABY_CALL_EVENT";
		public static string BABY_PACK_UPDATE = "BABY_PACK_UPDATE";
		public static string BABY_PACK_BUY_SUCC =		"BABY_PACK_BUY_SUCC";
		public static string QUA_UP_ME_SUCC = "QUA_UP_ME_SUCC";
		public static string QUA_UP_GODDESS_SUCC = "QUA_UP_GODDESS_SUCC";
		public static string SHEN_QI_UPGRADE_SUCC = "SHEN_QI_UPGRADE_SUCC";
		public static string SHEN_QI_UPGRADE_FAIL = "SHEN_QI_UPGRADE_FAIL";
		public static string EPIC_REFLASH_SUCC = "EPIC_REFLASH_SUCC";
		public static string BATTLE_INIT		 = "BATTLE_INIT";
		public static string BATTLE_SO_NEXT		 = "BATTLE_SO_NEXT";
		public static string BATTLE_SO_NEXT_2 = "BATTLE_SO_NEXT_2";
		public static string BATTLE_START			   = "BATTLE_START";
		public static string BATTLE_OVER			   = "BATTLE_OVER";
		public static string BATTLE_RANK_REFLAH			   = "BATTLE_RANK_REFLAH";
		public static string BATTLE_REFLASH			   = "BATTLE_REFLASH";
		public static string BATTLE_NEW_DATA = "BATTLE_NEW_DATA";
		public static string SHILIAN_BATCH_AWARD = "SHILIAN_BATCH_AWARD";
		public static string SHILIAN_INIT = "SHILIAN_INIT";
		public static string SHILIAN_OVER = "SHILIAN_OVER";
		public static string WORLD_PLAYER_INFO_SUCC = "WORLD_PLAYER_INFO_SUCC";
		public static string WORLD_PLAYER_INFO_FAIL = "WORLD_PLAYER_INFO_FAIL";
		public static string REWARD_LOGIN_SUCC = "REWARD_LOGIN_SUCC";
		public static string REWARD_PAY_SUCC = "REWARD_PAY_SUCC";
		/// <summary>
		/// Captures the dictionary that EventRegistry.eventTable refers to when this class
		/// initialises, and every add, remove and lookup below acts on that shared instance.
		/// </summary>
		static Dictionary<string, System.Delegate> eventTable = EventRegistry.eventTable;
		public static void Subscribe(string eventType,CancelHandler handler)
		{
			EventRegistry.OnListenerAdding(eventType, handler);
			// Combine appends handler to the key's invocation list, so subscribing the same method
			// twice makes it run twice per dispatch. If the entry already holds a
			// GenericHandler<T0>, this cast throws InvalidCastException.
			eventTable[eventType] = (CancelHandler)System.Delegate.Combine((CancelHandler)eventTable[eventType], handler);
		}
		/// <summary>
		/// Removes the listener.
		/// </summary>
		public static void Unsubscribe(string eventType, CancelHandler handler)
		{
			EventRegistry.OnListenerRemoving(eventType, handler);
			// Delegate.Remove drops the last matching occurrence and returns null once the list is
			// empty, and that null is written back before OnListenerRemoved runs.
			eventTable[eventType] = (CancelHandler)System.Delegate.Remove((CancelHandler)eventTable[eventType], handler);
			EventRegistry.OnListenerRemoved(eventType);
		}
		/// <summary>
		/// Invokes the event.
		/// </summary>
		public static void Dispatch(string eventType)
		{
			System.Delegate registered;
			if (eventTable.TryGetValue(eventType, out registered))
			{
				// as gives null both for a null entry and for a delegate of another type, and both
				// cases end in the exception below.
				CancelHandler tCallback = registered as CancelHandler;
				if (tCallback != null)
				{
					// Runs the handlers in subscription order, and an exception from one skips the
					// rest.
					tCallback();
				}
				else
				{
					throw EventRegistry.CreateBroadcastException(eventType);
				}
			}
		}
	}
	/// <summary>
	/// Each closed type, such as EventDispatcher&lt;int&gt;, has its own static field, but all of
	/// them point to the same dictionary that GameEvents uses.
	/// </summary>
	public static class EventDispatcher<T0>
	{
		static Dictionary<string, System.Delegate> eventTable = EventRegistry.eventTable;
		/// <summary>
		/// Adds the listener.
		/// </summary>
		public static void Subscribe(string eventType, GenericHandler<T0> handler)
		{
			EventRegistry.OnListenerAdding(eventType, handler);
			eventTable[eventType] = (GenericHandler<T0>)System.Delegate.Combine((GenericHandler<T0>)eventTable[eventType], handler);
		}
		/// <summary>
		/// Removes the listener.
		/// </summary>
		public static void Unsubscribe(string eventType, GenericHandler<T0> handler)
		{
			EventRegistry.OnListenerRemoving(eventType, handler);
			eventTable[eventType] = (GenericHandler<T0>)System.Delegate.Remove((GenericHandler<T0>)eventTable[eventType], handler);
			EventRegistry.OnListenerRemoved(eventType);
		}
		/// <summary>
		/// Invokes the event.
		/// </summary>
		public static void Dispatch(string eventType, T0 arg)
		{
			System.Delegate registered;
			if (eventTable.TryGetValue(eventType, out registered))
			{
				// Example: a key subscribed through GameEvents.Subscribe and then dispatched
				// through EventDispatcher<int>.Dispatch holds a CancelHandler, so this cast yields
				// null and Dispatch throws.
				GenericHandler<T0> tCallback = registered as GenericHandler<T0> ;
				if (tCallback != null)
				{
					tCallback(arg);
				}
				else
				{
					throw EventRegistry.CreateBroadcastException(eventType);
				}
			}
		}
	}
}
