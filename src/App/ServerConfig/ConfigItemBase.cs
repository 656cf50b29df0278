/*
 * Base data row of type, need and display fields with an empty virtual init for derived types.
 */
namespace App.ServerConfig
{
	public class ConfigItemBase
	{
		public int calltype;
		public int needtype;
		public int needcount;
		public string title;
		public string descr;
		public string icon;

		public virtual void init()
		{
		}
	}
}
