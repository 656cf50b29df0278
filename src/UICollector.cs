using UnityEngine;

//登录界面控件
public class UICollector : MonoBehaviour
{
	public static UICollector Ins;

	public GameObject Login_Window;
	public UIInput login_email { get; private set; }
	public UIInput login_password { get; private set; }

	void Awake()
	{
		Ins = this;
		login_email = Login_Window.transform.Find("login_email").GetComponent<UIInput>();
		login_password = Login_Window.transform.Find("login_password").GetComponent<UIInput>();
	}

	public void SetShowLogin_Window(bool show)
	{
		Login_Window.SetActive(show);
	}
}
