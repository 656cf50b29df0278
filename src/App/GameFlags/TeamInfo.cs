namespace App.GameFlags
{
	// 队伍基类: Attributes.Gg 继承并实现
	public abstract class TeamInfo
	{
		/// <summary>
		/// Subclasses must implement both, and this base holds no state.
		/// </summary>
		public abstract void Refresh();
		public abstract void Apply();
	}
}
