/*
 * Row of AI spell settings: condition, parameter type and value, and cast probability.
 */
namespace App.GameFlags
{
	// ai_prop
	public class AiProItem
	{
		public int id;
		public int spell_condition;
		public int param_type;
		public float param;
		public float spell_prob;
	}
}
