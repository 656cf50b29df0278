//主界面的当前状态
public enum eSTATE
{
	SHOP,
}
