/*
 * Declares plain data structs with no behavior. They cover result-code and payload shapes for
 * server replies, battle scene and wave definitions, event, timer and message records, and small
 * UI and callback holders. As structs they copy by value, but List and array fields still refer to
 * the same collection after a copy. In a default instance, those references and every string field
 * are null.
 */
using UnityEngine;
using System.Collections.Generic;
using Callbacks;
using App.UiTriggers;
using App.GameFlags;
using App.ServerConfig;
using AiOrders;
using App.Effects;
using App.Babies;
using Battle2;
public struct tempstruct_ {
    public string str;
    public char fenge;
    public string[] strList;
}

/// <summary>
/// Copying this struct copies the id, but both copies share the same role logic object.
/// </summary>
public struct RealidRoleBase_ {
    public int Realid;
    public xdBaseRoleLogic RoleBase;
}

public struct HeroCard_CBMsg {

    public int Posid;
    public int real_Id;
    public UnitState thisState;
}

/// <summary>
/// r holds the reply's result code and d its payload; json_login, js_game_create_avatar and
/// js_game_user_login use the same r/d layout.
/// </summary>
public struct json_signup {
    public int r;
    public js_signup_data d;
}
/// <summary>
/// create_time is a string while login_time is an int, so the two times need different handling.
/// </summary>
public struct js_signup_data {
    public string id;
    public string email;
    public string password;
    public string lastsrv;
    public string token;
    public string status;
    public string create_time;
    public int login_time;
}

public struct js_game_pack {
    public int r;
}

public struct json_login {
    public int r;
    public json_login_data d;
}
public struct json_login_data {
    public string lastsrv;
    public string token;
    public string id;
}


public struct packItemMsg {
    public int id;
    public int r;
    public packItemMsg_res res;
}
/// <summary>
/// Every field is a string, including counts and currencies, so callers must parse them before
/// doing arithmetic. The fields match the first eight of js_game_user_login_data.
/// </summary>
public struct packItemMsg_res {
    public string name;
    public string num;
    public string role;
    public string level;
    public string exp;
    public string coin;
    public string sta;
    public string diamond;
}

/// <summary>
/// Reuses js_game_user_login_data, so avatar creation and login return the same player shape.
/// </summary>
public struct js_game_create_avatar {
    public int r;
    public js_game_user_login_data d;
}
public struct js_game_user_login {
    public int r;
    public js_game_user_login_data d;
}
/// <summary>
/// Most numbers arrive as strings; only sp_update_time, star, quaLvl, unionCoin and yzCoin are
/// ints.
/// </summary>
public struct js_game_user_login_data {
    public string name;
    public string num;
    public string role;
    public string level;
    public string exp;
    public string coin;
    public string sta;
    public string diamond;
    public string merit; //战功
    public string repute; //声望
    public string soul; //斗魂
    public string quality;
    public string lastStaUpdateTIme;
    public string guide_step;
    public string sp;
    public int sp_update_time;
    public int star;
    public int quaLvl;
    public string vip_level; //VIP
    public int unionCoin; //帮贡
    public int yzCoin;
}//api/game/avatar/create

public struct js_game_level_progress {
    public int area_id;
    public int map_type;
    public int map_pos;
}

public struct js_game_skill_info {
    public int id;
    public int quality;
    public int level;
}

public struct js_game_equip_info {
    public int id;
    public int quality;
    public int level;
}

public struct item_net_init_msg {
    public int uuid;
    public int count;
    public int itemID;
}

/// <summary>
/// Unlike item_net_init_msg, uuid here is a string and there is an extra id field.
/// </summary>
public struct item_baby_net_msg {
    public int id;
    public string uuid;
    public int count;
    public int itemID;
    public int lvl;
    public int exp;
}

public struct item_skill_net_init_msg {
    public int uuid;
    public int count;
    public int skillID;
    public int quality;
}

public struct tavern_baby_msg {
    public int id;
}

public struct json_modify_passwprd {
    public int r;
    public string data;
}

public struct json_player_exp {
    public int level;
    public int exp;
    public string id;
}

public struct js_equip_lvl_up {
    public string pos;
    public int quality;
    public int level;
}
public struct js_skill_lvl_up {
    public string pos;
    public int quality;
    public int level;
}

public struct js_map_start {
    public int r;
}

/// <summary>
/// Carries the updated player record in the same shape as the login data, plus the map gains.
/// </summary>
public struct js_map_over_response {
    public js_game_user_login_data player;
    public js_map_gain gain;
}
public struct js_map_over {
    public int r;
    public js_map_over_response data;
}

