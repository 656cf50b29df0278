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
        // The list starts empty before it is handed to PlayerManager.
        autoCloseUI autoClose = gameObject.AddComponent<autoCloseUI>();
        autoClose.startAutoClose = new GameObject[0];
        PlayerManager.Ins.autoCloseUICS = autoClose;
        gameObject.AddComponent<lgPushNotice>();
        PlayerManager.Ins.OnStart();
    }

    void Update()
    {
        PlayerManager.Ins.mainFrameUpdate();
    }

    /// <summary>
    /// These are private, so other objects reach them only through Unity messages.
    /// </summary>
    void SetDuType(int type) { duType = type; }
    void SetHelpRole(object role) { helpRole = role; }
    void SetHelpRoleNull() { helpRole = null; }
    void SetPKRole(object role) { pkRole = role; }
    void SetIsLastMap(int last) { isLastMap = last; }
    void SetTrainstr(string str) { trainstr = str; }
    void SetBossLav(int lvl) { bossLav = lvl; }

    // the stage to fight: a BattleInfo, or the id of the stage (a helper's fight); the loading scene's
    // callback starts the fight once it is loaded
    void loadBattleScene(object info)
    {
        battleInfo = info;
        gameObject.AddComponent<xdBattleSceneLeader>();
        gameObject.AddComponent<lgLoadingCB>();
        Application.LoadLevel("loadingScene");
        // LoadLevel takes effect at the end of the frame. This sends OnLevelWasLoaded at once to
        // the components on this object, lgLoadingCB included.
        SendMessage("OnLevelWasLoaded", (object)0);
    }

    // leaves the battle scene: its objects, components and data go, back to the main menu
    void QuitBattleSceneLogic()
    {
        // The role objects are destroyed before BattleData.Clear drops the list used to find them.
        foreach (AiOrders.lgRoleAIMag ai in AiOrders.BattleData.inst.MyAiObjMag.AiObjList.ConvertAll(o => o.GetComponent<AiOrders.lgRoleAIMag>()))
            if (ai && ai.MyLogic) Destroy(ai.MyLogic.gameObject);
        AiOrders.BattleData.Clear();
        AiOrders.MessageDispatcher.Instance.Shutdown();
        lgTimerMag.Instance.StopTimer();
        lgBattleSceneDataAnalyze.Instance.Exit();
        lgCreateRoleMag.Instance.Exit();
        trainstr = string.Empty;
        xdBattleUIMgr.inst.destroySelf();
        Destroy(GameObject.Find("mainMap"));
        Destroy(GameObject.Find("roleInfoGui"));
        Destroy(GameObject.Find("GUI"));
        Destroy(GameObject.Find("AiObjRoot"));
        Destroy(GameObject.Find("BG_white(Clone)"));    // the wave panel's grey atlas (lgAtlasMag.transGrayAtlas), made in the scene
        // These components are removed only after the managers above have run Exit.
        foreach (System.Type t in new[] { typeof(lgByUseBattleScene), typeof(xdBattleSceneLeader), typeof(lgLoadingCB), typeof(lgTimerMag), typeof(lgBattleSceneDataAnalyze), typeof(lgCreateRoleMag) })
            Destroy(GetComponent(t));
        // The state change comes last, after all battle objects and data are gone.
        PlayerManager.Ins.mainState.TryChangeState("mainScene");
    }
}
