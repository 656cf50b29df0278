/*
 * Holds one union's info, member list, dungeon and contribution counters. The setters write
 * straight into the nested UnionInfo, its UnionCondition and the UnionDungeon. The two parse
 * methods rebuild the member list from comma-separated strings and sort it by member_job, then by
 * level, both descending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
//工会
namespace Game.Core{
public class UnionData
{
	public UnionInfo union=new UnionInfo();

	public bool is_join;

	public List<UnionMemberInfo> list_member = new List<UnionMemberInfo>();
	
	public UnionDungeon Dungeon=new UnionDungeon();

	//总贡献
	public int total_mb;
	//今日分享次数
	public int mb_times;
	/// <summary>
	/// Leaves the union info and the member list as they are; only the join flag, the dungeon and
	/// the counters go back to their defaults.
	/// </summary>
	public void Reset()
	{
		is_join = false;
		Dungeon.Reset();
		total_mb = 0;
		mb_times = 0;
	}

	/// <summary>
	/// Also resolves the icon object through UnionInfo.SetIcon.
	/// </summary>
	public void SetUnionIcon (	int icon )
	{
		union.SetIcon( icon );
	}


	public void SetUnionLevel( int lvl )
	{
		union.lvl = lvl;
	}

	public void SetConditionType(int condition)
	{
		union.condition.condition = condition;
	}
	
	public void SetConditionParam(int param)
	{
		union.condition.param = param;
	}

	public void SetMaxCount (int maxCount )
	{
		union.maxCount = maxCount;
	}

	//工会 当前人数
	public void SetCurCount(int curCount )
	{
		union.curCount = curCount;
	}
	
	public void SetBossRefreshName (string boss_reflash_name)
	{
		Dungeon.boss_reflash_name = boss_reflash_name;
	}


	public void SetDeclaration( string declaration )
	{
		union.declaration = declaration;
	}

	public void SetUnionId ( int ID )
	{
		union.Id = ID;
	}


	public void SetUnionName( string name )
	{
		union.name = name;
	}
	
	//刷新工会成员列表
	public void ParseMembers( object _memberData )
	{
		// The list is cleared first, so the call replaces rather than appends. The input must be a
		// List<object>, and each entry is turned into a string and split on commas.
		this. list_member.Clear();
		
		List<object> objList = _memberData as List<object>;
		int len = objList.Count;
		for( int i = 0; i < len; ++i )
		{
			string memberStr = Convert.ToString( objList[ i ] );
			string[] memberArr = memberStr.Split( new char[]{','}  );
			// Entries with fewer than six fields are logged and skipped, and extra fields are
			// ignored. "x,1001,30,2,3,1" gives name, world_id, Level, quality, job and member_job
			// in that order, and a non-numeric field in positions 1 to 5 throws from
			// Convert.ToInt32.
			if( memberArr.Length < 6 )
			{
				Debug.LogError( "工会成员解析错误:  "  + memberStr );
				continue;
			}
			
			UnionMemberInfo member = new UnionMemberInfo();

			member.name 		= Convert.ToString( 	memberArr[ 0 ] );
			member.world_id		= Convert.ToInt32( 		memberArr[ 1 ] );
			member.Level 		= Convert.ToInt32( 		memberArr[ 2 ] );
			member.quality 		= Convert.ToInt32( 		memberArr[ 3 ] );
			member.job 			= Convert.ToInt32( 		memberArr[ 4 ] );
			member.member_job 	= Convert.ToInt32( 		memberArr[ 5 ] );

			this.list_member.Add( member );
		}

		//@ 初始状态排序最要紧的两个排序
		this.sortMemberList( list_member );
	}

	public void ParseMembersWithLogin(object _memberData )
	{
		// Same as ParseMembers, but it needs seven fields and keeps the seventh as the last_login
		// string.
		this. list_member.Clear();
		
		List<object> objList = _memberData as List<object>;
		int len = objList.Count;
		for( int i = 0; i < len; ++i )
		{
			string memberStr = Convert.ToString( objList[ i ] );
			string[] memberArr = memberStr.Split( new char[]{','}  );
			if( memberArr.Length < 7 )
			{
				Debug.LogError( "工会成员解析错误:  "  + memberStr );
				continue;
			}
			
			UnionMemberInfo member = new UnionMemberInfo();

			member.name 		= Convert.ToString(	memberArr[ 0 ] );
			member.world_id		= Convert.ToInt32(	memberArr[ 1 ] );
			member.Level 		= Convert.ToInt32(	memberArr[ 2 ] );
			member.quality 		= Convert.ToInt32(	memberArr[ 3 ] );
			member.job 			= Convert.ToInt32(	memberArr[ 4 ] );
			member.member_job 	= Convert.ToInt32(	memberArr[ 5 ] );
			member.last_login	= Convert.ToString(memberArr[ 6 ] );
			
			this.list_member.Add( member );
		}
		
		//@ 初始状态排序最要紧的两个排序
		this.sortMemberList( list_member );
	}

	//@ 列表排序!!
	private void sortMemberList( List<UnionMemberInfo> _memberList )
	{
		// Descending by member_job times 100000 plus Level times 100. Job 2 at level 10 scores
		// 201000 and job 1 at level 90 scores 109000, so the job-2 member comes first. List.Sort
		// is not stable, so members with equal scores may change order.
		_memberList.Sort( delegate( UnionMemberInfo member_1, UnionMemberInfo member_2) 
		                 {
				return member_2.member_job * 100000 + member_2.Level * 100 - member_1.member_job * 100000 - member_1.Level * 100;
		});
	}
}
}
