/*
 * Offsets of the eight cells around a grid cell, centre excluded.
 */
namespace App.Effects
{
	public class GridDirections
	{
		// 周围 8 格的偏移 (x, y)
		public static int[,] arraySearchNbh = new int[8, 2]
		{
			{ -1, -1 }, { -1, 0 }, { -1, 1 }, { 0, -1 }, { 0, 1 }, { 1, -1 }, { 1, 0 }, { 1, 1 }
		};
	}
}
