/*
 * A lazily created single instance that plays a hero's call voice on the effect track. It skips
 * null or empty names.
 */
using Battle;

//英雄的呼叫语音 (role 表的 s_hujiao)
public class lgMusicPlayMag
{
	static lgMusicPlayMag ins;
	public static lgMusicPlayMag inst
	{
		get
		{
			if (ins == null)
			{
				ins = new lgMusicPlayMag();
			}
			return ins;
		}
	}

	public void PlayThisBabyMusic(string music)
	{
		if (!string.IsNullOrEmpty(music))
		{
			SoundMag.Ins.Play(music, false, PlayTrackKind.PT_Effect);
		}
	}
}
