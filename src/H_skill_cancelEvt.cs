/*
 * Clicking ends the player's current skill by calling endSkill with false.
 */
using UnityEngine;

/// <summary>
/// 技能按钮
/// </summary>
public class H_skill_cancelEvt : MonoBehaviour{
	void OnClick(){
        xdMapInfoBulider.mPlayerLogic.endSkill(false);
	}
}
