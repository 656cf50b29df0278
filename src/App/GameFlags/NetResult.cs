/*
 * Result codes of a network request: success, timeout or HTTP error.
 */
namespace App.GameFlags
{
	public class NetResult
	{
		public const int NM_OK = 0;
		public const int NM_TIMEOUT = 1;
		public const int NM_HTTP_ERROR = 2;
	}
}
