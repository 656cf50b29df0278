/*
 * Pathfinding cell that tracks the scene objects standing on it and derives isBlock from them; it
 * also carries the search fields fv, gv, hv, opFlag and parent. Adding an object blocks the cell,
 * and removing one unblocks it only when the list empties.
 */
using System.Collections.Generic;
using UnityEngine;

namespace App.Effects
{
	// A* 寻路格子 (xdAIGridPathFind)
	public class PathGrid
	{
		public int x;
		public int y;
		public Vector3 wldLeftUpPos;
		public Vector3 wldRightDownPos;
		public Vector3 wldCenterPos;
		public PathGrid[,] gridList;

		public bool isBlock;
		public List<SceneObject> onObjList = new List<SceneObject>();
		/// <summary>
		/// Kept equal to onObjList.Count after every add and remove; the static-block check and b()
		/// read this copy.
		/// </summary>
		public int onObjListCount;

		public int fv;
		public int gv;
		public int hv;
		public int opFlag;
		public PathGrid parent;

		// 销毁
		public void A()
		{
			onObjList.Clear();
			onObjListCount = 0;
			parent = null;
			gridList = null;
		}

		// 放入对象
		public void A(SceneObject zob)
		{
			// Adding an object that is already present changes nothing in the list but still sets
			// isBlock, which also undoes an earlier B().
			if (!onObjList.Contains(zob))
			{
				onObjList.Add(zob);
			}
			onObjListCount = onObjList.Count;
			isBlock = true;
		}

		// 移出对象
		public void a(SceneObject zob)
		{
			onObjList.Remove(zob);
			onObjListCount = onObjList.Count;
			isBlock = onObjListCount > 0;
		}

		// 对象是否在此格
		public bool B(SceneObject zob)
		{
			return onObjList.Contains(zob);
		}

		// 是否有静态阻挡物
		public bool a()
		{
			for (int i = 0; i < onObjListCount; i++)
			{
				if (onObjList[i].style == SceneObjectKind.staticBlockObject)
				{
					return true;
				}
			}
			return false;
		}

		// 临时解除阻挡 (寻路起点)
		public void B()
		{
			// This lasts only until the next add or remove recomputes the flag.
			isBlock = false;
		}

		// 格子上的对象
		public SceneObject b()
		{
			return onObjListCount > 0 ? onObjList[0] : null;
		}
	}
}