public struct js_map_over_role_detail {
    public HeroData roleData;
    public bool isMe;
    public int lvFrom;
    public int lvTo;
    public int exp;
    public int thisExp;
}

//战役数据
public struct BattleSceneWinCondition_ {
    public BattleEndCondition[] WinConditionS;
    public float[] WinConditionPar;
    public string[] WinConditionStrPar;
    public bool NeedAllFinish;
}

public struct BattleSceneLoseCondition_ {
    public FailureCondition[] LoseConditionS;
    public float[] LoseConditionPar;
    public string[] LoseConditionStrPar;
    public bool NeedAllFinish;
}

/// <summary>
/// TaList, like MonsterList below, is a reference: after copying the struct, adding to the list
/// changes the list both copies see.
/// </summary>
public struct WaveTaInfo_ {
    public int WaveId;
    public int CampId;
    public int CampState;
    public List<TaInfo_> TaList;
    public int InBSId;
}
public struct TaInfo_ {
    public int TaId;
    public int Level;
    public double Intensity;
    public int TaType;
    public int Amount;
    public double Interval;
    public string AStr; //自动ai描述
    public string SkillId; //技能ID
    public string CreatePos;
}

public struct WaveMonsterInfo_ {
    public int WaveId;
    public int CampId;
    public int CampState;
    public int TipId;
    public int AttackId;
    public int InBSId;
    public List< MonsterInfo_ > MonsterList;
}
public struct MonsterInfo_ {
    public int MonsterId;
    public int Level;
    public double Intensity;
    public int MonsterType;
    public int Amount;
    public double Interval;
    public int IsCaption;
    public string AStr; //自动ai描述
    public string SkillId; //技能ID
    public string CreatePos;
}
//事件数据
public struct MessageData_ {
    public GameMessageKind ThisMessage;
    public float f_data;
    public string str_data;
    public float f_data2;
}

public struct MessageListData_ {
    public GameMessageKind ThisMessage;
    public List< ConditionLogic > ThisConditionLogic;
}

public struct CreateTimeAddWave_ {
    public double CreateTime;
    public int BatchId;
    public string WaveId;
}
/// <summary>
/// Holds the same float, float and string payload as MessageData_, plus GoToThisTime and the
/// GameMessageKind to send.
/// </summary>
public struct TimerData_ {
    public float GoToThisTime;
    public GameMessageKind ToTimeSendThisMsg;
    public string MsgData;
    public float f_data;
    public float f_data2;
}

//阵营互相仇视
public struct CampListData_ {
    /// <summary>
    /// All five lists are null in a default instance, so each must be created before roles are
    /// added.
    /// </summary>
    public List< lgRoleAIMag > NewRoleLogicList;
    public List< lgRoleAIMag > LiveRoleLogicList;
    public List< lgRoleAIMag > DeathRoleLogicList;
    public List< lgRoleAIMag > CallRoleLogicList;
    public List< lgRoleAIMag > TaRoleLogicList;
}

//聊天框
public struct TrainMessage_ {
    public string msg;
}

//事件检查条件
public struct eveCheckCodition_ {
    public List< string > CheckParameterList;
}

//juqing
public struct juqingData_ {
    public xdBaseRoleLogic showRole;
    public int SayId;
    public float showNextTime;
}

public struct AiActionMsg_ {
    public string MsgType;
}


//推送显示
public struct PushNoticeData_ {
    public int NoticeId;
    public string NoticeMsg;
    public int NoticeTime;
    public bool isRepeatDay;
}

public struct BattleSceneEvent {
    public int id;
    public string check;
    public string dosome;
    public int del;
}

//符文
public struct RuneInfo_ {
    public int id;
    public string name;
    public string fbxname;
    public int quanzhong;
}

//回调
public struct CB_useData_ {
    /// <summary>
    /// Pairs a target object with a method name, the same object-plus-name form this program passes
    /// to RequestSyzInfo and to UITweener callbacks.
    /// </summary>
    public GameObject CB_obj;
    public string CB_fun;
}

//包裹

public struct SaveItemInfo_ {
    public int id;
    public int Num;
}
public struct UIShowItem_ {
    public string name;
    public int quality;
    public int Num;
}

//播放音乐
public struct BattleMusicMsg_ {
    public MusicCue PlayType;
    public string PlayDate;
}
