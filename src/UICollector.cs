/*
 * Runs the login screen. Awake finds the email and password inputs, wires the login and
 * notice-close buttons to SignIn and CloseNotice, and hides the server and notice panels. SignIn
 * posts the credentials to the account server with AuthHandler.a as the reply handler.
 * ShowServerList opens the server panel and sets wait_server. Update then checks every frame and,
 * once that panel is no longer active, clears the flag and calls RequestApi.Login once.
 */
using UnityEngine;
using App.GameFlags;
using App.Inventory;
using App.ServerConfig;
using BattleModel;
using Events;

//登录界面控件: 账号窗口(邮箱, 密码, 登录按钮) 和选服面板
public class UICollector : MonoBehaviour
{
	public static UICollector Ins;

	public GameObject Login_Window;
	public GameObject Panel_SelServer;		//每个服务器一个 bt_server_infoNear, 点选后它把面板关掉
	public GameObject Panel_Notice;			//服务器公告: notice_text, notice_close
	public UIInput login_email { get; private set; }
	public UIInput login_password { get; private set; }

	bool wait_server;		//已登录账号, 等玩家选服

	void Awake()
	{
		Ins = this;
		login_email = Login_Window.transform.Find("login_email").GetComponent<UIInput>();
		login_password = Login_Window.transform.Find("login_password").GetComponent<UIInput>();
		UIButtonMessage bt = Login_Window.transform.Find("login_button").GetComponent<UIButtonMessage>();
		bt.target = gameObject;
		// UIButtonMessage calls by method name, so SignIn and CloseNotice must keep these names.
		bt.functionName = "SignIn";
		Login_Window.transform.Find("login_clear").GetComponent<UIRelifeObj>();
		bt = Panel_Notice.transform.Find("notice_close").GetComponent<UIButtonMessage>();
		bt.target = gameObject;
		bt.functionName = "CloseNotice";
		Panel_SelServer.SetActive(false);
		Panel_Notice.SetActive(false);
	}

	void Update()
	{
		// Any way of closing the panel starts the login. SetShowLogin_Window(false) clears the
		// flag before hiding the panel, so that path sends nothing.
		if (wait_server && !Panel_SelServer.activeSelf)
		{
			wait_server = false;
			RequestApi.Login();
		}
	}

	public void SetShowLogin_Window(bool show)
	{
		Login_Window.SetActive(show);
		if (!show)
		{
			wait_server = false;
			Panel_SelServer.SetActive(false);
		}
	}

	//账号服登录 (User/signin/), 回复由 AuthHandler.a 处理
	void SignIn()
	{
		// If either field is empty, a notice is shown and nothing is sent; whitespace-only text
		// still counts as filled.
		if (login_email.text == string.Empty || login_password.text == string.Empty)
		{
			NoticeMsg.Ins.CallNoticeMsg1Prefab("请输入邮箱和密码");
			return;
		}
		WWWForm form = new WWWForm();
		form.AddField("email", login_email.text);
		form.AddField("password", login_password.text);
		// Adds one to the loading count before posting.
		Loading.Ins.StartLoading();
		HttpClient.A().A(ServerConfig2.LOGIN_IP + "User/signin/", form, new NotifyCallback(AuthHandler.a));
	}

	//服务器公告: 取 url 的文本显示
	public void ShowNotice(string url)
	{
		Panel_Notice.SetActive(true);
		UILabel text = Panel_Notice.transform.Find("notice_text").GetComponent<UILabel>();
		// Cleared first so old notice text does not show while the request runs.
		text.text = string.Empty;
		HttpClient.A().A(url, delegate(string response, int status, string request)
		{
			// Any status other than NM_OK shows the localized text for key AF28 instead of the
			// response body.
			text.text = (status == NetResult.NM_OK) ? response : LanguageManager.Ins.A("AF28");
		});
	}

	//关公告: svrNotice 状态下接着进登录
	void CloseNotice()
	{
		Panel_Notice.SetActive(false);
		// Closing moves on to the login state only while the main state is a NoticeState;
		// otherwise it just hides the panel.
		if (PlayerManager.Ins.mainState.GetCurrentState() is Game.Core.NoticeState)
		{
			PlayerManager.Ins.mainState.TryChangeState("login");
		}
	}

	//选服: 面板里每个服务器一项, 选中后登录游戏服
	public void ShowServerList()
	{
		// ServerManager.init runs only while the panel has no children; once it has any, the panel
		// is simply reopened.
		if (Panel_SelServer.transform.childCount == 0)
		{
			ServerManager.Ins.init();
			for (int i = 0; i < ServerManager.Ins.list_server.Count; i++)
			{
				Panel_SelServer.transform.Find("server_" + ServerManager.Ins.list_server[i].id).GetComponent<bt_server_infoNear>();
			}
		}
		Panel_SelServer.SetActive(true);
		// Set after showing, so the next Update sees the panel active and keeps waiting.
		wait_server = true;
	}
}
