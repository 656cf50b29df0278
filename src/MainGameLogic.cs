using UnityEngine;
using App.GameFlags;

// The scene's root script, on the GameObject "MainGameLogic": starts the game and runs its frame update.
public class MainGameLogic : MonoBehaviour
{
    // what the messages before loadBattleScene carry, kept for the battle scene
    public int duType;
    public object helpRole, pkRole, battleInfo;
    public int isLastMap = -1, bossLav;
    public string trainstr = string.Empty;

    void Start()
    {
        autoCloseUI autoClose = gameObject.AddComponent<autoCloseUI>();
        autoClose.startAutoClose = new GameObject[0];
        PlayerManager.Ins.autoCloseUICS = autoClose;
        PlayerManager.Ins.OnStart();
    }

    void Update()
    {
        PlayerManager.Ins.mainFrameUpdate();
    }

    void SetDuType(int type) { duType = type; }
    void SetHelpRole(object role) { helpRole = role; }
    void SetHelpRoleNull() { helpRole = null; }
    void SetPKRole(object role) { pkRole = role; }
    void SetIsLastMap(int last) { isLastMap = last; }
    void SetTrainstr(string str) { trainstr = str; }
    void SetBossLav(int lvl) { bossLav = lvl; }

    // the stage to fight: a BattleInfo, or the id of the stage (a helper's fight)
    void loadBattleScene(object info) { battleInfo = info; }
}
