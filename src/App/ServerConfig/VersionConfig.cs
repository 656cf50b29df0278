/*
 * VersionConfig replaces its default version_no with the version value from config;
 * list_open_goddess is not filled by init.
 */
namespace App.ServerConfig
{
	public class VersionConfig:ConfigBase
	{
		public System.Collections.Generic.List<int> list_open_goddess=new System.Collections.Generic.List<int>();
		
		public string version_no = "0.12";
		
		public VersionConfig()
		{
		}
		
		public override void init()
		{
			
			base.init();
			
			System.Collections.IDictionary local_data_dic=(System.Collections.IDictionary)App.GameFlags.ConfigReader.A(config);
			
			version_no = System.Convert.ToString(local_data_dic["version"]);
			
		}
		
		
	}
}
