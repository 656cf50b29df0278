/*
 * Row of the area buff table; param, sustain_time and several ids stay as raw strings.
 */
namespace App.GameFlags
{
	// area_buff
	public class AreaBuffInfo
	{
		public int id;
		public string name;
		public string art_effect;
		public int area_type;
		public string param;
		public string sustain_time;
		public float dotTime;
		public string str_effect_id;
		public string music_born;
	}
}
