/*
 * Test behaviour that requests equipment and skill info when clicked.
 */
using UnityEngine;

// 测试用的
public class test_equip_lvlup_click : MonoBehaviour {

	void OnClick() {
		BattleModel.RequestApi.RequestEquipInfo( "qqq", 232 );
		BattleModel.RequestApi.RequestSkillInfo( "1", 221 );
	}
}
