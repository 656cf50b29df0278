/*
 * Plain records for union members and union icons; an icon's combined text is split into atlas and
 * sprite names.
 */
using System;
using SimpleJson; 

namespace Game.Core
{
	public class UnionMemberInfo
	{
		public int world_id;        //id
		public int job;				// 家族的job
		public int Level;
		public int quality;			// 家族的品阶
		public int star;
		public int member_job;
		public string last_login;  //登陆时间
		public string name;        // 名字
	}
	
	public class UnionIcon
	{
		public int icon_id;
		public string icon;
		public string icon_atlas;
		public string icon_sprite;
		public void ParseIcon()
		{
			string[] strArray = icon.Split(',');
			// Only exactly two comma-separated parts are accepted; otherwise the error is logged
			// and atlas and sprite keep their previous values.
			if(strArray.Length == 2){
				icon_atlas = strArray[0];
				icon_sprite = strArray[1];
			}else{
				UnityEngine.Debug.LogError("工会图标错误...:  " + icon_id);
			}
		}
	}


}
