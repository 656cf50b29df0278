/*
 * Shared checks for a string-keyed event table that holds one combined delegate per event. Callers
 * check with OnListenerAdding or OnListenerRemoving before changing an entry, and call
 * OnListenerRemoved afterwards so that emptied events are dropped.
 */
using System;
using System.Collections.Generic;

namespace App.GameFlags
{
	// GameEvents / EventDispatcher<T> 共用的事件表
	public class EventRegistry
	{
		public static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

		public static void OnListenerAdding(string eventType, Delegate listener)
		{
			// A new event gets a null slot, and a null slot accepts a listener of any delegate
			// type.
			if (!eventTable.ContainsKey(eventType))
			{
				eventTable.Add(eventType, null);
			}
			Delegate d = eventTable[eventType];
			// The type must match exactly: with an Action<int> stored, adding an Action<string>
			// throws.
			if (d != null && d.GetType() != listener.GetType())
			{
				throw new Exception(string.Format("Attempting to add listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being added has type {2}", eventType, d.GetType().Name, listener.GetType().Name));
			}
		}

		public static void OnListenerRemoving(string eventType, Delegate listener)
		{
			Delegate d;
			if (!eventTable.TryGetValue(eventType, out d))
			{
				throw new Exception(string.Format("Attempting to remove listener for type {0} but the event table doesn't know about this event type.", eventType));
			}
			if (d == null)
			{
				throw new Exception(string.Format("Attempting to remove listener for {0} but current listener is null.", eventType));
			}
			if (d.GetType() != listener.GetType())
			{
				throw new Exception(string.Format("Attempting to remove listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being removed has type {2}", eventType, d.GetType().Name, listener.GetType().Name));
			}
		}

		public static void OnListenerRemoved(string eventType)
		{
			// Drops the key only once the stored delegate is null, that is, after its last
			// listener was removed and the result stored back.
			if (eventTable.ContainsKey(eventType) && eventTable[eventType] == null)
			{
				eventTable.Remove(eventType);
			}
		}

		/// <summary>
		/// Returns the exception for the caller to throw; nothing is thrown here.
		/// </summary>
		public static Exception CreateBroadcastException(string eventType)
		{
			return new Exception(string.Format("Broadcasting message {0} but listeners have a different signature than the broadcaster.", eventType));
		}
	}
}
