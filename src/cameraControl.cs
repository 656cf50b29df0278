/*
 * Holds the battle camera's static instance and the character it follows. Both setters only store
 * the target and ignore their other arguments.
 */
using UnityEngine;

//战斗相机: 跟随的角色, 相机对准的地面点和有效范围
public class cameraControl : MonoBehaviour
{
	public static cameraControl inst;

	public GameObject footman;
	public Vector3 onTerrainPos;
	public float curCamValidRange;

	void Awake()
	{
		inst = this;
	}

	void OnDestroy()
	{
		if (inst == this)
		{
			inst = null;
		}
	}

	public void setTexieCameraOnFootMan(GameObject target, bool texie, bool b)
	{
		footman = target;
	}

	public void setAnimFootman(GameObject target, float time)
	{
		footman = target;
	}
}
