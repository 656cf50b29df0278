/*
 * Click handler on each level-range button that passes its activeIdx to
 * uiBattleFieldMag.setDengjiBtnActive.
 */
using UnityEngine;

public class uiBattleFieldDengjiEvt : MonoBehaviour
{
	public int activeIdx;
	public uiBattleFieldMag mainMag;

	void Awake ()
	{
		
	}

	void OnClick ()
	{
		if (mainMag != null) {
			mainMag.setDengjiBtnActive (activeIdx);
		}
	}

	void Start ()
	{

	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
