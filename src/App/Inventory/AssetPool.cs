/*
 * Caches prefabs loaded from Resources by name and keeps a per-name reference count that callers
 * raise with AddReference and lower with Recycle. Loading and counting are separate, so a load
 * alone adds no reference. Recycle always destroys the given instance, and once the count would
 * fall below one it drops both the count and the cached prefab entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace App.Inventory
{
	// 模型资源池: 按名字缓存预制体并计引用, 引用归零时卸载
	public class AssetPool
	{
		public static AssetPool myInst = new AssetPool();

		Dictionary<string, GameObject> dic_asset = new Dictionary<string, GameObject>();
		Dictionary<string, int> dic_ref = new Dictionary<string, int>();

		public GameObject LoadAsset(string path, string name, bool isAsync)
		{
			GameObject asset;
			// A cached prefab that Unity has destroyed compares equal to null and is loaded again.
			if (!dic_asset.TryGetValue(name, out asset) || asset == null)
			{
				// Path and name are joined and a leading slash trimmed, since Resources paths are
				// relative; a failed load caches nothing and returns null.
				asset = Resources.Load((path + name).TrimStart('/')) as GameObject;
				if (asset == null)
				{
					return null;
				}
				dic_asset[name] = asset;
			}
			return asset;
		}

		public GameObject A(string path, string name, bool isAsync)
		{
			return LoadAsset(path, name, isAsync);
		}

		public void AddReference(string name)
		{
			int n;
			dic_ref.TryGetValue(name, out n);
			dic_ref[name] = n + 1;
		}

		public void A(string name)
		{
			AddReference(name);
		}

		// 回收一个实例并减少引用
		public void Recycle(string name, GameObject obj)
		{
			if (obj != null)
			{
				Object.Destroy(obj);
			}
			if (name == null)
			{
				return;
			}
			int n;
			// Names never counted are left alone; a count of 1 or less drops both entries, e.g. a
			// count of 2 becomes 1, and the next recycle removes the name.
			if (dic_ref.TryGetValue(name, out n))
			{
				if (n <= 1)
				{
					dic_ref.Remove(name);
					dic_asset.Remove(name);
				}
				else
				{
					dic_ref[name] = n - 1;
				}
			}
		}

		public void A(string name, GameObject obj)
		{
			Recycle(name, obj);
		}

		public void unLoadThisGoods(string name, GameObject obj)
		{
			Recycle(name, obj);
		}
	}
}
