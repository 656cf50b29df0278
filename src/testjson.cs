/*
 * Test behaviour for JSON mapping and login requests. Start posts a guest form, then runs
 * test_signin, which posts sign-in fields through HttpClient with an AuthHandler callback. On
 * every frame, Update maps a fixed JSON text into TypedSample, builds a JsonData object and writes
 * an empty JSON object.
 */
using UnityEngine;
using System;
using LitJson;

// 测试用的
public class testjson : MonoBehaviour {

	/// <summary>
	/// Target type for the mapping test in Update, with one field for each key in the sample text.
	/// </summary>
	public class TypedSample
	{
		public byte   TestByte;
		public char   TestChar;
		public DateTime TestDateTime;
		public decimal TestDecimal;
		public sbyte  TestSByte;
		public short  TestShort;
		public ushort TestUShort;
		public uint   TestUInt;
		public ulong  TestULong;
	}

	public WWW www;
	void Start () {
		string url = "http://203.0.113.17/dota/login/index.php/User/guest/";
		WWWForm form = new WWWForm();
		form.AddField( "guest", "testgues" );
		form.AddField( "df", "jhk" );
		www = new WWW(url, form);
		test_signin();
	}

	void Update () {
		// Rebuilt and parsed on every frame; TestChar is given in single quotes and TestDateTime
		// as a date string.
		string json_str = @"
{
  ""TestByte"":     200,
  ""TestChar"":     'P',
  ""TestDateTime"": ""12/22/2012 00:00:00"",
  ""TestDecimal"":  10.333,
  ""TestSByte"":    -5,
  ""TestShort"":    1024,
  ""TestUShort"":   30000,
  ""TestUInt"":     90000000,
  ""TestULong"":    1
}";
		TypedSample my_struct = LitJson.JsonMapper.ToObject<TypedSample>(json_str);

		LitJson.JsonData data_2 = new LitJson.JsonData();
		data_2["name"] = "test_user";
		data_2["age"] = 29;
		data_2["sex"] = "male";

		JsonWriter string_writer = new JsonWriter();
		string_writer.WriteObjectStart();
		string_writer.WriteObjectEnd();

		BattleModel.HttpClient.A().B();
	}

	#region  for url
		/// <summary>
		/// Each test method appends its action and a slash to this base, for example "signin/".
		/// </summary>
		public string Useurl = "203.0.113.17/serverDev/dota/login/index.php/User/";

		private void test_guest()
		{
			WWWForm form = new WWWForm();
			form.AddField( "1111", "232" );
			string url = Useurl + "guest/";
		}

		private void test_signup()
		{
			WWWForm form = new WWWForm();
			form.AddField( "email", "qweqw@qq.com" );
			form.AddField( "account", "asdasdasdas" );
			form.AddField( "password", "1111" );
			string url = Useurl + "signup/";
		}
		
		private void test_signin()
		{
			WWWForm form = new WWWForm();
			form.AddField( "email", "tester@mail.example" );
			form.AddField( "password", "PASSWORD_PLACEHOLDER" );
			string url = Useurl + "signin/";
			BattleModel.HttpClient.A().A( url, form, new Events.NotifyCallback( App.GameFlags.AuthHandler.a ) );
		}


	private class GuestResponse
	{
		public int Result;
		public int data;
	}
	private void test_callback_guest( string str_data, JsonData root_data, string http_url)
	{
		// Converts root_data back to JSON text so that it can be mapped onto GuestResponse.
		GuestResponse entry = LitJson.JsonMapper.ToObject<GuestResponse>(root_data.ToJson());

		Debug.Log(entry.data);
	}

	private class SignupResponse
	{
		public int Result;
		public int data;
	}
	//@ 注册账号!!
	private void test_cb_signup( string str_data, JsonData root_data, string http_url )
	{
		// Expects the error id under "r" as numeric text, and int.Parse throws otherwise. On 0 the
		// whole reply is mapped to SignupResponse; any other id is logged.
		string str_error_id = root_data["r"].ToString();
		int f_error_id = int.Parse( str_error_id );
		if( f_error_id == 0 )
		{
			SignupResponse user_signup = LitJson.JsonMapper.ToObject<SignupResponse>(str_data);
			UnityEngine.Debug.Log( user_signup.data );
		}
		else
		{
			UnityEngine.Debug.Log( "error id : " + str_error_id );
		}
	}

	private class ResultOnly
	{
		public int Result;
	}
	// 登陆!!!
	private void test_ck_signin( string str_data, JsonData root_data, string http_url )
	{
		// Same error check as test_cb_signup; on success nothing is done.
		string str_error_id = root_data["r"].ToString();
		int f_error_id = int.Parse( str_error_id );
		if( f_error_id == 0 )
		{
		}
		else
		{
			UnityEngine.Debug.Log( "error id : " + str_error_id );
		}
	}
	#endregion
}
