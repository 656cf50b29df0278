/*
 * Fills an NGUI skill tooltip's name, level and description labels from a SkillData. The
 * description comes from the skill's describe template, split on '@', with tokens in angle
 * brackets replaced by current values. A cooldown line is appended when coldTime is not zero.
 */
using UnityEngine;

using Attributes;
using Equipment;
using Interface;

public class UISkillInfoMag : MonoBehaviour {
	
	
	public UILabel SkillName;
	public UILabel SkillLevel;
	public UILabel SkillDesc;
	
	public int nLen = 15;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	/// <summary>
	/// Sets the name and the built description together; the level is set separately.
	/// </summary>
	public void SetSkillName( SkillData NewSkill )
	{
		SkillName.text = NewSkill.name;
		SkillDesc.text = FormatSkillDesc(NewSkill,SkillDesAddData(NewSkill));
	}
	
	public void SetSkillLevel( int Level )
	{
		// Level 3 shows "Lv.3".
		SkillLevel.text = "Lv."+Level;
	}
	
	/// <summary>
	/// Returns the getter result for the chosen view, or 0 when none matches; this class only asks
	/// for NowSkillData.
	/// </summary>
	private float getSkillDesValue(SkillData gs, SkillDataView enSkillVauleType, string strSkillDesKey)
	{
		float value = 0;
		if(enSkillVauleType == SkillDataView.NowSkillData)
		{
			value = gs.GetCurrentValue(strSkillDesKey);
		}
		if(enSkillVauleType == SkillDataView.NextLvlSkillData)
		{
			value = gs.GetNextLevelValue(strSkillDesKey);
		}
		if(enSkillVauleType == SkillDataView.NextQualitySkillData)
		{
			value = gs.GetNextQualityValue(strSkillDesKey);
		}
		return value;
	}
	
	
	/// <summary>
	/// Example: "Hits @&lt;DamagePer&gt;@ foes" with a value of 0.25 becomes "Hits 25 foes".
	/// </summary>
	private string SkillDesAddData(SkillData gs)
	{
		string strDesArr = gs.describe;
		
		//add skill data
		string[] arrDes = strDesArr.Split('@');
		string szDesTemp = string.Empty;
		string szWord = string.Empty;
		
		bool bValueZeroHide = false;
		float fValueNextLvl = 0;
		int nZeroHideNameIndex = 0;
		
		for(int i=0; i<arrDes.Length; i++)
		{
			szWord = arrDes[i];
			if(szWord.StartsWith("<") && szWord.EndsWith(">"))
			{
				szWord = szWord.Remove(szWord.Length-1, 1);
				szWord = szWord.Remove(0, 1);
				
				if(szWord.Contains("effecttype") || szWord.Contains("impacttype"))
				{
					string strTemp = string.Empty;
					// The value is cast to int and used as an index into DescriptionTables; a
					// token containing both words appends both entries.
					int nValue = (int)getSkillDesValue(gs, SkillDataView.NowSkillData, szWord);
					if(szWord.Contains("effecttype"))
					{
						strTemp += DescriptionTables.des_shengXiaoType_cn[(nValue)];
					}
					if(szWord.Contains("impacttype"))
					{
						strTemp += DescriptionTables.des_effect_impact_type_cn[(nValue)];
					}
					szDesTemp += strTemp;
				}
				else if(szWord.Contains("DamagePer"))
				{
					string szTemp = string.Empty;
					float fValue = getSkillDesValue(gs, SkillDataView.NowSkillData, szWord);
					fValue = fValue*100;
					szTemp += fValue.ToString();
					szDesTemp += szTemp;
				}
				else if(szWord.Contains("ZeroHideStart"))
				{
					// Between ZeroHideStart and ZeroHideEnd the last value token is remembered; at
					// the end, if it is 0 or below, all text since the start is cut, so a piece
					// like ", +0 more" disappears.
					nZeroHideNameIndex = szDesTemp.Length;
					fValueNextLvl = 0;
					bValueZeroHide = true;
				}
				else if(szWord.Contains("ZeroHideEnd"))
				{
					if(fValueNextLvl <= 0)
					{
						szDesTemp = szDesTemp.Remove(nZeroHideNameIndex);
					}
					bValueZeroHide = false;
				}
				else
				{
					float fValue = getSkillDesValue(gs, SkillDataView.NowSkillData, szWord);
					if(bValueZeroHide)
					{
						fValueNextLvl = fValue;
					}
					
					szDesTemp += fValue.ToString();
				}
			}
			else
			{
				// Literal pieces exactly equal to 伤害 are dropped.
				if(szWord != "伤害")
				{
					szDesTemp += szWord;
				}
			}
		}
		
		return szDesTemp;
	}
	
	private string FormatSkillDesc(SkillData gs,string strOri)
	{
		string szDescInfo = string.Empty;

		//add cold time
		if(gs.coldTime == 0)
		{
			szDescInfo = strOri;
		}
		else
		{
			// Each [-] pops an NGUI colour tag, closing up to four; a coldTime of 5 adds a line
			// ending "5秒".
			szDescInfo = strOri + "\n\r\n[-][-][-][-]冷却时间: " + gs.coldTime + "秒";
		}
		
		return szDescInfo;
	}
	
}
