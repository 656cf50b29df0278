/*
 * Data row for a special quest event: id, title and description.
 */
namespace App.GameFlags
{
	// quest_special_event
	public class QuestSpecialEventItem
	{
		public int id;
		public string title;
		public string describe;
	}
}
