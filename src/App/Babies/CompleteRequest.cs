/*
 * Holds a completion id, a uuid, and a UI data callback.
 */
using UnityEngine;
using Events;

namespace App.Babies
{
	public class CompleteRequest
	{
		public int complete_id = 0 ;
		public int complete_uuid = 0 ;
		
		public DataCallback UICallback = null;
	}
}
