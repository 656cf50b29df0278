/*
 * Loads assets through Resources.Load and keeps one entry per distinct asset, holding the destroy
 * callback of every caller that loaded it. UnloadAll runs those callbacks, empties the cache and
 * then asks Unity to unload unused assets.
 */
namespace Equipment
{
	using System.Collections.Generic;
	using UnityEngine;
	using Callbacks;
	
	public class ResourceCache
	{
		public ResourceCache () { }
		static List< ResourceEntry > cachedResources = new List< ResourceEntry > ( 0 );
		static public Object Load ( string begName, UnityObjectHandler funcDestroy )
		{
			Object sssd = Resources.Load ( begName );
			bool sefc = false;
			ResourceEntry ggg = null;
			for ( int i = 0; i < cachedResources.Count; ++ i )
			{
				// Compares by reference against the freshly loaded object, so a repeat load of the
				// same path only adds the caller's callback.
				if ( cachedResources [i].res == sssd )
				{
					ggg = cachedResources [i];
					sefc = true;
					break;
				}
			}
			if ( sefc )
			{
				ggg.funcDestroyResList.Add ( funcDestroy );
				return ggg.res;
			}
			else
			{
				// A failed load returns null and its callback is not kept.
				if (sssd)
				{
					ResourceEntry ccc = new ResourceEntry ();
					ccc.res = sssd;
					ccc.funcDestroyResList.Add ( funcDestroy );
					cachedResources.Add ( ccc );
					return sssd;
				}
				else
				{
					return null;
				}
			}
		}
		static public void UnloadAll ()
		{
			for ( int i = 0; i < cachedResources.Count; ++ i )
			{
				if (cachedResources [i] != null)
				{
					cachedResources [i].ReleaseResource ();
				}
			}
			cachedResources.Clear ();
			Resources.UnloadUnusedAssets ();
		}
	}
}
