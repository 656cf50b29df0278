/*
 * Passes each row of the points list, as an integer id with its po string, to
 * BattleModel.MapPointManager.Ins.A; nothing is stored on PointConfig itself.
 */
namespace App.ServerConfig
{
	public class PointConfig:ConfigBase
	{
		public PointConfig()
		{
		}
		
		public override void init()
		{
			
			base.init();
			
			System.Collections.IDictionary con=(System.Collections.IDictionary)App.GameFlags.ConfigReader.A(config);
			
			System.Collections.Generic.List<object> pos0= con["points"] as System.Collections.Generic.List<object>;
			
			for(int j=pos0.Count,k=0;k<j;k++)
			{
				System.Collections.IDictionary pos= pos0[k] as System.Collections.IDictionary;
				int stat0=System.Convert.ToInt32(pos["id"]);
				
				string hero_role=System.Convert.ToString(pos["po"]);
				BattleModel.MapPointManager.Ins.A(stat0,hero_role);					
			}			
		}
	}
}
