/*
 * Draws one mouse-following drag cursor that shows an equipment item's icon, quality frame and
 * upgrade level. EquipItem loads it through Instance with the setters and then calls ShowCursor.
 * Other code can read back the stored index, data, atlas, sprite and source flag. Awake parks the
 * object far away, Start hides it, and Update moves it to the mouse every frame, shown or not.
 */
using UnityEngine;

public class EquipCursor : MonoBehaviour
{
    #region Public
    public GameObject Cursor;
    public UISprite EquipBG, EquipFG, EquipIMG;
    public UILabel EquipLevel;
    public Camera CurrentCamera;
    #endregion
    
    #region Private
    private bool IsVisible = false;
    private Transform EquipCursorTransform;
    /// <summary>
    /// Quality index of the loaded item; -1 marks no item and keeps ShowCursor from showing. It
    /// starts at 0 until set.
    /// </summary>
    private int QualityTag;
    private string AtlasTag, SpriteTag;
    private int index;
    private bool IsFromList = false;
    private static EquipCursor instance = null;
    private Equipment.EquipData inst_data;
    public static EquipCursor Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion
    
    #region Mono
    public void OnDestroy()
    {
        // Clears the static reference so Instance returns null once this object is destroyed.
        instance = null;
    }
	void Awake()
	{
        instance = this;
        Vector3 qua = transform.position;
        qua.x = 10000;
        qua.y = 10000;
        transform.position = qua;
	}
	// Use this for initialization
	void Start ()
	{
        instance = this;
		EquipCursorTransform = transform;
		HideCursor();
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 vec = Input.mousePosition;
		vec.z = -20;
		if (CurrentCamera != null)
		{
			// Turns pixels into 0–1 viewport coordinates and clamps them, so the cursor stops at
			// the screen edge when the mouse leaves it; x 1440 on a 1920-wide screen gives 0.75.
			vec.x = Mathf.Clamp01(vec.x / Screen.width);
			vec.y = Mathf.Clamp01(vec.y / Screen.height);
			EquipCursorTransform.position = CurrentCamera.ViewportToWorldPoint(vec);
                
			if (CurrentCamera.isOrthoGraphic)
			{
				EquipCursorTransform.localPosition = App.UiTriggers.CursorPositionHelper.A ( EquipCursorTransform.localPosition, EquipCursorTransform.localScale );
			}
		}
		else
		{
			// Without a camera, shifts the mouse so the screen centre is the origin: on 1920x1080,
			// pixel (960,540) becomes (0,0).
			vec.x = vec.x - Screen.width * 0.5f;
			vec.y = vec.y - Screen.height * 0.5f;
			EquipCursorTransform.localPosition = App.UiTriggers.CursorPositionHelper.A ( vec, EquipCursorTransform.localScale );
		}
	}
	#endregion

    #region Interface
	public void ShowCursor()
	{
		if(QualityTag != -1)
		{
			Cursor.SetActive(true);
			IsVisible = true;
		}
	}
    
	public void HideCursor()
	{
		Cursor.SetActive(false);
		IsVisible = false;
	}
    
	public bool GetCursorState()
	{
		return IsVisible;
	}
    
	public int GetEquipQuality()
	{
		return QualityTag;
	}

	public string GetEquipAtlas()
	{
		return AtlasTag;
	}
    
	public string GetEquipSprite()
	{
		return SpriteTag;
	}

	public void SetEquipQuality(int q)// 设置品质
	{
        if (q != -1)
		{
			// Index 0 of each quality table names the atlas and index q names the sprite, so q
			// must be within the table length.
			string frontBG = Equipment.QualityConfig.InventoryQuality_Head_Bottom[0];
			string frontEdge = Equipment.QualityConfig.InventoryQuality_Head_Bottom[q];

			string bgBG = Equipment.QualityConfig.InventoryQuality_Head_Edge[0];
			string bgEdge = Equipment.QualityConfig.InventoryQuality_Head_Edge[q];

			EquipBG.atlas = lgAtlasMag.inst.GetThisAtlas ( frontBG );
			EquipBG.spriteName = frontEdge;

			EquipFG.atlas = lgAtlasMag.inst.GetThisAtlas ( bgBG );
			EquipFG.spriteName = bgEdge;

			QualityTag =  q;
		}
		else
		{
			// Quality -1 hides the cursor and is stored, so a later ShowCursor does nothing until
			// a real quality is set.
			HideCursor ();
			QualityTag = q;
		}
	}

	public void SetEquipIMG(string a ,string s)// 设置图标
	{
		// If either name is empty, the cursor is hidden and the previous atlas and sprite tags are
		// kept.
		if ( a != string.Empty  && s != string.Empty )
		{
			EquipIMG.atlas = lgAtlasMag.inst.GetThisAtlas ( a );
			EquipIMG.spriteName = s;
			
			AtlasTag = a;
			SpriteTag = s;
		}
		else
		{
			HideCursor();
		}
		
		
	}
    
	public void SetIndex(int i)
	{
		index = i;
	}
    
	public int GetIndex()
	{
		return index;
	}
    
	public void SetData(Equipment.EquipData _data)
	{
		inst_data = _data;
	}
    
	public Equipment.EquipData GetData()
	{
		return inst_data;
	}
    
	public void SetIsFromList(bool _is)
	{
		IsFromList = _is;
	}
    
	public bool GetIsFromList()
	{
		return IsFromList;
	}
    
	public void SetEquipLevel(int lv)
	{
		if(lv == 0)
		{
			EquipLevel.gameObject.SetActive(false);
		}
		else
		{
			EquipLevel.gameObject.SetActive(true);
			EquipLevel.text = "+" + lv.ToString();
		}
	}
    #endregion
}
