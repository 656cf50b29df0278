/*
 * Base Unity component for a trainer whose virtual hooks are empty here; GetMessage passes each
 * message to DoMessage for subclasses to handle.
 */
using UnityEngine;

public class BTTrainRoot : MonoBehaviour {

	public bool b_startTrain;
	public AiOrders.TrainManager MyTrainMag;
	
	public int id = 1;

	public virtual void IniTrain()
	{
	}

	public virtual void DoMessage(TrainMessage_ i)
	{
	}

	public virtual void Exit()
	{
		
	}

	public void GetMessage(TrainMessage_ i)
	{
		DoMessage(i);
	}
	
	public virtual void DestroySelf()
	{
	}
	
	public virtual void UpdateMeMeMe()
	{
	}
}
