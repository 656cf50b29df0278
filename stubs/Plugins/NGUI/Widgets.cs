// Stands in for NGUI 2.x widgets, panel, atlas and font: they keep state, nothing renders.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public Texture mainTexture;

	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }

	public virtual Vector2 relativeSize { get { return new Vector2(1f, 1f); } }
}

public class UILabel : UIWidget
{
	public UIFont font;
	public int lineWidth;
	public Color effectColor = new Color(0f, 0f, 0f, 1f);
	string mText = "";

	public string text { get { return mText; } set { if (value != null) mText = value; } }

	// Size in font units (the label's scale is its font size): one unit per character and per line, wrapped at lineWidth.
	public override Vector2 relativeSize
	{
		get
		{
			float perLine = (lineWidth > 0 && transform.localScale.x > 0f) ? lineWidth / transform.localScale.x : float.MaxValue;
			int lines = 0, widest = 0;
			foreach (string line in mText.Split('\n'))
			{
				lines += line.Length == 0 ? 1 : (int)System.Math.Ceiling(line.Length / perLine);
				if (line.Length > widest) widest = line.Length;
			}
			return new Vector2(System.Math.Min(widest, perLine), lines);
		}
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UISlicedSprite : UISprite { }

public class UITexture : UIWidget { }

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;
}

public class UIFont : MonoBehaviour
{
	public BMFont bmFont = new BMFont();
}

public class BMGlyph
{
	public int index;
}

public class BMFont
{
	Dictionary<int, BMGlyph> mDict = new Dictionary<int, BMGlyph>();

	// No font data is shipped: the stand-in font holds every printable character.
	public BMGlyph GetGlyph(int index)
	{
		if (index < 32) return null;
		BMGlyph g;
		if (!mDict.TryGetValue(index, out g)) mDict[index] = g = new BMGlyph { index = index };
		return g;
	}
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public Vector4 clipRange;
}
