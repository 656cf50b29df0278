/*
 * Describes army units and their quality and count requirements. ArmyConfig.init only runs the
 * base initialisation, and each finder returns null for any argument, so callers get no unit from
 * them.
 */
namespace App.ServerConfig
{
	public class ArmyConfig:ConfigBase
	{
		/// <summary>
		/// init leaves all three lists empty.
		/// </summary>
		public System.Collections.Generic.List<ArmyUnitEntry> list_cfg=new System.Collections.Generic.List<ArmyUnitEntry>();
		public System.Collections.Generic.List<ArmyUnitEntry> list_goddnessCfg = new System.Collections.Generic.List<ArmyUnitEntry>();
		public System.Collections.Generic.List<ArmyUnitEntry> list_soldierCfg = new System.Collections.Generic.List<ArmyUnitEntry>();
		
		
		public ArmyConfig()
		{
		}
		
		public override void init()
		{
			base.init();
		}
		public  ArmyUnitEntry FindUnit(int i,int j)
		{
			return null;
		}
        public ArmyUnitEntry FindUnitById(int i)
        {
            return null;
        }
        public ArmyUnitEntry FindUnitByIndex(int i)
        {
            return null;
        }
	}
	
	public class ArmyUnitEntry
	{
		public int main_type;
		public int curQuality;
		/// <summary>
		/// Requirements for this unit, each giving a Quality, a needcount and a type.
		/// </summary>
		public System.Collections.Generic.List<UnitRequirement> list_need=new System.Collections.Generic.List<UnitRequirement>();
		
		public ArmyUnitEntry()
		{
		}
	}
	
	public class UnitRequirement
	{
		public int Quality;
		public int needcount;
		public int type;
		
		public UnitRequirement()
		{
		}
	}
}
