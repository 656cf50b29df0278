/*
 * Builds client requests for the game server and sends them, one static method per server action.
 * Most methods fill a new ServerRequest: they take its id from NetworkManager.Ins.a(), set the
 * strings M and aji, and put the arguments into P as comma-joined text. They then pass a result
 * handler to the request's A method and hand the request to NetworkManager.Ins.A or
 * NetworkManager.Ins.a. Login, RequestEquipInfo, RequestSkillInfo and RequestMapProgress instead
 * post a WWWForm through HttpClient.A().A to a URL built from the static URL fields. Several map
 * methods store the BattleInfo on LevelManager.Ins before sending. Battle start and finish
 * requests also fill E with a numeric prefix followed by ClientSigner.Ins.B().
 */
using System;
using System.Collections.Generic;
using App.GameFlags;
using App.ServerConfig;
using Equipment;
using App.Babies;
using App.Inventory;
using UnityEngine;
using AiOrders;
using Callbacks;
using Battle;
using Game.Core;
using ChatService = App.GameFlags.ChatService;
using Attributes;
using Events;

namespace BattleModel
{
    /// <summary>
    /// Every member is static, so the class is used without creating an instance, and the URL
    /// fields are shared by every caller.
    /// </summary>
    public class RequestApi
    {

        #region //Common
        /// <summary>
        /// Static field initializers run once, in the order they are written, so this field must
        /// stay above the URLs built from it. Assigning a new value later does not rebuild gameUrl,
        /// Url or the other derived fields.
        /// </summary>
        public static string GAME_IP = "https://203.0.113.20/dota/3/";

        /// <summary>
        /// Each derived URL is GAME_IP followed by a fixed path under "game/index.php/", fixed when
        /// the type is initialized.
        /// </summary>
        public static string gameUrl = GAME_IP + "game/index.php/Request/unpack/";
        public static string gameUrl_player = GAME_IP + "game/index.php/Player/";
        /// <summary>
        /// Login appends "login/" to this value, so its trailing slash is what keeps the two path
        /// parts apart.
        /// </summary>
        public static string gameUrl_user = GAME_IP + "game/index.php/User/";
        /// <summary>
        /// The form-based info requests append their own path to this prefix, for example Url +
        /// "Equip/info/".
        /// </summary>
        public static string Url = GAME_IP + "game/index.php/";
        public static string gameUrl_map = GAME_IP + "game/index.php/Map";


        /// <summary>
        /// Returns a new WWWForm on every call, so a caller can add more fields without affecting
        /// other requests. The token and player_id values are read from PlayerManager.Ins.AccInfo
        /// at the moment of the call, so that account data must already be filled.
        /// </summary>
        public static WWWForm CreateAuthForm()
        {
            WWWForm form = new WWWForm();
            // Login does not use this helper: it sends user_id from strAccount where this form
            // sends player_id.
            form.AddField("token", PlayerManager.Ins.AccInfo.token);
            form.AddField("player_id", PlayerManager.Ins.AccInfo.player_id);

            return form;
        }


        #endregion //Common

        #region //账户相关

