/*
 * Keeps one current instance, set in Awake and cleared on destroy only if it still points here,
 * which stores the name and 2D position of a word effect.
 */
using UnityEngine;

//升级/升阶时的文字特效
public class lgUpWordEffect : MonoBehaviour
{
	public static lgUpWordEffect Ins;

	void Awake()
	{
		Ins = this;
	}

	void OnDestroy()
	{
		if (Ins == this)
		{
			Ins = null;
		}
	}

	public string EffectName;
	public Vector2 EffectPos;

	public void InitWordEffect(string effectName, float x, float y)
	{
		EffectName = effectName;
		EffectPos = new Vector2(x, y);
	}
}
