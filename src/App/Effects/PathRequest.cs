/*
 * Pathfinding request. a() lifts the start and destination objects out of every cell they occupy
 * so that their own cells do not block the search, and B() puts them back. The two must be called
 * as a pair, because B() empties the record that a() builds.
 */
using System.Collections.Generic;

namespace App.Effects
{
	// 一次寻路请求: 起点对象 -> 终点格 (ex, ey), 结果 pathList / rs
	public class PathRequest
	{
		public SceneObject startZo;
		public SceneObject destZo;
		public int ex;
		public int ey;
		public int rs;
		public bool inSearchList;
		public List<PathGrid> pathList = new List<PathGrid>();

		List<PathGrid> freedGrids = new List<PathGrid>();
		List<SceneObject> freedObjs = new List<SceneObject>();

		// 将起点和终点对象从所占格子中暂时移出
		public void a()
		{
			Free(startZo);
			Free(destZo);
		}

		// 放回 a() 移出的对象
		public void B()
		{
			for (int i = 0; i < freedGrids.Count; i++)
			{
				freedGrids[i].A(freedObjs[i]);
			}
			freedGrids.Clear();
			freedObjs.Clear();
		}

		void Free(SceneObject zo)
		{
			if (zo == null || zo.inGridX < 0 || zo.inGridY < 0)
			{
				return;
			}
			PathGrid[,] grids = xdAIGridPathFind.Instance.getXDGrid(zo.inGridX, zo.inGridY).gridList;
			// Checks the object's own cell (i = -1) and then the eight neighbour offsets, skipping
			// any that fall outside the grid array.
			for (int i = -1; i < 8; i++)
			{
				int gx = zo.inGridX + (i < 0 ? 0 : GridDirections.arraySearchNbh[i, 0]);
				int gy = zo.inGridY + (i < 0 ? 0 : GridDirections.arraySearchNbh[i, 1]);
				if (gx < 0 || gy < 0 || gx >= grids.GetLength(0) || gy >= grids.GetLength(1))
				{
					continue;
				}
				PathGrid g = grids[gx, gy];
				// If start and destination are the same object, the second pass finds nothing left
				// to remove, so nothing is recorded twice.
				if (g.B(zo))
				{
					g.a(zo);
					freedGrids.Add(g);
					freedObjs.Add(zo);
				}
			}
		}
	}
}
