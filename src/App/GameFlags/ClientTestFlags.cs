/*
 * Static flag marking a PC test run; false until assigned.
 */
namespace App.GameFlags
{
	public class ClientTestFlags
	{
		public static bool is_test_pc;
	}
}
