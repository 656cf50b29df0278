/*
 * PackRequest holds one queued module, action and parameter call, with an id taken from a shared
 * static counter. The testBt_click behaviour queues an equipment level-up request on each click.
 * At most every request_delay_time seconds it serialises the whole queue to JSON into a "pack"
 * form field.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Game.Core
{
	// 发送增强请求的数据结构
	public class PackRequest
	{
		public int RequestId;
		public string Action;
		public string Module;
		public string Param;

		public PackRequest()
		{
			// Pre-increments the shared counter, so the first request after Start gets id 1 and
			// the next gets 2.
			RequestId = ++testBt_click.s_request_id;
		}
	}
}

 public class testBt_click : MonoBehaviour {

	// 添加请求数据
	public List<Game.Core.PackRequest> list_request;

	public static int s_request_id;
	public float request_last_time;
	public float request_delay_time = 10;
	public static string url = "http://localhost/Server/dota/game/index.php/Request/unpack/";

	void Start () {
		list_request = new List<Game.Core.PackRequest>();
		s_request_id = 0;
		request_last_time = 0;
	}
	
	void Update () {
		BattleModel.HttpClient.A().B();
		
		float fnow = Time.time;

		// With the default delay of 10, a frame at 9.9 s after the last run does nothing and one
		// at 10.0 s runs.
		if ( fnow - request_last_time >= request_delay_time ) 
		{
			request_last_time = fnow;

			if( list_request.Count <= 0 ) {
				return;
			}

			WWWForm form = new WWWForm();
			string request_json = string.Empty;
			request_json = LitJson.JsonMapper.ToJson( list_request );
			form.AddField ( "pack", request_json );
		}
	}


	// 点击上装备的时候
	void OnClick() {
		Game.Core.PackRequest _for = new Game.Core.PackRequest();
		_for.Module = "Equip";
		_for.Action = "lvlup";
		_for.Param = "1";

		list_request.Add( _for );

	}

	private void callback_request(string json, int request_id, string request_key )
	{

	}
}
