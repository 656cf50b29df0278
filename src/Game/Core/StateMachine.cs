/*
 * Holds states in a list, looked up by name, plus a map from each state's name to the names it may
 * switch to. A state must be added and then started with StartState before TryChangeState works,
 * and only transitions registered with AddTransition are allowed. Each change runs the old state's
 * OnExit before the new state's OnEnter, and UpdateCurrent calls OnUpdate on the current state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using App.GameFlags;

namespace Game.Core
{
	//状态机
	public class StateMachine
	{
		/// <summary>
		/// Names are unique here: AddState refuses a second state with the same name.
		/// </summary>
		private List<State> state_List;
		//状态切换数据
		public Dictionary<string, List<string>> dic_changeMap;
		//当前状态
		State thisState;

		public StateMachine()
		{
			state_List = new List<State>();
			dic_changeMap = new Dictionary<string, List<string>>();
		}
		//获得此刻的状态数据
		public State GetCurrentState()
		{
			return thisState;
		}
		public State GetState( string name )
		{
			foreach( State item in state_List )
			{
				if( item.stateName == name )
				{
					return item;
				}
			}

			return null;
		}
		//添加一个状态
		public bool AddState( State si )
		{
			// Returns false for a duplicate name and keeps the state already stored.
			if( ContainsState( si ) )
			{
				return false;
			}
			
			state_List.Add( si );
			return true;
		}
		//判断状态是否存在
		public bool ContainsState( State si )
		{
			string str_stateName = si.stateName;

			foreach( State item in state_List )
			{
				if( item.stateName == str_stateName )
				{
					return true;
				}
			}

			return false;
		}

		//以 前state为key 添加状态
		public bool AddTransition( State stateA, State stateB )
		{
			// Adds both states if they are missing, then records B's name under A's, and a
			// repeated pair returns false. Transitions are one-way, so A to B does not allow B to
			// A.
			if( !ContainsState( stateA ) )
			{
				AddState( stateA );
			}
			
			if( !ContainsState( stateB ) )
			{
				AddState( stateB );
			}
			
			List<string> flist;
			dic_changeMap.TryGetValue( stateA.stateName, out flist );
			if( flist == null )
			{
				flist = new List<string>();
				dic_changeMap.Add( stateA.stateName, flist );
			}
			
			if( flist.Contains( stateB.stateName ) )
			{
				Debug.Log( "state is exists..." );
				return false;
			}
			
			flist.Add( stateB.stateName );
			
			return true;
		}

		///////////////////////////////////// 状态初始化机制////////////////////////////////

		//初始化一个状态
		public bool StartState( State state )
		{
			// The state must be registered by name. It only works once: with a current state
			// already set it returns false, so later changes must go through TryChangeState.
			if( !ContainsState( state ) )
			{
				return false;
			}

			if( thisState != null )
			{
				return false;
			}

			thisState = state;
			thisState.OnEnter();

			return true;
		}
		
		public void EnterStateByName( string stateName )
		{
			State state = null;
			// Takes the first state with this name and hands it to StartState.
			foreach( State item in state_List )
			{
				if( item.stateName == stateName )
				{
					state = item;
					break;
				}
			}
			
			StartState( state );
		}

		///////////////////////////////////// 状态切换的机制////////////////////////////////

		//切换一个状态
		public bool TryChangeState( string state )
		{
			// Fails without calling any hook when no state is current, when the current state has
			// no transitions, or when the target name is not among them; the test-mode logs only
			// report these cases.
			if( PlayerManager.Ins.isTestMod ) {
				Debug.LogError( "准备切换新状态到： " + state);			
			}

			if( thisState == null )
			{
				return false;
			}

			List<string> strList;
			dic_changeMap.TryGetValue( thisState.stateName, out strList );
			if( strList == null )
			{
				if( PlayerManager.Ins.isTestMod )
				{
					Debug.LogError( "111111切换失败，原来状态为: " + thisState.stateName );
				}
				return false;
			}

			if( !strList.Contains( state ) )
			{
				if( PlayerManager.Ins.isTestMod ) {
					Debug.LogError( "切换失败，原来状态为: " + thisState.stateName );			
				}
				return false;
			}
			if( thisState != null && PlayerManager.Ins.isTestMod )
			{
				Debug.LogError( "切换新状态成功 消亡的老状态为： " + thisState.stateName );
			}

			// The new state is looked up before OnExit, and OnEnter runs after the switch, so the
			// new state is already current during its own OnEnter.
			State newState = GetState( state );
			thisState.OnExit();
			thisState = newState;
			thisState.OnEnter();
			
			return true;
		}

		//主逻辑
		public void UpdateCurrent()
		{
			if( thisState != null )
			{
				thisState.OnUpdate();
			}	
		}

		public State GetStateByName(string stateName)
		{
			for( int i = 0 ; i < state_List.Count ; ++i)
			{
				if( state_List[i].stateName == stateName )
				{
					return state_List[i];
				}
			}
			
			return null;
		}

	}
}
