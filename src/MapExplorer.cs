using UnityEngine;

//探索场景
public class MapExplorer : MonoBehaviour
{
	public static MapExplorer Ins;

	void Awake()
	{
		Ins = this;
	}

	void OnDestroy()
	{
		Ins = null;
	}

	public void CallFunc(int i)
	{
		throw new System.NotImplementedException();
	}

	public void HideExplorerScence()
	{
		gameObject.SetActive(false);
	}
}
