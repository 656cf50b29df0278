//界面文字的语言表 key
public static class dc
{
	public const string ZR = "Fightzhengrong";
}
