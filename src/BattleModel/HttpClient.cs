/*
 * Singleton queue of WWW requests: A starts a request and records its start time, and B, run once
 * per frame, finishes each completed or timed-out job and then calls its callback. a drops every
 * pending job without calling back.
 */
using System.Collections.Generic;
using UnityEngine;
using App.GameFlags;
using Events;

namespace BattleModel
{
	// HTTP 请求队列: A(url[,form],cb) 发出, B() 每帧检查完成/超时并回调 (text, NetResult, url)
	public class HttpClient
	{
		class Job
		{
			public WWW www;
			public string url;
			public NotifyCallback cb;
			public float start;
		}

		static HttpClient ins;
		public static HttpClient A()
		{
			if (ins == null)
			{
				ins = new HttpClient();
			}
			return ins;
		}

		public float timeout = 30f;
		List<Job> list_job = new List<Job>();

		public void A(string url, NotifyCallback cb)
		{
			A(url, null, cb);
		}

		public void A(string url, WWWForm form, NotifyCallback cb)
		{
			Job job = new Job();
			job.url = url;
			job.cb = cb;
			job.start = Time.realtimeSinceStartup;
			// With no form the request is a GET; with a form it is a POST.
			job.www = (form == null) ? new WWW(url) : new WWW(url, form);
			list_job.Add(job);
		}

		public void B()
		{
			if (list_job.Count == 0)
			{
				return;
			}
			// Loops over a copy because callbacks may add requests or clear the queue while the
			// loop is running.
			Job[] jobs = list_job.ToArray();
			for (int i = 0; i < jobs.Length; i++)
			{
				Job job = jobs[i];
				if (!list_job.Contains(job))
				{
					continue;		// 回调里被清掉了
				}
				string text;
				int status;
				if (job.www.isDone)
				{
					if (string.IsNullOrEmpty(job.www.error))
					{
						text = job.www.text;
						status = NetResult.NM_OK;
					}
					else
					{
						text = job.www.error;
						status = NetResult.NM_HTTP_ERROR;
					}
				}
				else if (Time.realtimeSinceStartup - job.start > timeout)
				{
					// The timeout is measured in real time, so the time scale has no effect; for
					// example, with timeout 30, a job started at 10 s times out after 40 s.
					text = "timeout";
					status = NetResult.NM_TIMEOUT;
				}
				else
				{
					continue;
				}
				// The job is removed and disposed before its callback runs, so a callback that
				// calls a() or starts a new request never touches it again.
				list_job.Remove(job);
				job.www.Dispose();
				if (status != NetResult.NM_OK)
				{
					Debug.LogError("http error " + status + " " + job.url + " : " + text);
				}
				if (job.cb != null)
				{
					job.cb(text, status, job.url);
				}
			}
		}

		// 丢弃所有未完成的请求 (重新登录)
		public void a()
		{
			for (int i = 0; i < list_job.Count; i++)
			{
				// Dropped jobs are disposed without calling their callbacks.
				list_job[i].www.Dispose();
			}
			list_job.Clear();
		}
	}
}
