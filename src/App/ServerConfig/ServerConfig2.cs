/*
 * Holds the client's network settings and runs the server-list download at startup. The first read
 * of Ins builds the singleton and loads key=value settings, from a bundled resource on Android or
 * from StreamingAssets elsewhere, and switches to the dev list URL when the version contains
 * "2.0.0". RequestServerList fetches the list, and the static response handlers stop the loading
 * bar and pass the result to the instance. The instance parses the entries into ServerManager and
 * then asks the current VerifyBoardState to verify data. If the request fails, it fetches a backup
 * domain-to-IP table, rewrites svr_url's host and retries, and ask_svr_times decides when to ask
 * the user instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using App.GameFlags;
using BattleModel;
using Callbacks;
using Equipment;
using Events;
using Game.Core;

namespace App.ServerConfig
{
    public class ServerConfig2 : GameModule
    {
        private static ServerConfig2 instance;
        /// <summary>
        /// These static addresses are defaults; the settings loaders overwrite them when the
        /// settings text has a matching key.
        /// </summary>
        public static string LOGIN_IP = "http://203.0.113.10:8888/game/login/";
        public static string gg_IP = "http://203.0.113.20:1sdfs0500/game/index.php/notice/index/";
        public static string LOGIN_IP_DEV = "http://203.0.113.10:8888/game/login/";
        public static string pomelo = "172.16.1.30:3014";

        public static ServerConfig2 Ins
        {
            get
            {
                // Construction also runs the GameModule constructor, which registers this instance
                // with ModuleRegistry, and settings are loaded only on this first access.
                if (instance == null)
                {
                    instance = new ServerConfig2();
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        instance.LoadSettingsFromResources();
                    }
                    else
                    {
                        instance.LoadSettingsFromFile();
                    }
                    // Runs after loading, so a ver_ss value in the settings decides this; with the
                    // built-in "2.0.0" default the dev list URL replaces svr_url.
                    if (instance.clienVersion.Contains("2.0.0"))
                    {
                        instance.svr_url = instance.svr_url_Dev;
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Set from the server list's isValid field; 0 makes CheckClientUpdate prompt for a client
        /// update.
        /// </summary>
        public int is_hefa = 0;

        public string svr_url = "http://203.0.113.10:8888/game/index.php/srvManage/index/";
        public string DB_URL = "http://203.0.113.10:8888/game/configFiles/";
        public string bak_svr_url = "http://203.0.113.30:81/localdns.txt";
        public string svr_url_Dev = "http://203.0.113.20:10500/game/srvList_";
        public string huodong_url = "http://www.sina.com";

        public string store_kuku = "https://itunes.apple.com/cn/app/APP_NAME/idAPP_ID?mt=8";

        /// <summary>
        /// Appended to svr_url to form the list file name, so it must match a file published on the
        /// server.
        /// </summary>
        public string clienVersion = "2.0.0"; //版本匹配 对外版本

        /// <summary>
        /// Gets one entry per parsed server list, holding that list's ver and md5.
        /// </summary>
        public List<VersionInfo> list_cfg = new List<VersionInfo>();

        /// <summary>
        /// Counts list and backup requests together; RetryServerConnection prompts the user once it
        /// reaches 3, and Reset sets it back to 0.
        /// </summary>
        public int ask_svr_times = 0;

        /// <summary>
        /// Download address for a new client, taken from the server list and opened by
        /// OpenClientUpdate.
        /// </summary>
        public string client_url = string.Empty;

        //清理保留数据
        public override void Reset()
        {
            // ModuleRegistry.UpdateAll calls this on every module, which gives the next request
            // sequence a fresh count.
            ask_svr_times = 0;
        }

        public void Update()
        {
        }

        //初始化 更新信息IP 和地址列表ip
        public void LoadSettingsFromResources()
        {
            // Resources.Load takes a path relative to a Resources folder, without the file
            // extension.
            UnityEngine.Object mTextFile = UnityEngine.Resources.Load("Settings/updateSrvIP");
            string filetext = mTextFile.ToString();

            // Splitting on both '\r' and '\n' turns a CRLF line break into an empty entry, which
            // the check below skips.
            string[] temp = filetext.Split(new char[] { '\r', '\n' });
            foreach (string _tempstr in temp)
            {
                if (_tempstr != "")
                {
                    // Only lines with exactly one '=' are used; a value that itself contains '='
                    // gives three parts, so that line is ignored, as are unknown keys.
                    string[] tempstr = _tempstr.Split('=');
                    if (tempstr.Length == 2)
                    {
                        if (tempstr[0] == "server_list")
                        {
                            svr_url = tempstr[1];
                        }
                        else if (tempstr[0] == "DB_URL")
                        {
                            // DB_URL is taken from the server list instead
                        }
                        else if (tempstr[0] == "ver_ss")
                        {
                            clienVersion = tempstr[1];
                        }
                        else if (tempstr[0] == "LOGIN_IP")
                        {
                            LOGIN_IP = tempstr[1];
                        }
                        else if (tempstr[0] == "gg_IP")
                        {
                            gg_IP = tempstr[1];
                        }
                        else if (tempstr[0] == "pomelo")
                        {
                            pomelo = tempstr[1];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies settings text that a caller passes in, using the same keys as the loaders except
        /// bak_svr_url.
        /// </summary>
        public void ApplySettingsText(string text)
        {
            Debug.Log("init_update_srv_ip_33333---" + text);

            // Splits on '\n' only, so with CRLF text each value keeps a trailing '\r'; blank lines
            // fail the two-part test and are skipped.
            string[] temp = text.Split(new char[] { '\n' });
            foreach (string _tempstr in temp)
            {
                string[] tempstr = _tempstr.Split('=');
                if (tempstr.Length == 2)
                {
                    if (tempstr[0] == "server_list")
                    {
                        svr_url = tempstr[1];
                    }
                    else if (tempstr[0] == "DB_URL")
                    {
                        // DB_URL is taken from the server list instead
                    }
                    else if (tempstr[0] == "ver_ss")
                    {
                        clienVersion = tempstr[1];
                    }
                    else if (tempstr[0] == "LOGIN_IP")
                    {
                        LOGIN_IP = tempstr[1];
                    }
                    else if (tempstr[0] == "gg_IP")
                    {
                        gg_IP = tempstr[1];
                    }
                    else if (tempstr[0] == "pomelo")
                    {
                        pomelo = tempstr[1];
                    }
                }
            }
        }

        //初始化 更新信息IP 和地址列表ip
        public void LoadSettingsFromFile()
        {
            string mtxtFile = string.Empty;

            // File.ReadAllLines below accepts both LF and CRLF line ends, so no '\r' is left in
            // the values.
            mtxtFile = Application.streamingAssetsPath + "//updateSrvIP.txt";

            foreach (string _tempstr in File.ReadAllLines(mtxtFile))
            {

                if (_tempstr != "")
                {
                    string[] tempstr = _tempstr.Split('=');
                    if (tempstr.Length == 2)
                    {
                        if (tempstr[0] == "server_list")
                        {
                            svr_url = tempstr[1];
                        }
                        else if (tempstr[0] == "DB_URL")
                        {
                            // DB_URL is taken from the server list instead
                        }
                        else if (tempstr[0] == "ver_ss")
                        {
                            clienVersion = tempstr[1];
                        }
                        else if (tempstr[0] == "LOGIN_IP")
                        {
                            LOGIN_IP = tempstr[1];
                        }
                        else if (tempstr[0] == "gg_IP")
                        {
                            gg_IP = tempstr[1];
                        }
                        else if (tempstr[0] == "pomelo")
                        {
                            pomelo = tempstr[1];
                        }
                        else if (tempstr[0] == "bak_svr_url")
                        {
                            // Only this loader reads bak_svr_url, so on Android the built-in
                            // backup URL stays in use.
                            bak_svr_url = tempstr[1];
                        }
                    }
                }
            }
        }

        public string GetConfigKey()
        {
            string str = string.Empty;
            // The key comes from the config version of the server that ServerManager.Ins.B
            // returns, and the result is an empty string when that is null.
            ServerInfo dota_svr = ServerManager.Ins.B();

            if (dota_svr == null)
            {
                return str;
            }

            // For config_version "1.4" the key is "dota_config_1.4", the same form BuildConfigKey
            // gives.
            str = "dota_config_" + dota_svr.config_version;
            return str;
        }

        public void OnConfigResponse(System.Collections.IDictionary table)
        {
            // Expects "msg" to be a list of entries, each with a type under "i" and its data under
            // "d"; only "srvList" entries are acted on.
            List<object> list = table["msg"] as List<object>;
            int tCount = list.Count;
            for (int i = 0; i < tCount; i++)
            {
                System.Collections.IDictionary temp_dic = list[i] as System.Collections.IDictionary;

                string _type = Convert.ToString(temp_dic["i"]);

                System.Collections.IDictionary _dic = temp_dic["d"] as System.Collections.IDictionary;

                if (_type == "srvList") { this.ParseServerList(_dic); }

            }
            // Database verification follows only when the main state machine is in
            // VerifyBoardState; otherwise an error is logged and nothing more happens.
            VerifyBoardState _currentState = PlayerManager.Ins.mainState.GetCurrentState() as VerifyBoardState;
            if (_currentState != null)
            {
                _currentState.VerifyDatabase();
            }
            else
            {
                Debug.LogError("当前状态错误：\u3000");
            }
        }

        public string BuildConfigKey(string version)
        {
            return "dota_config_" + version;
        }

        //添加更新记录返回数量
        public int AddConfigEntry(VersionInfo entry)
        {
            list_cfg.Add(entry);
            // Returns the list size after the append, so the first entry returns 1.
            return list_cfg.Count;
        }
        //请求配置文件
        public void RequestServerList()
        {
            //登录注册面板隐藏
            UICollector.Ins.SetShowLogin_Window(false);
            //启动进度条
            string str = UnityEngine.Random.Range(1, 1000000).ToString();
            // The random query runs from 1 to 999999, because Range's upper bound is exclusive for
            // ints, and it gives each request a distinct URL. With svr_url ending "srvList_",
            // version "2.1.0" and a draw of 4821, the URL ends "srvList_2.1.0.html?4821".
            string _url = svr_url + clienVersion + ".html?" + str;
            // The callback is static, and OnServerListResponse reaches this object again through
            // Ins.
            HttpClient.A().A(_url, new NotifyCallback(ServerConfig2.OnServerListResponse));
            if (PlayerManager.Ins.isTestMod)
            {
                Debug.LogError("网络同步配置文件： " + _url);
            }
            //计数
            Loading.Ins.StartLoading();
            // Counted at send time, before the outcome is known.
            ask_svr_times++;
        }
        public void RequestBackupServerList()
        {
            string str = UnityEngine.Random.Range(1, 1000000).ToString();
            // Only a random query is appended to the backup URL.
            string _url = bak_svr_url + "?" + str;
            HttpClient.A().A(_url, new NotifyCallback(ServerConfig2.OnBackupListResponse));
            Debug.LogError("请求备份服务器列表： " + _url);
            Loading.Ins.StartLoading();
            ask_svr_times++;
        }
        //解析
        public void ParseServerList(System.Collections.IDictionary data)
        {
            string md5 = Convert.ToString(data["md5"]);
            string ver = Convert.ToString(data["ver"]);
            string file = Convert.ToString(data["file"]);
            // The "file" value replaces DB_URL, which the settings loaders never set.
            DB_URL = file;

            List<object> server_list = data["srv"] as List<object>;
            int count = server_list.Count;
            for (int i = 0; i < count; i++)
            {
                System.Collections.IDictionary s_dic = server_list[i] as System.Collections.IDictionary;

                int s_id = Convert.ToInt32(s_dic["server_id"]);
                string s_name = Convert.ToString(s_dic["name"]);
                string s_url = Convert.ToString(s_dic["url"]);

                // Every server gets the list-wide "ver" as its config version, which GetConfigKey
                // later turns into a key.
                string s_version = ver;
                string s_status = Convert.ToString(s_dic["status"]);
                ServerInfo _svr = new ServerInfo();
                _svr.id = s_id;
                _svr.name = s_name;
                _svr.gameIP = s_url;
                _svr.config_version = s_version;
                _svr.status = s_status;
                ServerManager.Ins.A(_svr);
            }
            // init runs once, after all servers from this list have been added.
            ServerManager.Ins.init();
            // The same dictionary also carries the client validity flag and the update URL.
            ParseClientInfo(data);
            VersionInfo _new_cfg = new VersionInfo();
            _new_cfg.Md5 = md5;
            _new_cfg.Version = ver;
            list_cfg.Add(_new_cfg);
        }

        //解析2,客户端更新数据
        public void ParseClientInfo(System.Collections.IDictionary data)
        {
            is_hefa = Convert.ToInt32(data["isValid"]);
            client_url = Convert.ToString(data["clientUrl"]);
        }

        //更新回调
        public void OpenClientUpdate(bool confirmed)
        {
            // The confirmed flag is not read: the update page opens and the app quits in either
            // case.
            Application.OpenURL(client_url);
            Application.Quit();
        }
        public int CheckClientUpdate()
        {
            // 0 means the client must update; the gray panel is shown behind the notice.
            if (is_hefa == 0)
            {
                NoticeMsg.Ins.CallNoticeMsg("客户端需要更新", new ActivationHandler(Ins.OpenClientUpdate));
                NoticeMsg.Ins.GrayPanel.SetActive(true);
            }
            return is_hefa;
        }

        public void RetryServerConnection()
        {
            // Trace: the first list request sets the count to 1, and if it fails a backup request
            // makes it 2. If the backup succeeds, the repeated list request makes it 3, and a
            // further failure reaches this prompt.
            if (ask_svr_times >= 3)
            {
                if (NoticeMsg.Ins != null)
                {
                    NoticeMsg.Ins.CallNoticeMsg("服务器状态差，是否重新连接", new ActivationHandler(Ins.OnRetryConfirmed));
                }
            }
            else
            {
                RequestBackupServerList();
            }

        }

        public void OnRetryConfirmed(bool confirmed)
        {
            // Choosing retry sends another list request without resetting the counter, so each
            // later failure prompts again instead of trying the backup.
            if (confirmed)
            {
                RequestServerList();
            }
            else
            {
                Application.Quit();
            }
        }

        public void OnServerListLoaded(string text, int errorcode, string url)
        {
            // An errorcode of 0 is success; any other value shows the "AF28" notice and goes
            // through RetryServerConnection.
            if (errorcode == 0)
            {
                if (PlayerManager.Ins.isTestMod)
                {
                    Debug.LogError("网络同步配置文件成功" + text);
                }
                // The cast requires the parsed text to be a dictionary at the top level.
                System.Collections.IDictionary dic = (System.Collections.IDictionary)ConfigReader.A(text);

                this.OnConfigResponse(dic);
            }
            else
            {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("AF28", 0);
                Debug.LogError("网络同步配置文件错误 正在请求备份服务器:  " + errorcode + url);
                RetryServerConnection();
            }
        }

        public void OnBackupListLoaded(string text, int errorcode, string url)
        {
            if (errorcode == 0)
            {
                // The backup table's "data" object maps each domain (key) to its IP (value).
                List<ServerDomain> back_srv_list = new List<ServerDomain>();
                System.Collections.IDictionary dic = ConfigReader.A(text) as System.Collections.IDictionary;
                System.Collections.IDictionary _data = dic["data"] as System.Collections.IDictionary;
                foreach (System.Collections.DictionaryEntry entry in _data)
                {
                    string _ip = Convert.ToString(entry.Value);
                    string _url = Convert.ToString(entry.Key);
                    ServerDomain temp = new ServerDomain();
                    temp.Domain = _url;
                    temp.ip = _ip;
                    back_srv_list.Add(temp);
                }

                {
                    string complete_url = GetHostRoot(svr_url);
                    {
                        ServerDomain _temp = FindServerDomain(back_srv_list, complete_url);
                        if (_temp != null)
                        {
                            string _newip = _temp.ip;
                            _newip = "http://" + _newip;
                            svr_url = svr_url.Replace(complete_url, _newip);
                            RequestServerList();
                        }
                        else
                        {
                            Debug.LogError("服务端无域名配置");
                            NoticeMsg.Ins.CallNoticeMsg1Prefab("服务端无域名配置", 0);
                        }
                    }
                }
            }
            else
            {
                // A failed backup request only shows a notice and logs; no further request is made
                // here.
                NoticeMsg.Ins.CallNoticeMsg1Prefab("AF28", 0);
                Debug.LogError("备份服务器错误:  " + errorcode + url);
            }
        }

        public string GetHostRoot(string url)
        {
            string _url = string.Empty;
            int _indexof_com = url.IndexOf(".com");
            int _length = _indexof_com + 4;
            if (_length > url.Length)
            {
                return _url;
            }
            _url = url.Substring(0, _indexof_com + 4);
            return _url;
        }

        /// <summary>
        /// 查找返回的服务器域名对应的正式服务器ip
        /// </summary>
        ServerDomain FindServerDomain(List<ServerDomain> back_srv_list, string complete_url)
        {
            string formal_url = complete_url;

            if (formal_url.Contains("http://"))
            {
                int _length = formal_url.Length;
                formal_url = formal_url.Substring(7, _length - 7);
            }
            int count = back_srv_list.Count;
            for (int i = 0; i < count; i++)
            {
                ServerDomain _temp = back_srv_list[i];
                // Matching is exact and case-sensitive; the first match wins and null means no
                // match was found.
                if (_temp.Domain == formal_url)
                {
                    return _temp;
                }
            }

            return null;
        }

        /// <summary>
        /// Static entry points for HttpClient: each stops the loading bar started with its request,
        /// then forwards to the singleton.
        /// </summary>
        public static void OnServerListResponse(string text, int errorcode, string url)
        {
            Loading.Ins.StopLoading();
            Ins.OnServerListLoaded(text, errorcode, url);

        }

        public static void OnBackupListResponse(string text, int errorcode, string url)
        {
            Loading.Ins.StopLoading();
            Ins.OnBackupListLoaded(text, errorcode, url);
        }

    }
}
