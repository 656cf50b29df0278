/*
 * Base MonoBehaviour for tutorial sequences. Subclasses override its empty virtual hooks, and
 * GetMessage routes incoming messages to their DoMessage override.
 */
using UnityEngine;


public class TrainRoot : MonoBehaviour 
{
	
	public lgTrainingMag Manager;
	

	#region Unity 回调
	public virtual void IniTrain()
	{
		
	}
	
	public virtual void DoMessage(TrainMessage_ mes)
	{
		
	}
	
	public virtual void Exit()
	{
		
	}
	
	
	
	public void GetMessage(TrainMessage_ messge)
	{
		DoMessage(messge);
	}
	
	public virtual void TipBoxOnClick(Vector3 pos, bool b)
	{
		
	}
	#endregion
	
	#region 销毁自己
	public virtual void DestroySelf()
	{
		
	}
	#endregion

	public virtual void UpdateMeMeMe()
	{
		
	}
	
	
}
