// Stands in for the Pomelo socket.io chat client, SocketIOClient.ErrorEventArgs and the SocketIO namespace: JSON lines over a TCP socket.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SimpleJson;

namespace SocketIOClient
{
	public class ErrorEventArgs : EventArgs
	{
		public string Message;
		public Exception Exception;

		public ErrorEventArgs(string message, Exception exception = null) { Message = message; Exception = exception; }
	}
}

namespace SocketIO
{
	// UISettingMag imports this namespace of the SocketIO-for-Unity plug-in but uses none of its types; one type makes it exist.
	public class SocketIOEvent { }
}

// Wire (one JSON object per line, UTF-8): request {"id":n,"route":r,"body":{..}} is answered by {"id":n,"body":{..}}, whose body
// goes to the request's callback; notify {"route":r,"body":{..}}; push {"route":event,"body":{..}}, the whole object goes to the
// event's handlers. As with the socket.io client, callbacks and socket events run on the client's reader thread.
public class PomeloClient
{
	readonly string host;
	readonly int port;
	readonly object sync = new object();
	readonly List<string> pending = new List<string>();
	readonly Dictionary<int, Action<JsonObject>> callbacks = new Dictionary<int, Action<JsonObject>>();
	readonly Dictionary<string, List<Action<JsonObject>>> handlers = new Dictionary<string, List<Action<JsonObject>>>();
	TcpClient tcp;
	StreamWriter writer;
	int reqId;
	volatile bool closed;
	event Action<object, EventArgs> opened, connectionClosed;
	event Action<object, SocketIOClient.ErrorEventArgs> error;

	// url: "host:port", optionally with a scheme ("http://127.0.0.1:3014").
	public PomeloClient(string url)
	{
		string s = url.Contains("://") ? url.Substring(url.IndexOf("://") + 3) : url;
		if (s.IndexOf('/') >= 0) s = s.Substring(0, s.IndexOf('/'));
		int c = s.LastIndexOf(':');
		host = c < 0 ? s : s.Substring(0, c);
		port = c < 0 ? 80 : int.Parse(s.Substring(c + 1));
	}

	// Connects in the background; requests made before the socket is open are sent once it is.
	public void init()
	{
		Thread t = new Thread(Run);
		t.IsBackground = true;
		t.Start();
	}

	void Run()
	{
		bool wasOpen = false;
		try
		{
			TcpClient c = new TcpClient();
			c.Connect(host, port);
			StreamWriter w = new StreamWriter(c.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
			lock (sync)
			{
				if (closed) { c.Close(); return; }
				tcp = c;
				foreach (string line in pending) w.WriteLine(line);
				pending.Clear();
				writer = w;
			}
			wasOpen = true;
			if (opened != null) opened(this, EventArgs.Empty);
			StreamReader r = new StreamReader(c.GetStream(), Encoding.UTF8);
			string l;
			while ((l = r.ReadLine()) != null) Dispatch(l);
		}
		catch (Exception e)
		{
			if (!closed && error != null) error(this, new SocketIOClient.ErrorEventArgs(e.Message, e));
		}
		if (closed) return;
		A();
		if (wasOpen && connectionClosed != null) connectionClosed(this, EventArgs.Empty);
	}

	void Dispatch(string line)
	{
		try
		{
			JsonObject msg = LitJson.JsonText.Parse(line) as JsonObject;
			if (msg == null) return;
			object id, body;
			if (msg.TryGetValue("id", out id) && id != null)
			{
				Action<JsonObject> cb;
				lock (sync)
				{
					int n = Convert.ToInt32(id);
					if (callbacks.TryGetValue(n, out cb)) callbacks.Remove(n);
				}
				msg.TryGetValue("body", out body);
				if (cb != null) cb(body as JsonObject ?? new JsonObject());
				return;
			}
			List<Action<JsonObject>> hs;
			lock (sync)
			{
				if (!handlers.TryGetValue(Convert.ToString(msg["route"]), out hs)) return;
				hs = new List<Action<JsonObject>>(hs);
			}
			foreach (Action<JsonObject> h in hs) h(msg);
		}
		catch (Exception e)
		{
			UnityEngine.Debug.LogError("PomeloClient: " + e);
		}
	}

	void Send(int id, string route, JsonObject body)
	{
		JsonObject o = new JsonObject();
		if (id > 0) o["id"] = id;
		o["route"] = route;
		o["body"] = body ?? new JsonObject();
		string line = o.ToString();
		lock (sync)
		{
			if (closed) return;
			if (writer == null) { pending.Add(line); return; }
			try { writer.WriteLine(line); } catch (IOException) { } catch (ObjectDisposedException) { }
		}
	}

	// request
	public void A(string route, JsonObject msg, Action<JsonObject> cb)
	{
		int id;
		lock (sync)
		{
			id = ++reqId;
			if (cb != null) callbacks[id] = cb;
		}
		Send(id, route, msg);
	}

	// notify
	public void A(string route, JsonObject msg) { Send(0, route, msg); }

	// on(event)
	public void A(string route, Action<JsonObject> handler)
	{
		lock (sync)
		{
			List<Action<JsonObject>> hs;
			if (!handlers.TryGetValue(route, out hs)) handlers[route] = hs = new List<Action<JsonObject>>();
			hs.Add(handler);
		}
	}

	// add the socket's opened / closed / error handlers
	public void A(Action<object, EventArgs> onOpened, Action<object, EventArgs> onClosed, Action<object, SocketIOClient.ErrorEventArgs> onError)
	{
		opened += onOpened;
		connectionClosed += onClosed;
		error += onError;
	}

	// remove them
	public void a(Action<object, EventArgs> onOpened, Action<object, EventArgs> onClosed, Action<object, SocketIOClient.ErrorEventArgs> onError)
	{
		opened -= onOpened;
		connectionClosed -= onClosed;
		error -= onError;
	}

	// disconnect (no closed event for a disconnect asked for)
	public void A()
	{
		TcpClient c;
		lock (sync)
		{
			if (closed) return;
			closed = true;
			c = tcp;
		}
		if (c != null) c.Close();
	}
}
