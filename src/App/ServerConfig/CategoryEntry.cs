/*
 * Plain data row of an id, a name and two integer fields, flashneed_id and minLv.
 */
namespace App.ServerConfig
{
	public class CategoryEntry
	{
		public int id;
		public string Name;
		public int flashneed_id;
		public int minLv;
	}
}
