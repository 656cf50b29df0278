/*
 * Fills one arena leaderboard row with rank, quality-coloured name and level; ranks 1 to 3 show a
 * crown sprite instead of the number.
 */
using UnityEngine;

public class PVPRankListItem : MonoBehaviour 
{
    public UILabel RankCount;
    public UILabel Name;
    public UILabel Level; 
    public UISprite Crown;
    public string CrownAtlas;
    public string[] CrownSprite;

    int m_rankCount;

    /// <summary>
    /// The rank is stored before SetCrown runs, because SetCrown reads m_rankCount and may blank
    /// the text just set.
    /// </summary>
    public void SetRankCount(int count)
    {
        m_rankCount = count;
        RankCount.text = count.ToString();
        SetCrown();
       
    }

    public void SetPlayerName(string name,int quality)
    {
        // quality is 1-based: quality 1 uses colour prefix index 0.
        Name.text = App.Inventory.LocalizedStrings.Instance.UI_QualityFrontColor[quality - 1] + name ;
    }

    public void SetPlayerLevel(int level)
    {
        Level.text = "Lv." + level.ToString();
    }

    /// <summary>
    /// Ranks 1, 2 and 3 take CrownSprite[0], [1] and [2], and their number text is cleared. Any
    /// other rank hides the crown.
    /// </summary>
    public void SetCrown()
    {
        Crown.gameObject.SetActive(true);
        switch (m_rankCount)
        {
            case 1:
                Crown.atlas = lgAtlasMag.inst.GetThisAtlas(CrownAtlas);
                Crown.spriteName = CrownSprite[0];
                RankCount.text = string.Empty;
                break;
            case 2:
                 Crown.atlas = lgAtlasMag.inst.GetThisAtlas(CrownAtlas);
                 Crown.spriteName = CrownSprite[1];
                 RankCount.text = string.Empty;
                break;
            case 3:
                Crown.atlas = lgAtlasMag.inst.GetThisAtlas(CrownAtlas);
                Crown.spriteName = CrownSprite[2];
                RankCount.text = string.Empty;
                break;
            default:
                Crown.gameObject.SetActive(false);
                break;
        }
 
    }

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