        /// <summary>
        /// Creates the role using the name, the head id and the PlayerManager.ai() value.
        /// </summary>
        public static void CreatePlayer(string _name, int _headID)
        {
            // The request id comes from NetworkManager.Ins.a() before any other field is set;
            // every ServerRequest method in this class follows the same step.
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "Player";
            _qd.aji = "create";
            // For example, name "Ann" and head 3 give P = "Ann,3," followed by the
            // PlayerManager.ai() text. The name is not escaped, so a comma inside it becomes an
            // extra field.
            _qd.P = _name + "," + _headID.ToString() + "," + PlayerManager.ai();

            // The handler is attached to the request before the request is handed to
            // NetworkManager.Ins.A, and this order is kept in every method below.
            _qd.A(ServerMessageHandlers.HandleCreateRoleResult);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Shows the loading display before asking for the role data. Nothing in this method hides
        /// it again.
        /// </summary>
        public static void InitPlayer()
        {

            // StartLoading runs before the request is built, so the loading display is already
            // shown while the request is queued.
            Loading.Ins.StartLoading();

            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "Player";
            _qd.aji = "init";
            // P is only the PlayerManager.ai() value, the same text that CreatePlayer puts last
            // and that Login posts as "plat".
            _qd.P = PlayerManager.ai();

            _qd.A(ServerMessageHandlers.HandleRoleInfoResult);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Posts the login form straight through HttpClient instead of the ServerRequest queue, so
        /// no request id is taken.
        /// </summary>
        public static void Login()
        {

            // In test mode the target URL is written with Debug.LogError, which shows it even when
            // lower log levels are filtered out.
            if (PlayerManager.Ins.isTestMod)
            {
                Debug.LogError("登陆请求 ： " + gameUrl_user);
            }


            // The form carries token, user_id, sig, version and plat. It is built before the
            // server status check, so on a blocked status it is discarded without being sent.
            WWWForm form = new WWWForm();
            form.AddField("token", PlayerManager.Ins.AccInfo.token);
            form.AddField("user_id", PlayerManager.Ins.AccInfo.strAccount);
            // cur_users is cast to int and posted as decimal text, for example a value of 2 is
            // posted as "2".
            form.AddField("sig", ((int)GameConfig.Ins.cur_users).ToString());
            form.AddField("version", ServerConfig2.Ins.clienVersion);
            form.AddField("plat", PlayerManager.ai());

            // A status of "4" or "0" on the ServerInfo from ServerManager.Ins.B() ends the login
            // before anything is sent.
            ServerInfo temp_info = ServerManager.Ins.B();
            if (temp_info.status == "4" || temp_info.status == "0")
            {
                // The notice, with QuitApplication as its callback, appears only when
                // NoticeMsg.Ins exists. Without it the method returns and shows nothing.
                if (NoticeMsg.Ins != null)
                    NoticeMsg.Ins.CallNoticeMsg("服务器正在维护，请稍后登陆", ServerSyncHandlers.QuitApplication);
                return;
            }

            // The response goes to HandleMeEnterGameServer.
            string url = gameUrl_user + "login/";
            HttpClient.A().A(url, form, ServerMessageHandlers.HandleMeEnterGameServer);

        }

        public static void ResetSession()
        {
        }

        public static void ClearCache()
        {
        }

        #endregion //账户相关

        #region //装备
        /// <summary>
        /// Sends an equipment upgrade for the item id.
        /// </summary>
        public static void UpgradeEquip(int _id, int _type)
        {
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            // Only _type 1 selects "lvlUp". Any other value, including 0 or 3, selects "qltUp". M
            // is "Equip" in both branches, and P is just the id.
            if (_type == 1)          //强化
            {
                _qd.aji = "lvlUp";
                _qd.M = "Equip";
            }
            else                         //升阶
            {
                _qd.aji = "qltUp";
                _qd.M = "Equip";
            }

            // The _type choice changes only aji, never the payload, so both actions send the same
            // id text.
            _qd.P = _id.ToString();
            _qd.A(FlowState.A);

            // This request is handed to NetworkManager.Ins.a (lower case), as are AddPlayerExp,
            // UseItem, the hero status methods, FightFriend, SetGuideStep and
            // FinishQuestBattleQuick. Most other methods use NetworkManager.Ins.A.
            NetworkManager.Ins.a(_qd);
        }

        /// <summary>
        /// 技能升级
        /// </summary>
        /// <param name="_skillID"></param>
        /// <param name="_Type">1技能 2助战</param>
        public static void LevelUpSkill(int _skillID, int _Type)
        {
            // P is "skillID,Type", for example skill 12 with type 2 gives "12,2".
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.aji = "lvlup";
            _qd.M = "Skill";
            // The Type value is sent as is, with no check against the values listed in the
            // summary.
            _qd.P = _skillID.ToString() + "," + _Type.ToString();

            _qd.A(FlowState.a);

            NetworkManager.Ins.a(_qd);
        }

        /// <summary>
        /// 兵团技能升级
        /// </summary>
        /// <param name="_skills"></param>
        public static void UpgradeTroopSkill(SkillData _skills)
        {
            // Reads ID and lvl from _skills, so passing null throws before any request is queued.
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.aji = "skillUp";
            _qd.M = "troop";
            // P is "0,ID,lvl,lvl+1", for example ID 7 at level 3 gives "0,7,3,4". The leading 0
            // fills the first field, which UpgradeTroopSkillById fills with a uuid.
            _qd.P = "0," + _skills.ID.ToString() + "," + _skills.lvl.ToString() + "," + (_skills.lvl + 1).ToString();

            // The handler is PlayerStats.B, where the uuid variant uses PlayerStats.b.
            _qd.A(PlayerStats.B);

            NetworkManager.Ins.A(_qd);

        }

        /// <summary>
        /// Sends the skill id with aji "qltUp" and M "Skill". The handler is FlowState.B.
        /// </summary>
        public static void QualityUpSkill(int _skillID)
        {
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            // The aji string matches the one UpgradeEquip uses for non-1 types, but M "Skill"
            // separates the two.
            _qd.aji = "qltUp";
            _qd.M = "Skill";
            _qd.P = _skillID.ToString();

            _qd.A(FlowState.B);

            NetworkManager.Ins.A(_qd);
        }

        public static void ResetSkillSelection(int _skillid)
        {

        }

        public static void ResetTroopSelection(int _skillid)
        {

        }

        #endregion //装备等级

        #region //玩家

        /// <summary>
        /// Sends an experience grant of _num with the given type.
        /// </summary>
        public static void AddPlayerExp(int _num, int _type)      //EXP TYPE 类型1是普通 2是高级 3勇士令
        {
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.aji = "addExp";
            _qd.M = "Player";
            // For example 5 of type 2 gives P = "5,2".
            _qd.P = _num.ToString() + "," + _type.ToString();

            _qd.A(FlowState.C);

            NetworkManager.Ins.a(_qd);
        }

        /// <summary>
        /// Posts only the auth form to Url + "Equip/info/" through HttpClient. No ServerRequest or
        /// request id is involved.
        /// </summary>
        public static void RequestEquipInfo(string _cmdType, int _iReqId)
        {
            WWWForm form = RequestApi.CreateAuthForm();

            string url = RequestApi.Url + "Equip/info/";
            // The response is delivered to handle_me_equip_info.
            HttpClient.A().A(url, form, ServerMessageHandlers.handle_me_equip_info);

        }

        /// <summary>
        /// Uses the same form-post path as RequestEquipInfo, with "Skill/info/" and
        /// handle_me_skill_info.
        /// </summary>
        public static void RequestSkillInfo(string _cmdType, int _iReqId)
        {
            WWWForm form = RequestApi.CreateAuthForm();

            string url = RequestApi.Url + "Skill/info/";
            HttpClient.A().A(url, form, ServerMessageHandlers.handle_me_skill_info);
        }

        public static void CreateFormOnly(string _cmdType, int _iReqId)
        {
            WWWForm form = RequestApi.CreateAuthForm();

        }

        #endregion //玩家

        #region 地图副本

        /// <summary>
        /// Posts the auth form to Url + "Map/progress/", and the reply goes to handle_map_progress.
        /// </summary>
        public static void RequestMapProgress()
        {
            WWWForm form = RequestApi.CreateAuthForm();

            string url = RequestApi.Url + "Map/progress/";
            HttpClient.A().A(url, form, ServerMessageHandlers.handle_map_progress);
        }

        /// <summary>
        /// Starts a map stage with three fields only, where StartMap sends five fields and E.
        /// LevelManager.Ins is not touched.
        /// </summary>
        public static void StartMapStage(int _mapID, MapDefs.MapVariant _mapType, int _iAreaID)
        {

            int _type = (int)_mapType;

            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "Map";
            _qd.aji = "start";
            // For example map 101, area 5 and a variant whose integer value is 2 give P =
            // "101,5,2". The area goes second and the type goes last.
            _qd.P = _mapID.ToString() + "," + _iAreaID.ToString() + "," + _type.ToString();

            _qd.A(FlowState.c);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Starts a map from a BattleInfo.
        /// </summary>
        public static void StartMap(BattleInfo _mapInfo, string _sign, int _iAreaID)
        {

            // A null map is logged and the method returns before LevelManager.Ins is changed or
            // any request is queued.
            if (_mapInfo == null)
            {
                Debug.LogError("开始副本地图为null");
                return;
            }

            MapDefs.MapVariant _eMapType = _mapInfo.mapType;
            int _iMapType = (int)_eMapType;

            // The map is stored on LevelManager.Ins.map_start before the request goes out, so it
            // is in place before the FlowState.c handler can run.
            LevelManager.Ins.map_start = _mapInfo;

            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "Map";
            _qd.aji = "start";
            // P is "areaID,areaPos,type,sign,area", for example 3, 7, type 1, sign "s" and area 2
            // give "3,7,1,s,2". The int type is turned into text by string concatenation.
            _qd.P = _mapInfo.areaID.ToString() + "," + _mapInfo.areaPos.ToString() + "," + _iMapType + "," + _sign + "," + _iAreaID.ToString();
            // E starts with "1*". Each battle request in this class uses its own numeric prefix (1
            // to 9, 11 and 12), and no two of them share one.
            _qd.E = "1*" + ClientSigner.Ins.B();
            _qd.A(FlowState.c);
            NetworkManager.Ins.A(_qd);

        }

        /// <summary>
        /// Reports the result of a map fight. _mapInfo is read without a null check, so null throws
        /// before any state is changed.
        /// </summary>
        public static void FinishMapFight(BattleInfo _mapInfo, int _iMapId, int _iScore, int _iMaxCombo, int _iGetCoin)
        {
            // _iAreaPosID holds areaID and _iMapAreaID holds areaPos. P sends them in that order.
            int _iAreaPosID = _mapInfo.areaID;
            MapDefs.MapVariant _eMapType = _mapInfo.mapType;
            int _iMapAreaID = _mapInfo.areaPos;
            // last_ask_map_pos, last_start_map_id and fight_map are all written on
            // LevelManager.Ins before the request is sent.
            LevelManager.Ins.last_ask_map_pos = _iMapAreaID;
            LevelManager.Ins.last_start_map_id = _mapInfo.ID;

            LevelManager.Ins.fight_map = _mapInfo;        // 这次战斗的副本

            int _iMapType = (int)_eMapType;

            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "Map";
            _qd.aji = "over";
            // P is built in two steps into seven fields, for example areaID 3, areaPos 7, type 1,
            // map 9, score 1200, combo 15 and coin 40 give "3,7,1,9,1200,15,40".
            _qd.P = _iAreaPosID.ToString() + "," + _iMapAreaID.ToString() + "," + _iMapType;
            _qd.P = _qd.P + "," + _iMapId.ToString() + "," + _iScore.ToString() + "," + _iMaxCombo.ToString() + "," + _iGetCoin.ToString();
            _qd.E = "2*" + ClientSigner.Ins.B();
            // sendTimes is set to 0 here, as it is in FinishArenaBattle, FinishBattlefieldBattle
            // and FinishTrialBoss.
            _qd.sendTimes = 0;
            // FlowState.Ins.A() is called before the handler FlowState.d is attached and before
            // the request is sent.
            FlowState.Ins.A();
            _qd.A(FlowState.d);

            NetworkManager.Ins.A(_qd);
        }

        //刷新关卡Boss
        public static void RefreshEpicMap(BattleInfo _mapInfo)
        {

            // Sends M "map" in lower case, where the map start and finish methods use "Map".
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "map";
            _qd.aji = "refreshEpic";
            MapDefs.MapVariant t_mapType = _mapInfo.mapType;

            int _type = (int)t_mapType;
            // P has four fields: areaID, areaPos, the type and ID. RefreshEpicMapState sends the
            // same M and aji without ID and to a different handler.
            _qd.P = _mapInfo.areaID.ToString() + "," + _mapInfo.areaPos + "," + _type + "," + _mapInfo.ID.ToString();

            _qd.A(LevelManager.a);

            NetworkManager.Ins.A(_qd);
        }

        #endregion //地图副本

        #region //英雄

        /// <summary>
        /// Uses the player item with the given config id, count and uuid.
        /// </summary>
        public static void UseItem(string _uuid, int _CID, int _num)
        {
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "player";
            _qd.aji = "useItem";
            // The uuid goes last, for example CID 2001, count 3 and uuid "abc" give "2001,3,abc".
            // Calling ToString on a null _uuid throws.
            _qd.P = _CID.ToString() + "," + _num.ToString() + "," + _uuid.ToString();


            _qd.A(BackpackManager.HandleUseResponse);

            NetworkManager.Ins.a(_qd);
        }

        /// <summary>
        /// Builds exactly the payload and handler of UseItem. The only difference is that this
        /// request is handed to NetworkManager.Ins.A.
        /// </summary>
        public static void UseItemQuick(string _uuid, int _CID, int _num)
        {
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "player";
            _qd.aji = "useItem";
            _qd.P = _CID.ToString() + "," + _num.ToString() + "," + _uuid.ToString();
            _qd.A(BackpackManager.HandleUseResponse);

            // This hand-off through NetworkManager.Ins.A is the one change from UseItem.
            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Same payload layout as UseItem, with aji "useActivityItem" and the reply going to
        /// BackpackManager.HandleRewardResponse.
        /// </summary>
        public static void UseActivityItem(string _uuid, int _CID, int _num)
        {
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "player";
            _qd.aji = "useActivityItem";
            _qd.P = _CID.ToString() + "," + _num.ToString() + "," + _uuid.ToString();

            _qd.A(BackpackManager.HandleRewardResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// 选中英雄
        /// </summary>
        /// <param name="_id"></param>
        public static void SetHeroActive(int _id)
        {

            // SetHeroActive, SetHeroLocked and SetHeroUnlocked all send M "hero" and aji
            // "changeStatus". They differ in the first field, the trailing code and the handler.
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "hero";
            _qd.aji = "changeStatus";
            // The first field here is the int id, for example 15 gives "15,1". SetHeroUnlocked
            // also ends in "1" but puts a uuid first.
            _qd.P = _id.ToString() + "," + "1";
            _qd.A(FlowState.E);

            NetworkManager.Ins.a(_qd);
        }

        /// <summary>
        /// Sends the hero's uuid with the trailing code "2". The reply goes to FlowState.e.
        /// </summary>
        public static void SetHeroLocked(int _id, string _uuid)
        {
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "hero";
            _qd.aji = "changeStatus";
            // For example uuid "h1" gives "h1,2". _id plays no part in P.
            _qd.P = _uuid.ToString() + "," + "2";

            _qd.A(FlowState.e);

            NetworkManager.Ins.a(_qd);
        }

        /// <summary>
        /// Sends the uuid with trailing code "1". The reply goes to FlowState.F.
        /// </summary>
        public static void SetHeroUnlocked(int _id, string _uuid)
        {
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "hero";
            _qd.aji = "changeStatus";
            // For example uuid "h1" gives "h1,1", which differs from SetHeroActive only in using
            // the uuid as the first field.
            _qd.P = _uuid.ToString() + "," + "1";

            _qd.A(FlowState.F);

            NetworkManager.Ins.a(_qd);
        }

        /// <summary>
        /// 英雄突破
        /// </summary>
        /// <param name="_uuid"></param>
        public static void QualityUpHero(string _uuid)
        {
            // P is the uuid alone, M is "hero" and aji is "qltUp". The reply goes to FlowState.f.
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "hero";
            _qd.aji = "qltUp";
            _qd.P = _uuid.ToString();

            _qd.A(FlowState.f);

            NetworkManager.Ins.a(_qd);
        }

        /// <summary>
        /// 技能升级
        /// </summary>
        /// <param name="_uuid"></param>
        public static void UpgradeTroopSkillById(string _uuid, SkillData _skills)
        {
            // Builds the same four-field payload as UpgradeTroopSkill with the uuid in place of
            // the leading 0.
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "troop";
            _qd.aji = "skillUp";
            // For example uuid "t9", ID 7 and lvl 3 give "t9,7,3,4".
            _qd.P = _uuid.ToString() + "," + _skills.ID.ToString() + "," + _skills.lvl.ToString() + "," + (_skills.lvl + 1).ToString();

            _qd.A(PlayerStats.b);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// 助战技能升级
        /// </summary>
        /// <param name="_uuid"></param>
        public static void UpgradeAssistantSkill(string _uuid, int _pos)
        {
            // P is "uuid,pos", for example "t9,1". M is "skill" in lower case.
            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "skill";
            _qd.aji = "assistantQltUp";
            _qd.P = _uuid.ToString() + "," + _pos.ToString();

            _qd.A(FlowState.g);

            NetworkManager.Ins.A(_qd);
        }

        #endregion //英雄

        #region //挂机

        /// <summary>
        /// Stores the map on LevelManager.Ins.fight_map before sending, as FinishMapFight does.
        /// </summary>
        public static void HangMapOver(BattleInfo _mapInfo)
        {
            // This assignment happens before any null check on _mapInfo, and the reads below throw
            // if it is null.
            LevelManager.Ins.fight_map = _mapInfo;

            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "map";
            _qd.aji = "hangingOver";

            int _Areaid = _mapInfo.areaID;
            int _mapid = _mapInfo.areaPos;
            int _type = (int)_mapInfo.mapType;

            // P is "areaID,areaPos,type", for example "3,7,1". The reply goes to FlowState.d, the
            // same handler FinishMapFight uses.
            _qd.P = _Areaid.ToString() + "," + _mapid.ToString() + ","  + _type.ToString();
            _qd.A(FlowState.d);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends the same payload, the same handler and the same fight_map update as HangMapOver.
        /// Only aji differs.
        /// </summary>
        public static void RequestMapWorkReward(BattleInfo _mapInfo)
        {

            LevelManager.Ins.fight_map = _mapInfo;

            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "map";
            // The aji string is sent exactly as written here.
            _qd.aji = "geiwojiagongzi";

            int _Areaid = _mapInfo.areaID;
            int _mapid = _mapInfo.areaPos;
            int _type = (int)_mapInfo.mapType;

            _qd.P = _Areaid.ToString() + "," + _mapid.ToString() + "," + _type.ToString();

            _qd.A(FlowState.d);

            NetworkManager.Ins.A(_qd);
        }

        #endregion //挂机

        #region //奖励

        /// <summary>
        /// The caller supplies the handler, so each call site decides how the reply is processed.
        /// </summary>
        public static void ReceiveDailyReward(int _mapid, int _type, DataCallback _function)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "reward";
            _qd.aji = "receiveDaily";
            _qd.P = _mapid.ToString() + "," + _type.ToString();
            // The handler is passed in by the caller and is not checked for null before it is
            // attached.
            _qd.A(_function);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Same M, payload and caller-supplied handler as ReceiveDailyReward, with aji
        /// "finishImmediately".
        /// </summary>
        public static void FinishRewardImmediately(int _mapid, int _type, DataCallback _function)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "reward";
            _qd.aji = "finishImmediately";
            _qd.P = _mapid.ToString() + "," + _type.ToString();
            _qd.A(_function);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends no P at all. Only M and aji identify the action, and the caller supplies the
        /// handler.
        /// </summary>
        public static void RefreshDailyReward(DataCallback _function)
        {

            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "reward";
            _qd.aji = "refreshDailyReward";

            _qd.A(_function);

            NetworkManager.Ins.A(_qd);


        }

        public static void ClearPendingRequest(string _type)
        {

        }

        /// <summary>
        /// P is "id,dataType", for example 4 and 1 give "4,1". The handler is supplied by the
        /// caller.
        /// </summary>
        public static void ReceiveMainlineReward(int _id, int _dataType, DataCallback _function)
        {

            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();


            _qd.M = "reward";
            _qd.aji = "receiveMainline";
            _qd.P = _id.ToString() + "," + _dataType.ToString();
            _qd.A(_function);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// 接收任务奖励
        /// </summary>
        /// <param name="_info"></param>
        public static void ReceiveMainlineRewardEntry(RewardEntry _info)
        {
            // ReceiveMainlineRewardEntry, ClaimMainlineReward and CollectMainlineReward send the
            // same M, aji and P. They differ only in the handler attached.
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();


            _qd.M = "reward";
            _qd.aji = "receiveMainline";
            // P is "refData.id,uuid", so both _info and _info.refData must be non-null. For
            // example ref id 30 and uuid "r1" give "30,r1".
            _qd.P = _info.refData.id.ToString() + "," + _info.uuid.ToString();
            _qd.A(MainlineCallbacks.d);
            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// 立即完成
        /// </summary>
        /// <param name="_info"></param>
        public static void ClaimMainlineReward(RewardEntry _info)
        {
            // Same request as ReceiveMainlineRewardEntry, with the reply going to
            // MainlineCallbacks.E.
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "reward";
            _qd.aji = "receiveMainline";
            _qd.P = _info.refData.id.ToString() + "," + _info.uuid.ToString();
            _qd.A(MainlineCallbacks.E);

            NetworkManager.Ins.A(_qd);

        }

        /// <summary>
        /// 刷新任务奖励
        /// </summary>
        /// <param name="_info"></param>
        public static void CollectMainlineReward(RewardEntry _info)
        {
            // Same request as ReceiveMainlineRewardEntry, with the reply going to
            // MainlineCallbacks.e.
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "reward";
            _qd.aji = "receiveMainline";
            _qd.P = _info.refData.id.ToString() + "," + _info.uuid.ToString();
            _qd.A(MainlineCallbacks.e);

            NetworkManager.Ins.A(_qd);
        }
        #endregion //奖励

        #region //好友
        /// <summary>
        /// Sends M "friend" with aji "init" and no P. The reply goes to FriendManager.a.
        /// </summary>
        public static void InitFriends()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "friend";
            _qd.aji = "init";
            _qd.A(FriendManager.a);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is the target player id as text.
        /// </summary>
        public static void InviteFriend(int _id)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "friend";
            _qd.aji = "invite";
            _qd.P = _id.ToString();
            _qd.A(FriendManager.B);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// 同意好友请求
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="_type"></param>
        public static void ProcessFriendInvitation(int _id, int _type)       //_type 1是同意 2是拒绝
        {
            // P is "id,type", for example 88 and 2 give "88,2".
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "friend";
            _qd.aji = "processInvitation";
            _qd.P = _id.ToString() + "," + _type.ToString();
            _qd.A(FriendManager.b);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is the friend id. The reply goes to FriendManager.C.
        /// </summary>
        public static void DeleteFriend(int _id)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "friend";
            _qd.aji = "delete";
            _qd.P = _id.ToString();
            _qd.A(FriendManager.C);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends stamina to the friend id with aji "presentSta". The reply goes to FriendManager.c.
        /// </summary>
        public static void SendFriendStamina(int _id)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "friend";
            _qd.aji = "presentSta";
            _qd.P = _id.ToString();
            _qd.A(FriendManager.c);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Collects stamina from the friend id with aji "receiveSta". The reply goes to
        /// FriendManager.D.
        /// </summary>
        public static void ReceiveFriendStamina(int _id)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "friend";
            _qd.aji = "receiveSta";
            _qd.P = _id.ToString();
            _qd.A(FriendManager.D);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends no P, so only M and aji identify the action. The reply goes to FriendManager.d.
        /// </summary>
        public static void ExtendFriendLimit()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "friend";
            _qd.aji = "extendMaxCount";
            _qd.A(FriendManager.d);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is "id,uuid", and both are ints, for example "88,5".
        /// </summary>
        public static void FightFriend(int _id, int _uuid)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "friend";
            _qd.aji = "fight";
            _qd.P = _id.ToString() + "," + _uuid.ToString();
            _qd.A(FriendManager.E);

            // This friend request is handed to NetworkManager.Ins.a, where the other friend
            // requests use NetworkManager.Ins.A.
            NetworkManager.Ins.a(_qd);
        }

        /// <summary>
        /// Sends M "friend" with aji "mercenaryInfo". The reply goes to MercenaryCallbacks.A.
        /// </summary>
        public static void RequestMercenaryInfo()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "friend";
            _qd.aji = "mercenaryInfo";
            _qd.A(MercenaryCallbacks.A);

            NetworkManager.Ins.A(_qd);
        }

        #endregion //好友

        #region //背包
        /// <summary>
        /// Sends M "package" with aji "init" and no P. The reply goes to
        /// BackpackManager.OnInitResult.
        /// </summary>
        public static void InitPackage()        //背包
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "package";
            _qd.aji = "init";
            _qd.A(BackpackManager.OnInitResult);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is the type number alone as text.
        /// </summary>
        public static void ExtendPackage(int Type)  // 1 装备  2 英雄
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "package";
            _qd.aji = "extend";
            _qd.P = Type.ToString();
            _qd.A(BackpackManager.OnExpandResult);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Here the uuid is an int, unlike the string uuids used by the item and hero methods. For
        /// example 42 and 5 give "42,5".
        /// </summary>
        public static void SellPackageItem(int _uuid, int _num)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "package";
            _qd.aji = "sellItem";
            _qd.P = _uuid.ToString() + "," + _num.ToString();
            _qd.A(BackpackManager.OnSellItemResult);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Uses M "hallow", not "package", and the reply goes to
        /// BackpackManager.HandleSellResponse.
        /// </summary>
        public static void SellHallow(string _uuid)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "hallow";
            _qd.aji = "sell";
            // The uuid string is used as P directly, with no ToString call, so a null stays null.
            _qd.P = _uuid;
            _qd.A(BackpackManager.HandleSellResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is "type,num", for example 1 and 500 give "1,500".
        /// </summary>
        public static void SellResource(int _type, int _num)     // 1 铜币  2 元宝
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "package";
            _qd.aji = "sellResource";
            _qd.P = _type.ToString() + "," + _num.ToString();
            _qd.A(BackpackManager.HandlePriceResponse);

            NetworkManager.Ins.A(_qd);
        }

        #endregion //背包

        #region //竞技场

        /// <summary>
        /// Sends M "arena" with aji "init" and no P. The reply goes to ArenaCallbacks.a.
        /// </summary>
        public static void InitArena()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "arena";
            _qd.aji = "init";
            _qd.A(ArenaCallbacks.a);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Asks for the opponent list with no P. The reply goes to ArenaCallbacks.B.
        /// </summary>
        public static void RequestArenaOpponents()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "arena";
            _qd.aji = "getOpponents";
            _qd.A(ArenaCallbacks.B);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is the opponent's user id.
        /// </summary>
        public static void StartArenaBattle(int userID)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "arena";
            _qd.aji = "start";
            _qd.P = userID.ToString();
            // E uses prefix "3*".
            _qd.E = "3*" + ClientSigner.Ins.B();
            _qd.A(ArenaCallbacks.b);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Same payload as StartArenaBattle with aji "revenge".
        /// </summary>
        public static void RevengeArenaBattle(int userID)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "arena";
            _qd.aji = "revenge";
            _qd.P = userID.ToString();
            // E uses prefix "9*", and the reply goes to ArenaCallbacks.C.
            _qd.E = "9*" + ClientSigner.Ins.B();
            _qd.A(ArenaCallbacks.C);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// 购买竞技场挑战次数
        /// </summary>
        public static void ResetArenaBattleCount()
        {
            // Sends no P. The reply goes to ArenaCallbacks.c.
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "arena";
            _qd.aji = "resetBattleCount";
            _qd.A(ArenaCallbacks.c);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// 清除挑战冷却时间
        /// </summary>
        public static void ResetArenaCooldown()
        {
            // Sends no P. The reply goes to ArenaCallbacks.D.
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "arena";
            _qd.aji = "resetCD";
            _qd.A(ArenaCallbacks.D);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Reports the arena result.
        /// </summary>
        public static void FinishArenaBattle(int _userID, int _reuslt, int _retime)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "arena";
            _qd.aji = "over";
            // P carries only the user id and the result, for example 77 and 1 give "77,1". _retime
            // does not enter the request.
            _qd.P = _userID.ToString() + "," + _reuslt.ToString();
            _qd.E = "4*" + ClientSigner.Ins.B();
            // E uses prefix "4*" and sendTimes is reset to 0 before the handler ArenaCallbacks.d
            // is attached.
            _qd.sendTimes = 0;
            _qd.A(ArenaCallbacks.d);

            NetworkManager.Ins.A(_qd);
        }
        #endregion //竞技场

        #region //商店
        /// <summary>
        /// M is "player" even though this sits with the shop requests. ChatService here resolves to
        /// App.GameFlags.ChatService through the using alias.
        /// </summary>
        public static void RecoverStaminaWithDiamond()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "player";
            _qd.aji = "recoverStaWithDiamond";
            // The reply goes to the static ChatService.F.
            _qd.A(ChatService.F);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends no P. The reply goes to ChatService.f.
        /// </summary>
        public static void AddCoinWithDiamond()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "player";
            _qd.aji = "addCoinWithDiamond";
            _qd.A(ChatService.f);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// 刷新关卡Boss
        /// </summary>
        /// <param name="_mapInfo"></param>
        public static void RefreshEpicMapState(BattleInfo _mapInfo)
        {
            // Uses the same M and aji as RefreshEpicMap but sends only three fields.
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "map";
            _qd.aji = "refreshEpic";
            MapDefs.MapVariant t_mapType = _mapInfo.mapType;

            int _type = (int)t_mapType;
            // For example areaID 3, areaPos 7 and type 1 give "3,7,1". The reply goes to the
            // instance method ChatService.Ins.A, so ChatService.Ins must exist when this line
            // runs.
            _qd.P = _mapInfo.areaID.ToString() + "," + _mapInfo.areaPos.ToString() + "," + _type.ToString();

            _qd.A(ChatService.Ins.A);

            NetworkManager.Ins.A(_qd);

        }

        /// <summary>
        /// The new name is placed in P directly, so any comma in it becomes an extra field.
        /// </summary>
        public static void ChangePlayerName(string _name)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "shop";
            _qd.aji = "changeName";
            _qd.P = _name;
            _qd.A(ChatService.i);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// 导师商店
        /// </summary>
        /// <param name="_CID"></param>
        public static void BuyShopGoods(int _CID, int _type)
        {
            // P is "CID,type", for example 300 and 2 give "300,2".
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "shop";
            _qd.aji = "buyGoods";
            _qd.P = _CID.ToString() + "," + _type.ToString();
            _qd.A(ChatService.H);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// 购买体力
        /// </summary>
        public static void BuySpecialGoods()
        {
            // Sends M "shop" with aji "buySP" and no P. The reply goes to ChatService.h.
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "shop";
            _qd.aji = "buySP";
            _qd.A(ChatService.h);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// 玩家抽奖
        /// </summary>
        /// <param name="_code"></param>
        public static void RedeemCoupon(string _code)
        {
            // The code text is sent as P exactly as given, with no trimming or escaping.
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "shop";
            _qd.aji = "coupon";
            _qd.P = _code;
            _qd.A(ChatService.I);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is the store type number. The reply goes to ChatService.K.
        /// </summary>
        public static void RefreshStore(int _type)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "shop";
            _qd.aji = "refreshStore";
            _qd.P = _type.ToString();
            _qd.A(ChatService.K);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends M "shop" with aji "init", the same pair InitTroopShop sends, but the reply goes to
        /// ChatService.L instead of FreeTicketManager.c.
        /// </summary>
        public static void InitShop()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "shop";
            _qd.aji = "init";
            _qd.A(ChatService.L);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is "type,pos", for example 1 and 4 give "1,4".
        /// </summary>
        public static void BuyStoreGoods(int _type, int _pos)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "shop";
            _qd.aji = "buyStoreGoods";
            _qd.P = _type.ToString() + "," + _pos.ToString();
            _qd.A(ChatService.M);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Takes no arguments. The payload is fixed.
        /// </summary>
        public static void ReviveTroop()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "shop";
            _qd.aji = "revive";
            // P is always the fixed text "2".
            _qd.P = "2";
            _qd.A(ChatService.G);

            NetworkManager.Ins.A(_qd);
        }
        #endregion //商店

        #region //新手引导

        /// <summary>
        /// P is _Id's ToString, which for a string is the string itself.
        /// </summary>
        public static void SetGuideStep(string _Id)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "player";
            _qd.aji = "setGuide";
            _qd.P = _Id.ToString();
            _qd.A(MainRole.SaveGuideStepOnMain);

            // The guide step is handed to NetworkManager.Ins.a, and the reply goes to
            // MainRole.SaveGuideStepOnMain.
            NetworkManager.Ins.a(_qd);
        }
        #endregion //新手引导

        #region //主线任务相关

        /// <summary>
        /// Sends M "quest" with aji "init" and no P. The reply goes to QuestCallbacks.D.
        /// </summary>
        public static void InitQuests()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "quest";
            _qd.aji = "init";
            _qd.A(QuestCallbacks.D);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is the area id. The reply goes to QuestCallbacks.d.
        /// </summary>
        public static void SwitchQuestArea(int _areaid)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "quest";
            _qd.aji = "switchArea";
            _qd.P = _areaid.ToString();
            _qd.A(QuestCallbacks.d);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is the task id. The reply goes to QuestCallbacks.E.
        /// </summary>
        public static void ForwardQuest(int _taskId)         // 完成主线任务
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "quest";
            _qd.aji = "forward";
            _qd.P = _taskId.ToString();
            _qd.A(QuestCallbacks.E);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is "taskId,str,des", for example 12, 1 and 4 give "12,1,4".
        /// </summary>
        public static void StartQuestBattle(int _taskId, int _str, int _des)         // 开始主线任务
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "quest";
            _qd.aji = "battleStart";
            _qd.P = _taskId.ToString() + "," + _str.ToString() + "," + _des.ToString();

            _qd.A(QuestCallbacks.e);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is "taskId,result", for example "12,1". The reply goes to QuestCallbacks.F.
        /// </summary>
        public static void FinishQuestBattle(int _taskId, int _result)         //完成主线战役
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "quest";
            _qd.aji = "battleOver";
            _qd.P = _taskId.ToString() + "," + _result.ToString();

            _qd.A(QuestCallbacks.F);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends the same M and aji as FinishQuestBattle but sets no P. The reply goes to
        /// QuestCallbacks.f and the request is handed off through NetworkManager.Ins.a.
        /// </summary>
        public static void FinishQuestBattleQuick(int _taskId, int _result)         //完成主线战役
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "quest";
            _qd.aji = "battleOver";

            _qd.A(QuestCallbacks.f);

            NetworkManager.Ins.a(_qd);
        }
        #endregion //主线任务相关

        #region //召唤

        /// <summary>
        /// Shares M "shop" and aji "init" with InitShop. Only the handler, FreeTicketManager.c,
        /// differs.
        /// </summary>
        public static void InitTroopShop()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "shop";
            _qd.aji = "init";
            _qd.A(FreeTicketManager.c);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends a troop summon with the config id and count.
        /// </summary>
        public static void SummonTroops(int _CID, int _num)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "shop";
            _qd.aji = "summonTroops";
            // The middle field is always "1", for example CID 4 and count 10 give "4,1,10".
            _qd.P = _CID.ToString() + "," + "1" + "," + _num.ToString();     // 正式版时为1 ， "1"

            _qd.A(FreeTicketManager.D);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Buys a single troop of the given config id.
        /// </summary>
        public static void BuyTroop(int _CID)         // 1次购买
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "shop";
            _qd.aji = "buyTroop";
            // P is "CID,1", so BuyTroop(5) sends "5,1". That is the same text BuyTroops(5, 1)
            // sends, but the aji differs.
            _qd.P = _CID.ToString() + "," + "1";

            _qd.A(FreeTicketManager.d);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Shares the handler FreeTicketManager.d with BuyTroop. P is "CID,num".
        /// </summary>
        public static void BuyTroops(int _CID, int _num)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "shop";
            _qd.aji = "buyTroops";
            _qd.P = _CID.ToString() + "," + _num.ToString();

            _qd.A(FreeTicketManager.d);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Uses fixed values for the summon. The BabySummonConfig.Ins.A(3) lookup does not feed
        /// into the request.
        /// </summary>
        public static void SummonTroopsDefault()
        {
            ConfigItemBase _cl = BabySummonConfig.Ins.A(3);

            int _pid = NetworkManager.Ins.a();
            ServerRequest _qd = new ServerRequest();
            _qd.id = _pid;

            _qd.M = "shop";
            _qd.aji = "summonTroops";
            // The concatenation yields the fixed text "3,1,0". The reply goes to
            // FreeTicketManager.E.
            _qd.P = 3.ToString() + "," + "1" + "," + 0;

            _qd.A(FreeTicketManager.E);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is "type,num", for example 3 and 10 give "3,10". The reply goes to the instance method
        /// FreeTicketManager.Ins.A.
        /// </summary>
        public static void SummonHero(int _type, int _num)     // _type 1是 神秘商店 3是宝石召唤
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "shop";
            _qd.aji = "summon";
            _qd.P = _type.ToString() + "," + _num.ToString();     // 正式版时为1 ， "1"

            _qd.A(FreeTicketManager.Ins.A);

            NetworkManager.Ins.A(_qd);

        }


        #endregion //召唤

        #region //阵容

        /// <summary>
        /// P is the string returned by _troop.A(), so _troop must be non-null.
        /// </summary>
        public static void SetTroopSuming(HeroData _troop)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "troop";
            _qd.aji = "setSuming";
            _qd.P = _troop.A();
            _qd.A(BabyPackManager.HandleNoOpCallbackA);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// The uuid is used as P directly.
        /// </summary>
        public static void DismemberHero(string _uuid)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "hero";
            _qd.aji = "dismember";
            _qd.P = _uuid;
            _qd.A(BabyPackManager.HandleSacrificeCallback);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends the hero uuid followed by the material uuids joined with "_".
        /// </summary>
        public static void QualityUpHeroWithMaterials(string _uuid, List<string> _list)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "hero";
            _qd.aji = "qualityUp";

            // The separator "_" is placed only between elements. For example ["a","b","c"] gives
            // "a_b_c" and P = "uuid,a_b_c".
            string _str = "_";
            string _link_str = string.Empty;
            for (int i = 0; i < _list.Count; i++)
            {
                _link_str += _list[i].ToString();
                // The i < Count - 1 test keeps a separator off the end. The i >= 0 part always
                // holds inside this loop.
                if (i >= 0 && i < _list.Count - 1)
                {
                    _link_str += _str;
                }
            }

            // An empty list, or a single empty string, leaves P as the uuid alone. Two empty
            // strings still produce "_", so P becomes "uuid,_". A null list or a null element
            // throws.
            if (_link_str.Length > 0)
                _qd.P = _uuid + "," + _link_str;
            else
                _qd.P = _uuid;

            _qd.A(BabyPackManager.HandleUpgradeCallback);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends the troop's numeric id, with 0 standing for the player's own troop.
        /// </summary>
        public static void QualityUpTroop(HeroData _troop)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "troop";
            _qd.aji = "qualityUp";

            // The conversion runs before the theMe check, so a real_id that Convert.ToInt32
            // rejects throws even for the player's own troop.
            int _real_id = Convert.ToInt32(_troop.prop.real_id);

            // When _troop equals PlayerManager.Ins.theMe, P is "0" instead of the converted id.
            if (_troop == PlayerManager.Ins.theMe)
            {
                _real_id = 0;
            }

            _qd.P = _real_id.ToString();
            _qd.A(BabyPackManager.HandleQualityUpCallback);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends no P. The reply goes to BabyPackManager.HandleBuyCallback.
        /// </summary>
        public static void ExtendHeroLimit()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "hero";
            _qd.aji = "extendMaxCount";
            _qd.A(BabyPackManager.HandleBuyCallback);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is the result of _troop.e() as text.
        /// </summary>
        public static void StarUpTroop(HeroData _troop)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "troop";
            _qd.aji = "starUp";
            _qd.P = _troop.e().ToString();
            _qd.A(BabyPackManager.HandleStarUpCallback);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Uses the same P as StarUpTroop, with aji "activate" and handler HandleExchangeCallback.
        /// </summary>
        public static void ActivateTroop(HeroData _troop)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "troop";
            _qd.aji = "activate";
            _qd.P = _troop.e().ToString();
            _qd.A(BabyPackManager.HandleExchangeCallback);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends the team layout with aji "setTeam".
        /// </summary>
        public static void SetTroopTeam(HeroData _troop, int _type)       // 替换，交换
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "troop";
            _qd.aji = "setTeam";
            // The whole payload comes from TeamManager.Instance.SerializeTeams(), so that state
            // must already hold the change before this call.
            string troop_str = TeamManager.Instance.SerializeTeams();
            _qd.P = troop_str;

            _qd.A(BabyPackManager.HandleBabyCallback);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Same M, aji and payload as SetTroopTeam. Only the handler, HandleBabyLevelCallback,
        /// differs.
        /// </summary>
        public static void AssignTroopTeam(HeroData _troop, int _type)       // 替换，交换
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "troop";
            _qd.aji = "setTeam";
            string troop_str = TeamManager.Instance.SerializeTeams();
            _qd.P = troop_str;

            _qd.A(BabyPackManager.HandleBabyLevelCallback);

            NetworkManager.Ins.A(_qd);
        }


        #endregion //阵容

        #region //法宝系统

        // 穿戴
        public static void EquipHallow(int _type, EquipData _info)
        {
            // P is "type,uuid", for example 2 and "e5" give "2,e5".
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "hallow";
            _qd.aji = "equip";
            _qd.P = _type.ToString() + "," + _info.uuid;
            _qd.A(HeraldryEquipManager.HandleHallowCallback);

            NetworkManager.Ins.A(_qd);
        }

        // 脱下
        public static void UnequipHallow(int _type, EquipData _info)
        {
            // Same payload layout as EquipHallow, with aji "unequip" and the reply going to
            // HandleSlotCallback.
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "hallow";
            _qd.aji = "unequip";
            _qd.P = _type.ToString() + "," + _info.uuid;
            _qd.A(HeraldryEquipManager.HandleSlotCallback);

            NetworkManager.Ins.A(_qd);
        }

        // 升级
        public static void LevelUpHallow(EquipData _info)
        {
            // P is the uuid alone. The reply goes to HeraldryEquipManager.HandleUpgradeCallback.
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "hallow";
            _qd.aji = "lvlUp";
            _qd.P = _info.uuid;
            _qd.A(HeraldryEquipManager.HandleUpgradeCallback);

            NetworkManager.Ins.A(_qd);
        }

        // 交换
        public static void ExchangeHallow(int _id1, int _id2)
        {
            // P is "id1,id2", for example 3 and 8 give "3,8".
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "hallow";
            _qd.aji = "exchange";
            _qd.P = _id1.ToString() + "," + _id2.ToString();
            _qd.A(HeraldryEquipManager.HandleResolveCallback);

            NetworkManager.Ins.A(_qd);
        }
        #endregion //法宝系统

        #region 竞技
        /// <summary>
        /// InitBattlefield and ReloadBattlefield send identical requests and differ only in
        /// handler. The global:: prefix makes Battle resolve from the root namespace.
        /// </summary>
        public static void InitBattlefield()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "battlefield";
            _qd.aji = "init";
            // The reply goes to HandleBattleInit, where ReloadBattlefield uses
            // HandleBattleRefresh.
            _qd.A(global::Battle.BattleManager.HandleBattleInit);

            NetworkManager.Ins.A(_qd);
        }

        public static void ExchangeBattlefieldItem(int _id1, int _id2)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "battlefield";
            _qd.aji = "exchange";
            _qd.P = _id1.ToString() + "," + _id2.ToString();
            _qd.A(global::Battle.BattleManager.HandleBattleEmpty);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// MatchBattlefield and MatchBattlefieldRanked both send aji "match" with no P. The first
        /// reply goes to HandleNextBattle and the second to HandleNextBattleTwo.
        /// </summary>
        public static void MatchBattlefield()      // 玩家状态
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "battlefield";
            _qd.aji = "match";
            _qd.A(global::Battle.BattleManager.HandleNextBattle);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends no P. The reply goes to HandleSkipResult.
        /// </summary>
        public static void QuickStartBattlefield()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "battlefield";
            _qd.aji = "quickStart";
            _qd.A(global::Battle.BattleManager.HandleSkipResult);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Same request as MatchBattlefield, with the reply going to HandleNextBattleTwo.
        /// </summary>
        public static void MatchBattlefieldRanked()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "battlefield";
            _qd.aji = "match";
            _qd.A(global::Battle.BattleManager.HandleNextBattleTwo);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is "userId,uuid", for example "77,3", and E uses prefix "5*".
        /// </summary>
        public static void StartBattlefieldBattle(int _userId, int _uuid)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "battlefield";
            _qd.aji = "battleStart";
            _qd.P = _userId.ToString() + "," + _uuid.ToString();
            _qd.E = "5*" + ClientSigner.Ins.B();

            _qd.A(global::Battle.BattleManager.HandleBattleStart);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Same P layout as StartBattlefieldBattle. E uses prefix "6*" and sendTimes is reset to 0.
        /// </summary>
        public static void FinishBattlefieldBattle(int _userId, int _uuid)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "battlefield";
            _qd.aji = "battleOver";
            _qd.P = _userId.ToString() + "," + _uuid.ToString();
            _qd.E = "6*" + ClientSigner.Ins.B();
            _qd.sendTimes = 0;
            _qd.A(global::Battle.BattleManager.HandleBattleOver);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Repeats the battlefield "init" request and sends the reply to HandleBattleRefresh.
        /// </summary>
        public static void ReloadBattlefield()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "battlefield";
            _qd.aji = "init";
            _qd.A(global::Battle.BattleManager.HandleBattleRefresh);

            NetworkManager.Ins.A(_qd);
        }
        #endregion //竞技

        #region //除暴

        /// <summary>
        /// Sends M "trial" with aji "init" and no P. The reply goes to TrialManager.D.
        /// </summary>
        public static void InitTrial()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "trial";
            _qd.aji = "init";
            _qd.A(TrialManager.D);

            NetworkManager.Ins.A(_qd);

        }

        /// <summary>
        /// P is the area id. The reply goes to TrialManager.d.
        /// </summary>
        public static void StartTrial(int _areaid)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "trial";
            _qd.aji = "start";
            _qd.P = _areaid.ToString();

            _qd.A(TrialManager.d);

            NetworkManager.Ins.A(_qd);

        }

        /// <summary>
        /// P is "areaid,wave", for example "2,3".
        /// </summary>
        public static void FinishTrialWave(int _areaid, int _wave)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "trial";
            _qd.aji = "waveOver";
            _qd.P = _areaid.ToString() + "," + _wave.ToString();

            _qd.A(TrialManager.E);

            NetworkManager.Ins.A(_qd);

        }

        /// <summary>
        /// P is "areaid,waveCount,combo", for example 2, 5 and 30 give "2,5,30".
        /// </summary>
        public static void EndTrial(int _areaid, int _waveCount, int _combo)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "trial";
            _qd.aji = "over";
            _qd.P = _areaid.ToString() + "," + _waveCount.ToString() + "," + _combo.ToString();

            _qd.A(TrialManager.e);

            NetworkManager.Ins.A(_qd);

        }

        /// <summary>
        /// P is "areaid,waveCount", and E uses prefix "7*".
        /// </summary>
        public static void StartTrialBoss(int _areaid, int _waveCount)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "trial";
            _qd.aji = "startSB";
            _qd.P = _areaid.ToString() + "," + _waveCount.ToString();
            _qd.E = "7*" + ClientSigner.Ins.B();

            _qd.A(TrialManager.F);

            NetworkManager.Ins.A(_qd);

        }

        /// <summary>
        /// Four fields, for example 2, 5, 30 and 1 give "2,5,30,1". E uses prefix "8*" and
        /// sendTimes is reset to 0.
        /// </summary>
        public static void FinishTrialBoss(int _areaid, int _waveCount, int _combo, int _result)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "trial";
            _qd.aji = "overSB";
            _qd.P = _areaid.ToString() + "," + _waveCount.ToString() + "," + _combo.ToString() + "," + _result.ToString();
            _qd.E = "8*" + ClientSigner.Ins.B();
            _qd.sendTimes = 0;
            _qd.A(TrialManager.f);

            NetworkManager.Ins.A(_qd);

        }
        #endregion //除暴

        #region //邮件
        // 邮箱信息
        public static void RequestMailBox(int _time, int _page, int _num)
        {
            // P is "time,page,num", for example 0, 1 and 20 give "0,1,20".
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "mail";
            _qd.aji = "mailBox";
            _qd.P = _time.ToString() + "," + _page.ToString() + "," + _num.ToString();
            _qd.A(DataLoader.b);

            NetworkManager.Ins.A(_qd);
        }

        // 领取附件
        public static void ReceiveMailReward(int _id)
        {
            // P is the mail id. The reply goes to DataLoader.C.
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "mail";
            _qd.aji = "receiveReward";
            _qd.P = _id.ToString();
            _qd.A(DataLoader.C);

            NetworkManager.Ins.A(_qd);

        }

        // 发送消息
        public static void SendMail(int _id, string _str)
        {
            // Sends the message text to the player with the given id.
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "mail";
            _qd.aji = "sendMail";
            // The text is appended unescaped after the id, so "hi, there" to 5 gives "5,hi, there"
            // with an extra comma-separated field.
            _qd.P = _id.ToString() + "," + _str;
            _qd.A(DataLoader.c);

            NetworkManager.Ins.A(_qd);
        }
        #endregion //邮件

        #region //工会
        /// <summary>
        /// Sends M "union" with aji "init" and no P. The reply goes to
        /// UnionManager.HandleInitResponse.
        /// </summary>
        public static void InitUnion()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "init";
            _qd.A(UnionManager.HandleInitResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is the union id. The reply goes to HandleSearchResponse.
        /// </summary>
        public static void FindUnion(int _iUnionID)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "find";
            _qd.P = _iUnionID.ToString();
            _qd.A(UnionManager.HandleSearchResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends no P. The reply goes to HandleJoinUnionResponse.
        /// </summary>
        public static void RandomUnions()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "randUnions";
            _qd.A(UnionManager.HandleJoinUnionResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Reads unionInfo.condition, so both unionInfo and its condition must be non-null.
        /// </summary>
        public static void CreateUnion(UnionInfo unionInfo)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "create";
            // Five fields in order: name, icon_id, condition.condition, condition.param and
            // declaration. For example "Red", 2, 1, 10 and "hi" give "Red,2,1,10,hi". Commas in
            // the name or declaration add fields.
            _qd.P = unionInfo.name + "," + unionInfo.icon_id.ToString() + "," + unionInfo.condition.condition.ToString() + "," + unionInfo.condition.param + "," + unionInfo.declaration;
            _qd.A(UnionManager.HandleCreateUnionResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is "UnionID,condition,param", for example 9, 1 and 10 give "9,1,10".
        /// </summary>
        public static void ModifyUnionCondition(int _UnionID, UnionCondition _modify)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "modify";
            _qd.P = _UnionID.ToString() + "," + _modify.condition.ToString() + "," + _modify.param.ToString();
            _qd.A(UnionManager.HandleSettingsChangedResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// The notice text is used as P directly.
        /// </summary>
        public static void UpdateUnionNotice(string _notice)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "updateNotice";
            _qd.P = _notice;
            _qd.A(UnionManager.HandleChangeWordResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is set before aji here. The order of these assignments has no effect on the request.
        /// </summary>
        public static void KickUnionMember(int _iUserId)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.P = _iUserId.ToString();
            _qd.aji = "kickout";
            _qd.A(UnionManager.HandleKickResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is "userID,position", for example 77 and 1 give "77,1".
        /// </summary>
        public static void AppointUnionMember(int _iUserID, int _iPosition)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "appoint";
            _qd.P = _iUserID.ToString() + "," + _iPosition.ToString();    // 0 普通 ，1 核心 ， 2 会长
            _qd.A(UnionManager.HandleSetResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is the union id. The reply goes to HandleApplyJoinResponse.
        /// </summary>
        public static void JoinUnion(int _iUnionID)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "join";
            _qd.P = _iUnionID.ToString();
            _qd.A(UnionManager.HandleApplyJoinResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is the union id. The reply goes to HandleChoseMemberResponse.
        /// </summary>
        public static void WorshipUnion(int _iUnionID)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "worship";
            _qd.P = _iUnionID.ToString();
            _qd.A(UnionManager.HandleChoseMemberResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends no P. The reply goes to HandleQuitResponse.
        /// </summary>
        public static void QuitUnion()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "quit";
            _qd.A(UnionManager.HandleQuitResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends no P. The reply goes to HandleAddFubenTimeResponse.
        /// </summary>
        public static void AddUnionBattleCount()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "addBattleCount";
            _qd.A(UnionManager.HandleAddFubenTimeResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends no P. The reply goes to HandleManageMemberResponse.
        /// </summary>
        public static void RequestUnionMembers()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "members";
            _qd.A(UnionManager.HandleManageMemberResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sets no P, so only aji and E carry the request. E uses prefix "11*".
        /// </summary>
        public static void StartUnionBattle(int _userId)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "battleStart";
            _qd.E = "11*" + ClientSigner.Ins.B();
            _qd.A(UnionManager.HandleEnterBossFightResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is "uuid,result", for example "3,1", and E uses prefix "12*". sendTimes is left as it
        /// is, while FinishMapFight, FinishArenaBattle, FinishBattlefieldBattle and FinishTrialBoss
        /// set it to 0.
        /// </summary>
        public static void FinishUnionBattle(int _userId, int _result, int _uuid)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "battleOver";
            _qd.P = _uuid.ToString() + "," + _result.ToString();
            _qd.E = "12*" + ClientSigner.Ins.B();
            _qd.A(UnionManager.HandleRewardResponse);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends no P. The reply goes to HandleGetLikeResponse.
        /// </summary>
        public static void ClaimUnionWorshipReward()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "union";
            _qd.aji = "claimWorshipReward";
            _qd.A(UnionManager.HandleGetLikeResponse);

            NetworkManager.Ins.A(_qd);
        }
        #endregion //工会

        #region //远征
        /// <summary>
        /// M is "Expedition" with a capital letter. The reply goes to
        /// BabyPackManager.HandleNoOpCallbackB.
        /// </summary>
        public static void InitExpedition()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "Expedition";
            _qd.aji = "init";
            _qd.A(BabyPackManager.HandleNoOpCallbackB);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Sends no P. The reply goes to YuanzhenManager.Ins.CB_s_shuaxin, so YuanzhenManager.Ins
        /// must exist.
        /// </summary>
        public static void RefreshExpedition()
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "Expedition";
            _qd.aji = "refresh";
            _qd.A(YuanzhenManager.Ins.CB_s_shuaxin);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is "uid,type", for example "40,0".
        /// </summary>
        public static void StartExpedition(int _uid, int _type)      // 0 ,1 
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "Expedition";
            _qd.aji = "start";
            _qd.P = _uid.ToString() + "," + _type.ToString();
            _qd.A(YuanzhenManager.Ins.CB_tiaozhan);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// Reports an expedition result with the remaining HP of both unit lists.
        /// </summary>
        public static void FinishExpedition(int _userID, List<PkTroopUnit> _skillMe, List<PkTroopUnit> _skillFriend, int _rate, int _rank)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "Expedition";
            _qd.aji = "over";
            // P starts as "userID,rate," with a trailing comma, ready for the first unit list.
            _qd.P = _userID.ToString() + "," + _rate.ToString() + ",";
            int i = 0;
            int _hp = 0;
            string _stmp = string.Empty;

            // Each unit is written as "Realid_hp", and units are joined by ";" with no separator
            // after the last one.
            for (i = 0; i < _skillMe.Count; i++)
            {
                // Hp is cast to int before it is formatted.
                _hp = (int)_skillMe[i].Hp;
                _stmp = _skillMe[i].Realid.ToString() + "_" + _hp.ToString();
                _qd.P += _stmp;
                if (i < _skillMe.Count - 1)
                {
                    _qd.P += ";";
                }
            }
            // This comma always separates the two lists, so an empty list still leaves its field
            // in place.
            _qd.P += ",";

            // The friend list uses the same "Realid_hp;..." format as the player's own list.
            for (i = 0; i < _skillFriend.Count; i++)
            {
                _hp = (int)_skillFriend[i].Hp;
                _stmp = _skillFriend[i].Realid.ToString() + "_" + _hp.ToString();
                _qd.P += _stmp;
                if (i < _skillFriend.Count - 1)
                {
                    _qd.P += ";";
                }
            }
            // For example user 8, rate 3, own units (101, 500) and (102, 0), friend unit (201,
            // 120) and rank 2 give "8,3,101_500;102_0,201_120,2". An empty friend list gives
            // "8,3,101_500;102_0,,2".
            _qd.P += "," + _rank.ToString();
            _qd.A(YuanzhenManager.Ins.A);

            NetworkManager.Ins.A(_qd);
        }

        /// <summary>
        /// P is the rank. The reply goes to YuanzhenManager.Ins.NotifyCallback.
        /// </summary>
        public static void ClaimExpeditionReward(int _rank)
        {
            ServerRequest _qd = new ServerRequest();
            _qd.id = NetworkManager.Ins.a();

            _qd.M = "Expedition";
            _qd.aji = "getReward";
            _qd.P = _rank.ToString();
            _qd.A(YuanzhenManager.Ins.NotifyCallback);

            NetworkManager.Ins.A(_qd);
        }
        #endregion //远征
    }
}
