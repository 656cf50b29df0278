/*
 * Pairs one loaded asset with the callbacks to run on release. ReleaseResource calls each non-null
 * callback with the asset and then drops both, so a second call does nothing.
 */
using UnityEngine;

namespace Equipment
{
	using System.Collections.Generic;
	using Callbacks;
	
	public class ResourceEntry
	{
		public Object res;
		public List< UnityObjectHandler > funcDestroyResList = new List< UnityObjectHandler > ();
		public ResourceEntry () { }
		public void ReleaseResource ()
		{
			for ( int i = 0; i < funcDestroyResList.Count; ++ i )
			{
				if (funcDestroyResList [i] != null)
				{
					funcDestroyResList [i] ( res );
				}
			}
			res = null;
			funcDestroyResList.Clear ();
		}
	}
}
