/*
 * Checks that the cached config zip matches the MD5 of the last config entry, and downloads the
 * zip from the given URL when it is missing or does not match. It then moves the main state
 * machine to the requested state. If the download fails, the player is asked to retry: confirming
 * restarts the coroutine and declining quits.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using App.GameFlags;
using App.ServerConfig;
using Callbacks;

namespace Game.Core
{
	//下载并校验配置数据库
	public class lgVerifyDB : MonoBehaviour
	{
		string db_url;
		string next_state;

		public void StartVerifyDB(string url, string nextState)
		{
			db_url = url;
			next_state = nextState;
			StartCoroutine(VerifyDB());
		}

		IEnumerator VerifyDB()
		{
			string zip_path = Application.temporaryCachePath + "//" + ServerConfig2.Ins.GetConfigKey() + ".zip";
			int count = ServerConfig2.Ins.list_cfg.Count;
			// The expected hash comes from the last entry of list_cfg; with no entries, the hash
			// is empty.
			string md5 = count > 0 ? ServerConfig2.Ins.list_cfg[count - 1].Md5 : string.Empty;

			if (!File.Exists(zip_path) || !CheckMD5(File.ReadAllBytes(zip_path), md5))
			{
				Loading.Ins.StartLoading();
				WWW www = new WWW(db_url);
				yield return www;
				Loading.Ins.StopLoading();

				if (!string.IsNullOrEmpty(www.error) || !CheckMD5(www.bytes, md5))
				{
					Debug.LogError("配置文件下载失败: " + db_url + " " + www.error);
					NoticeMsg.Ins.CallNoticeMsg("配置文件下载失败，是否重新下载", new ActivationHandler(OnRetry));
					yield break;
				}
				File.WriteAllBytes(zip_path, www.bytes);
			}

			PlayerManager.Ins.mainState.TryChangeState(next_state);
		}

		void OnRetry(bool confirmed)
		{
			if (confirmed)
			{
				StartVerifyDB(db_url, next_state);
			}
			else
			{
				Application.Quit();
			}
		}

		static bool CheckMD5(byte[] data, string md5)
		{
			if (string.IsNullOrEmpty(md5))
			{
				// With no expected hash, the data is accepted without hashing.
				return true;
			}
			byte[] hash = System.Security.Cryptography.MD5.HashData(data);
			// ToHexString gives uppercase hex, so both sides are lowercased before comparing.
			return System.Convert.ToHexString(hash).ToLowerInvariant() == md5.ToLowerInvariant();
		}
	}
}
