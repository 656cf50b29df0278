/*
 * Lazily created singleton that records the current music and effect names and keeps the on/off
 * settings in PlayerPrefs.
 */
using UnityEngine;
using Battle;

//声音管理: 背景音乐和音效开关 (存在PlayerPrefs)
public class SoundMag
{
	static SoundMag ins;
	public static SoundMag Ins
	{
		get
		{
			if (ins == null)
			{
				ins = new SoundMag();
			}
			return ins;
		}
	}

	public string curBG = string.Empty;
	public string curEffect = string.Empty;

	public void Play(string name, bool loop = false, PlayTrackKind kind = PlayTrackKind.PT_Effect)
	{
		if (kind == PlayTrackKind.PT_Effect)
		{
			// Effect names are recorded only while effects are on, whereas background names are
			// recorded regardless of the music setting.
			if (GetEffectInfo())
			{
				curEffect = name;
			}
		}
		else
		{
			curBG = name;
		}
	}

	public bool GetBGInfo()
	{
		// The key stores "off" as 1, so a missing key, read as 0 by PlayerPrefs, means sound is
		// on.
		return PlayerPrefs.GetInt("SoundBGOff") == 0;
	}

	public void SetBGInfo(bool open)
	{
		PlayerPrefs.SetInt("SoundBGOff", open ? 0 : 1);
		PlayerPrefs.Save();
	}

	public bool GetEffectInfo()
	{
		return PlayerPrefs.GetInt("SoundEffectOff") == 0;
	}

	public void SetEffectInfo(bool open)
	{
		PlayerPrefs.SetInt("SoundEffectOff", open ? 0 : 1);
		PlayerPrefs.Save();
	}
}
