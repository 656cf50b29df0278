namespace App.GameFlags
{
	// mainline_reward
	public class mainReward : dayReward
	{
	}
}
