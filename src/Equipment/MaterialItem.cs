namespace Equipment
{
	// 升级材料 (神器 id)
	public class MaterialItem
	{
		/// <summary>
		/// Holds an artifact id, per the class comment; no count is kept.
		/// </summary>
		public int id;
	}
}
