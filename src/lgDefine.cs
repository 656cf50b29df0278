/*
 * Holds a lazily created singleton instance and a helper that writes a number of seconds to a
 * label as hh:mm:ss.
 */
using UnityEngine;
 
//只作为定义使用
public class lgDefine : ScriptableObject {
	static private lgDefine ins;
	
	static public lgDefine inst {
		get {
			if (!ins) {ins = ScriptableObject.CreateInstance<lgDefine>();}
			return ins;
		}
	}
	
	#region 时间格式化
	public static void defineFormatTime(int seconds, UILabel tLabel) {
		// Negative input shows 00:00:00; e.g. 3725 gives 01:02:05, and hours are not capped at 24.
		if(seconds < 0) {seconds = 0;}
		int minutes = seconds / 60;
		int second = seconds % 60;
		
		int hour = minutes / 60;
		minutes = minutes % 60;
		
		tLabel.text = hour.ToString("00") + ":" + minutes.ToString("00") + ":" + second.ToString("00");
	}
	#endregion
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
