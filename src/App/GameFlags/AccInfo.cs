/*
 * Sign-in credentials. AuthHandler fills token and strAccount, and all three fields start as empty
 * strings.
 */
namespace App.GameFlags
{
	public class AccInfo
	{
		public string strAccount = string.Empty;
		public string token = string.Empty;
		public string player_id = string.Empty;
	}
}
