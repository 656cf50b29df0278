/*
 * Data row for a visual effect: id, name, effect type and raw parameter strings.
 */
using App.ServerConfig;

namespace App.GameFlags
{
	// visualEffect
	public class VEffectInfo
	{
		public int ID;
		public string strName;
		public ActionEffectType artType;
		public string strParamFloat;
		public string strParamString;
	}
}
