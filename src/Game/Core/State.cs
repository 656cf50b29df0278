/*
 * Base state with name, index and timing fields and empty enter, update and exit hooks that
 * subclasses override; StateMachine matches states by name.
 */
using UnityEngine;

namespace Game.Core
{
	//状态机中的单一状态
	public class State
	{
		protected State (){}
		//状态索引，自己已知不必关心
		public int stateIndex;
		//状态的名称
		public string stateName;
		//该状态进入的时间
		public float enterTime;
		//该状态存活时间
		public float liveTime;

		public State(string name)
		{
			stateName = name;
		}

		public virtual void OnEnter()
		{
		}
		public virtual void OnUpdate()
		{
		}
		public virtual void OnExit()
		{
		}
	}
}
