/*
 * Base row type whose init forwards to the virtual Initialize, empty here, for derived rows to
 * override.
 */
namespace App.ServerConfig
{
	// mixed_config 表的一行: id, describe, config(JSON)
	public class ConfigBase
	{
		public int id;
		public string describe;
		public string config;

		public virtual void init()
		{
			Initialize();
		}

		public virtual void Initialize()
		{
		}
	}
}
