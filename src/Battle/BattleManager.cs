/*
 * Drives the battlefield mode through a lazily created singleton. Request methods show the loading
 * indicator and send a server call, and the static Handle* callbacks forward replies to the On*
 * handlers. Most handlers stop loading, parse the reply dictionary into battleInfo,
 * pipeiBattleInfo, fightResult, timeInfo and list_rank, and then dispatch a GameEvents notice.
 * Before a fight, PrepareFight snapshots the player's units and scales their stats; opponents are
 * scaled by battle_modify and by the win streak when parsed. Skip results are stored in SkipRwds
 * and stepped through by SkipRewardStep, while SkipObject and QS_PK_OBJ receive SendMessage calls
 * named by Fun_String and PkCallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using App.GameFlags;
using App.ServerConfig;
using Equipment;
using App.Inventory;
using App.Babies;
using BattleModel;
using Attributes;
 

namespace Battle
{
    public class FightRecord
    {
        public int fightResult = 0;
        public int fighttarget = 0;
        public string Name;
    };
    public class OpponentBrief
    {
        public int fighttarget = 0;
        public string Name;
        public int Level;
    }
    public class BattleManager
    {
        static BattleManager instance;
        /// <summary>
        /// Creates the single instance on first read; every static Handle* callback goes through
        /// it.
        /// </summary>
        public static BattleManager Instance { get { if (instance == null) { instance = new BattleManager(); } return instance; } }

        public float lastUpdateRankTime = 0;//最后刷新排行时间
        public List<UnitSnapshot> list_unit = new List<UnitSnapshot>();

        /// <summary>
        /// Current win streak, taken from the reply's "win" field by ParseBattleData.
        /// ApplyWinScaling uses it to scale opponents.
        /// </summary>
        public int curWinTimes = 0;
        public int battleRs = 0;
        public int continueBattle = 0;//继续战斗状态(0,1)
        /// <summary>
        /// Read by LevelConfigRegistry.GetComboRemain as the cycle length for combo rewards.
        /// </summary>
        public int comboRewardFrequency = 0;
        /// <summary>
        /// Per-win growth factor for opponent stats, read from "enemyModify" in OnBattleInit.
        /// </summary>
        public float enemyModify;

        /// <summary>
        /// Life multiplier applied to the player's babies in ApplyBattleModify and to the opponent
        /// in ParseOpponent; with the default 2, life 150 becomes 300.
        /// </summary>
        public float battle_modify = 2f;
        public bool is_init = false;
        /// <summary>
        /// PrepareFight sets this to the flag parsed from the start request.
        /// </summary>
        public int is_full_fight = 0;//是否是满血战斗
        public int skip_time = 0;
        public int zuori_combo_times = 0;
        /// <summary>
        /// Receives the PkCallback message carrying a js_map_over after each battle end, but only
        /// when both this object and PkCallback are set.
        /// </summary>
        public GameObject QS_PK_OBJ;

        /// <summary>
        /// Receives the Fun_String message from SkipRewardStep and OnSkipResult.
        /// </summary>
        public GameObject SkipObject;

        public BattleResult fightResult = new BattleResult();
        public BattleInfo2 battleInfo = new BattleInfo2();

        public FightResult pipeiBattleInfo = new FightResult();

        public SkipRewardInfo SkipRwds = new SkipRewardInfo();
        /// <summary>
        /// Holds the multipliers that ApplyModifiers uses for a full-power fight.
        /// </summary>
        private bg fullFightModify = new bg();

        public WorldTimeInfo timeInfo = new WorldTimeInfo();

        public List<RankBoard> list_rank = new List<RankBoard>();
        public int one_times_need_cor = 1;
        public string PkCallback = String.Empty;

        public string Fun_String = String.Empty;

        /// <summary>
        /// Clearing is_init makes the next EnterBattle send a fresh init request instead of reusing
        /// cached data.
        /// </summary>
        public void ResetBattleState() {
            is_init = false;
            list_rank.Clear();
        }
        public int GetRankCapacity() {
            return 20;
        }

        public void LogSeparator(int k) {
            Debug.LogError("=======");
        }

        /// <summary>
        /// Subscribes LogSeparator to BATTLE_INIT and then dispatches once with 0, so the separator
        /// is logged right away and again on each later BATTLE_INIT.
        /// </summary>
        public void RegisterBattleInit() {
            EventDispatcher<int>.Subscribe(GameEvents.BATTLE_INIT, LogSeparator);
            EventDispatcher<int>.Dispatch(GameEvents.BATTLE_INIT, 0);
        }

        /// <summary>
        /// Maps the player's level to its LevelRange, then maps the range's pk_scene_id to a
        /// BattleInfo. The level must fall inside a configured range, because GetLevelConfig
        /// returns null otherwise and info is dereferenced.
        /// </summary>
        public BattleInfo GetBattleField() {
            int lvl = PlayerManager.Ins.theMe.lvl;
            LevelRange info = LevelConfigRegistry.Instance.GetLevelConfig(lvl);
            BattleInfo sceneInfo = BattleMapDb.Ins.A(info.pk_scene_id);
            return sceneInfo;
        }

        /// <summary>
        /// The cost grows linearly with the flag count. For example, baseValue 10, delta 5 and
        /// battlefieldSuperAtk 2 give 10 + 5 * 2 = 20. ParseBattleData stores the result as
        /// quanlitiaozhanXiaohao.
        /// </summary>
        public int GetSuperAtkBonus() {
            int battlefieldSuperAtk = FeatureFlags.Ins.battlefieldSuperAtk;
            ShopConfig png = ConfigHub.Ins.a(7) as ShopConfig;
            int needQuanli2 = (png.battlefieldSuperAtk.baseValue + (png.battlefieldSuperAtk.delta * battlefieldSuperAtk));
            return needQuanli2;
        }
        /// <summary>
        /// Drops only the combo reward; curReward stays.
        /// </summary>
        public void ClearReward() {
            fightResult.reward = null;
        }
        /// <summary>
        /// Advances the skip reward display by one step per call. The main reward rwd is cleared
        /// first; once it is null, each later call removes the head of combos and the head of
        /// liansheng together. With one rwd and two combos, calls one to three clear rwd, then
        /// combo one, then combo two. SkipObject is sent Fun_String after every step and must be
        /// assigned before this runs.
        /// </summary>
        public void SkipRewardStep() {
            if (SkipRwds != null && SkipRwds.rwd != null) {
                SkipRwds.rwd = null;
            } else if (SkipRwds != null && SkipRwds.rwd == null) {
                if (SkipRwds.combos.Count > 0 && SkipRwds.combos[0] != null) {
                    SkipRwds.combos.RemoveAt(0);
                }
                if (SkipRwds.liansheng.Count > 0 && SkipRwds.liansheng[0] != null) {
                    SkipRwds.liansheng.RemoveAt(0);
                }
            }
            SkipObject.SendMessage(Fun_String);
        }

        /// <summary>
        /// Scales the life of every non-null entry in the baby pack list. It multiplies the current
        /// value, so calls compound: with the default factor, life 100 becomes 200 and then 400.
        /// </summary>
        public void ApplyBattleModify() {
            List<HeroData> list_monsters = BabyPackManager.Ins.LoadBabyList() as List<HeroData>;
            for (int i = list_monsters.Count, j = 0; j < i; j++) {
                HeroData obj = list_monsters[j];
                if (obj == null) { continue; }
                obj.prop.life *= battle_modify;
            }
        }

        /// <summary>
        /// Applies the fullFightModify multipliers to each baby in the pack; PrepareFight calls it
        /// only when the fight flag is 1.
        /// </summary>
        public void ApplyModifiers() {
            List<HeroData> list_monsters = BabyPackManager.Ins.LoadBabyList() as List<HeroData>;
            for (int i = list_monsters.Count, j = 0; j < i; j++) {
                HeroData obj = list_monsters[j];
                obj.prop.life *= fullFightModify.lifeModify;
                obj.prop.phyDefense *= fullFightModify.normaiDefanseModify;
                obj.prop.magicDefense *= fullFightModify.magicDefanseModify;
                obj.prop.normalAttack *= fullFightModify.normaiDefanseModify;
            }
        }

        /// <summary>
        /// Records life, both defenses and normal attack for the main role and then for each active
        /// fighting baby, keyed by uuid, so RestoreUnitSnapshots can write them back. Clearing
        /// first keeps a single snapshot set. PrepareFight runs this before any multiplier, so the
        /// saved values are unscaled.
        /// </summary>
        private void SaveUnitSnapshots() {
            list_unit.Clear();
            MainRole th_hero = PlayerManager.Ins.theMe as MainRole;
            UnitSnapshot pus = new UnitSnapshot();
            pus.uid = th_hero.uuid;
            pus.life = th_hero.prop.life;
            pus.phyDefense = th_hero.prop.phyDefense;
            pus.magicDefense = th_hero.prop.magicDefense;
            pus.normalAttack = th_hero.prop.normalAttack;
            list_unit.Add(pus);

            List<HeroData> list_baby = BabyPackManager.Ins.GetActiveFightBabies();
            for (int i = list_baby.Count, j = 0; j < i; j++) {
                HeroData obj = list_baby[j];
                pus = new UnitSnapshot();
                pus.uid = obj.uuid;
                pus.life = obj.prop.life;
                pus.phyDefense = obj.prop.phyDefense;
                pus.magicDefense = obj.prop.magicDefense;
                pus.normalAttack = obj.prop.normalAttack;
                list_unit.Add(pus);
            }
        }

        /// <summary>
        /// Writes each snapshot back by uuid. The main role is matched directly; otherwise the
        /// current active fight babies are searched. A uuid with no match is logged and skipped, so
        /// a baby that is no longer active is not restored.
        /// </summary>
        private void RestoreUnitSnapshots() {
            MainRole th_hero = PlayerManager.Ins.theMe as MainRole;
            for (int i = list_unit.Count, j = 0; j < i; j++) {
                HeroData find = null;
                UnitSnapshot pus = list_unit[j] as UnitSnapshot;
                string uuid = pus.uid;
                if (uuid == th_hero.uuid) {
                    find = th_hero;
                } else {
                    List<HeroData> list_baby = BabyPackManager.Ins.GetActiveFightBabies();
                    for (int k = list_baby.Count, l = 0; l < k; l++) {
                        HeroData obj = list_baby[l];
                        if (obj.uuid == uuid) {
                            find = obj;
                            break;
                        }
                    }
                }
                if (find != null) {
                    find.prop.life = pus.life;
                    find.prop.phyDefense = pus.phyDefense;
                    find.prop.magicDefense = pus.magicDefense;
                    find.prop.normalAttack = pus.normalAttack;
                } else {
                    Debug.LogError("恢复玩家角色数据错误: " + uuid);
                }
            }
        }

        /// <summary>
        /// Passes the heraldry equipment list to A, first on the main role and then on each
        /// non-null team role.
        /// </summary>
        public void RefreshEquips() {
            ((HeroData)PlayerManager.Ins.theMe).A(HeraldryEquipManager.Instance.list_equips);

            List<HeroData> list_GGPet = TeamManager.Instance.GetTeamRoles() as List<HeroData>;
            for (int i = list_GGPet.Count, j = 0; j < i; j++) {
                HeroData obj = list_GGPet[j];
                if (obj != null) {
                    obj.A(HeraldryEquipManager.Instance.list_equips);
                }
            }
        }

        /// <summary>
        /// The order of steps matters: snapshots are taken before RefreshEquips and the multipliers
        /// change stats, and ApplyModifiers stacks on top of the battle_modify life boost. With
        /// full_fight 1, battle_modify 2 and lifeModify 1.5, a baby with life 100 ends at 300.
        /// </summary>
        private void PrepareFight(int full_fight) {
            SaveUnitSnapshots();
            RefreshEquips();
            ApplyBattleModify();
            if (full_fight == 1) {
                ApplyModifiers();
            }
            is_full_fight = full_fight;
        }

        /// <summary>
        /// Re-runs RefreshEquips at battle end; it does not apply the saved snapshots.
        /// </summary>
        private void RestoreEquips() {
            RefreshEquips();
        }

        /// <summary>
        /// Multiplies five stats by 1 + enemyModify * curWinTimes. With enemyModify 0.1 and 3 wins
        /// the factor is 1.3; with no wins it is 1 and stats are unchanged.
        /// </summary>
        private void ApplyWinScaling(List<HeroData> list_monsters) {
            int win_times = curWinTimes;
            float win_1p = enemyModify * win_times;
            float result2 = 1.0f + win_1p;
            for (int i = list_monsters.Count, j = 0; j < i; j++) {
                HeroData obj = list_monsters[j];
                obj.prop.normalAttack *= result2;
                obj.prop.life *= result2;
                obj.prop.skillAttack *= result2;
                obj.prop.phyDefense *= result2;
                obj.prop.magicDefense *= result2;
            }
        }

        /// <summary>
        /// Builds the opponent from the reply dictionary, which needs a "hero" list; that list is
        /// passed to A. Next, the life of the main unit and of each baby is multiplied by
        /// battle_modify. Last, the list returned by B() goes through ApplyWinScaling.
        /// </summary>
        public WorldPlayer ParseOpponent(object data) {
            IDictionary obj = data as IDictionary;
            WorldPlayer th_opponent = ServerSyncHandlers.ParseWorldPlayer(data);
            List<object> obj2 = obj["hero"] as List<object>;
            th_opponent.A(obj2);

            th_opponent.player.prop.life *= battle_modify;
            for (int i = 0; i < th_opponent.list_baby.Count; i++) {
                HeroData hero = th_opponent.list_baby[i];
                hero.prop.life *= battle_modify;
            }
            ApplyWinScaling(th_opponent.B());
            return th_opponent;
        }

        /// <summary>
        /// Rebuilds list_rank from a list of areas, with one RankBoard per area whose id comes from
        /// "area". Each entry's rank is its position, so the first entry is rank 1. The ToInt16
        /// conversions throw OverflowException for values outside -32768 to 32767; world_id uses
        /// ToInt32.
        /// </summary>
        public void ParseRankList(object data) {
            list_rank.Clear();
            List<object> areas = data as List<object>;
            for (int i = areas.Count, j = 0; j < i; j++) {
                IDictionary obj_rd = areas[j] as IDictionary;
                int area = System.Convert.ToInt16(obj_rd["area"]);
                List<object> obj_ranks = obj_rd["ranks"] as List<object>;
                int BattleRankCount = obj_ranks.Count;
                RankBoard ppp = new RankBoard();
                ppp.id = area;
                for (int k = 0; k < BattleRankCount; k++) {
                    IDictionary obj = obj_ranks[k] as IDictionary;
                    int win = System.Convert.ToInt16(obj["win"]);
                    int lvl = System.Convert.ToInt16(obj["lv"]);
                    int qlty = System.Convert.ToInt16(obj["qlt"]);
                    string name = System.Convert.ToString(obj["name"]);
                    int world_id = System.Convert.ToInt32(obj["world_id"]);

                    RankEntry R = new RankEntry();
                    R.mingci = k + 1;
                    R.pingzhi = qlty;
                    R.dengji = lvl;
                    R.lianshengcishu = win;
                    R.wanjiaMing = name;
                    R.world_uuid = world_id;

                    ppp.list_rank.Add(R);
                }
                list_rank.Add(ppp);
            }
        }

        /// <summary>
        /// Returns the first board whose id equals GID; when none matches, it logs and returns
        /// null.
        /// </summary>
        public List<RankEntry> GetRankList(int GID) {
            for (int i = list_rank.Count, j = 0; j < i; j++) {
                RankBoard p = list_rank[j];
                if (p.id == GID) {
                    return p.list_rank;
                }
            }
            Debug.LogError("排行榜信息未拿到：  " + GID);
            return null;
        }

        /// <summary>
        /// Listeners of BATTLE_RANK_REFLAH are notified even when the lookup returns null.
        /// </summary>
        public void SetRankList(int i) {
            List<RankEntry> ranks = GetRankList(i);
            battleInfo.dengjiPaiHangList = ranks;
            EventDispatcher<int>.Dispatch(GameEvents.BATTLE_RANK_REFLAH, 0);
        }

        /// <summary>
        /// If data is already initialised, re-dispatches BATTLE_INIT with 0 and skips the server.
        /// Otherwise it sends the init request and shows loading, which OnBattleInit stops. Always
        /// returns 0.
        /// </summary>
        public int EnterBattle() {
            if (is_init) {
                EventDispatcher<int>.Dispatch(GameEvents.BATTLE_INIT, 0);
                return 0;
            }
            RequestApi.InitBattlefield();
            Loading.Ins.StartLoading();
            return 0;
        }

        public int GetDefaultResult() {
            return 0;
        }
        public void ReloadBattle() {
            RequestApi.QuickStartBattlefield();
            Loading.Ins.StartLoading();
        }

        /// <summary>
        /// The return values of these request methods are fixed and carry no outcome; results
        /// arrive later through the Handle* callbacks.
        /// </summary>
        public int RequestNextBattle() {

            RequestApi.MatchBattlefield();
            Loading.Ins.StartLoading();
            return 1;

        }

        public int RequestSkipBattle() {
            RequestApi.MatchBattlefieldRanked();
            Loading.Ins.StartLoading();
            return 1;
        }

        public int NotifyNewData() {
            EventDispatcher<int>.Dispatch(GameEvents.BATTLE_NEW_DATA, 0);
            return 0;
        }

        public int RequestChallenge(int pass, int map) {
            Loading.Ins.StartLoading();
            RequestApi.StartBattlefieldBattle(pass, map);
            return 0;
        }

        public int RequestBuyTicket(int pass, int map) {
            Loading.Ins.StartLoading();
            RequestApi.FinishBattlefieldBattle(pass, map);
            return 0;
        }



        public int RequestLeave() {
            RequestApi.ReloadBattlefield();
            Loading.Ins.StartLoading();
            return 0;
        }

        /// <summary>
        /// Shared parser for init, refresh, battle-over and skip replies. It copies the streak,
        /// ticket and rank fields into battleInfo, then parses the opponent, the super-attack cost
        /// and the rank groups.
        /// </summary>
        void ParseBattleData(System.Collections.IDictionary data) {
            curWinTimes = System.Convert.ToInt32(data["win"]);
            battleInfo.lianshengshuDay = System.Convert.ToInt32(data["todayMaxWin"]);
            battleInfo.lianshengshuHist = System.Convert.ToInt32(data["historyMaxWin"]);
            battleInfo.zuorishenglishu = System.Convert.ToInt32(data["yesterdayMaxWin"]);
            int ticketMax = System.Convert.ToInt32(data["ticketMax"]);
            // A ticketMax of 0 keeps the previous zuidacishu instead of overwriting it.
            if (ticketMax != 0) {
                battleInfo.zuidacishu = ticketMax;
            }
            battleInfo.shengyucishu = System.Convert.ToInt32(data["ticket"]);
            int leftComboTimes = System.Convert.ToInt32(data["leftComboTimes"]);
            int rank = System.Convert.ToInt32(data["rank"]);
            battleInfo.dangqianpaiming = rank;

            ParseContinueState(data);

            // Set here so that ParseFightReward, which runs after this in OnBattleOver, tags the
            // combo reward with the updated streak.
            battleInfo.lianshengshuNow = curWinTimes;
            battleInfo.wanjiaMingzi = PlayerManager.Ins.theMe.nickName;
            battleInfo.wanjiaPingzhi = PlayerManager.Ins.theMe.prop.quality;

            //===============
            object obj3 = data["world_times"];
            IDictionary dic_world_times;
            // When world_times is null, timeInfo keeps its old values. UpdateOpenState runs only
            // after all three times are set.
            if (obj3 != null) {
                dic_world_times = data["world_times"] as IDictionary;
                timeInfo.curTime = System.Convert.ToInt32(dic_world_times["current"]);
                timeInfo.closeTime = System.Convert.ToInt32(dic_world_times["closing"]);
                timeInfo.reOpenTime = System.Convert.ToInt32(dic_world_times["reopening"]);
                timeInfo.UpdateOpenState();
            }


            //===============
            object objstr_rewards = data["rankGroup"];
            object objstr_hero = data["opponent"];

            // Each call parses and scales the opponent again, replacing thisFightPlayer with the
            // newly parsed one.
            WorldPlayer th_opponent = ParseOpponent(objstr_hero);
            this.pipeiBattleInfo.thisFightPlayer = th_opponent;
            this.pipeiBattleInfo.zhanci = curWinTimes;
            this.pipeiBattleInfo.shenyuzhanJiangli = leftComboTimes;
            /*========
             * 
             * 全力以赴消耗 
             * 
            ===================*/
            int xmaodian = GetSuperAtkBonus(); pipeiBattleInfo.quanlitiaozhanXiaohao = xmaodian;

            //================
            ParseRankList(objstr_rewards);
        }

        /// <summary>
        /// Any nonzero continueBattle counts as continuing.
        /// </summary>
        void ParseContinueState(System.Collections.IDictionary data) {

            continueBattle = System.Convert.ToInt32(data["continueBattle"]);
            if (continueBattle == 0) {
                battleInfo.jixuzhanchang = false;
            } else {
                battleInfo.jixuzhanchang = true;
            }
        }

        /// <summary>
        /// Stores the base reward in curReward. Only when combo times is nonzero does it also store
        /// a ComboReward, holding the single comboReward entry with id set to the current streak;
        /// with times 0, fightResult.reward becomes null.
        /// </summary>
        void ParseFightReward(IDictionary data) {
            object objstr_rewards = data["reward"];
            RewardBundle curReward = ServerSyncHandlers.ParseBattleResult(objstr_rewards);

            IDictionary obj2 = data["combo"] as IDictionary;
            int comboTimes = System.Convert.ToInt16(obj2["times"]);
            ComboReward cb = null;
            if (comboTimes != 0) {
                cb = new ComboReward();

                IDictionary packgege2 = obj2["reward"] as IDictionary;
                RewardBundle combo = ServerSyncHandlers.ParseBattleResult(packgege2["comboReward"]);
                cb.combo = combo;
                cb.id = battleInfo.lianshengshuNow;
            }
            fightResult.curReward = curReward;
            fightResult.reward = cb;
        }
        /// <summary>
        /// 跳过战场接受  及组合奖励走  数据统统数据
        /// </summary>
        /// <param name="data"></param>
        SkipRewardInfo ParseSkipRewards(System.Object data) { 
            // Unlike ParseFightReward, a skip reply carries combo times and comboReward as lists.
            // Both are copied in order into liansheng and combos, which SkipRewardStep later
            // consumes in step.
            SkipRewardInfo dData = new SkipRewardInfo();

            IDictionary m_rewards = data as IDictionary;
            // Runs first, so a skip also refreshes battleInfo, the opponent and the rank lists.
            ParseBattleData(m_rewards);
            object objstr_rewards = m_rewards["reward"];
            dData.rwd = ServerSyncHandlers.ParseBattleResult(objstr_rewards);

            //======
            IDictionary obj2 = m_rewards["combo"] as IDictionary;
            List<object> packgege2 = obj2["times"] as List<object>;
            for (int i = 0; i < packgege2.Count; i++) {
                string liansheng = System.Convert.ToString(packgege2[i]);
                dData.liansheng.Add(liansheng);
            }

            //==========================
            obj2 = obj2["reward"] as IDictionary;

            List<object> packgege3 = obj2["comboReward"] as List<object>;
            for (int i = packgege3.Count, j = 0; j < i; j++) {
                object obj = packgege3[j];
                RewardBundle combo = ServerSyncHandlers.ParseBattleResult(obj);
                dData.combos.Add(combo);
            }
            return dData;
        }
        #region Cs接口回调

        /// <summary>
        /// enemyModify must be read before ParseBattleData, because that call parses and scales the
        /// opponent with it. is_init becomes true only when r is 0, and BATTLE_INIT is dispatched
        /// with r either way.
        /// </summary>
        public void OnBattleInit(int r, System.Collections.IDictionary datas, ServerRequest req) {
            Loading.Ins.StopLoading();
            if (r == 0) {
                enemyModify = System.Convert.ToSingle(datas["enemyModify"]);
                ParseBattleData(datas);
                ParseContinueState(datas);
                battleInfo.dengjiList = LevelConfigRegistry.Instance.list_cfg;
            } else {
                Debug.LogError("战场初始化失败.....: " + r + "");
            }
            is_init = r == 0;
            EventDispatcher<int>.Dispatch(GameEvents.BATTLE_INIT, r);
        }

        public void OnBattleEmpty(int r, System.Collections.IDictionary datas, ServerRequest req) {
        }

        /// <summary>
        /// On success, marks the battle as continuing and dispatches BATTLE_SO_NEXT. On failure it
        /// only stops loading and dispatches no event.
        /// </summary>
        public void OnNextBattle(int r, System.Collections.IDictionary datas, ServerRequest req) {
            Loading.Ins.StopLoading();
            if (r == 0) {
                continueBattle = 1;
                battleInfo.jixuzhanchang = true;
                EventDispatcher<int>.Dispatch(GameEvents.BATTLE_SO_NEXT, r);
            }
        }

        /// <summary>
        /// Same as OnNextBattle except that it dispatches BATTLE_SO_NEXT_2.
        /// </summary>
        public void OnNextBattleTwo(int r, System.Collections.IDictionary datas, ServerRequest req) {
            Loading.Ins.StopLoading();
            if (r == 0) {
                continueBattle = 1;
                battleInfo.jixuzhanchang = true;
                EventDispatcher<int>.Dispatch(GameEvents.BATTLE_SO_NEXT_2, r);
            }
        }

        /// <summary>
        /// req.P must hold at least two comma-separated fields, the second being the full-fight
        /// flag; for "12,1", full_fight is 1 and ApplyModifiers runs. Codes 1, 2, 3 and 5 each show
        /// a notice by key, other failure codes show none, and BATTLE_START is dispatched for every
        /// r.
        /// </summary>
        public void OnBattleStart(int r, System.Collections.IDictionary datas, ServerRequest req) {
            Loading.Ins.StopLoading();
            if (r == 0) {
                string sCfg = req.P;
                string[] fCfg = sCfg.Split(new char[] { ',' });
                int full_fight = System.Int32.Parse(fCfg[1]);
                PrepareFight(full_fight);
            }
            else if (r == 1) {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT138", 0);
            }
            else if (r == 2) {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT139", 0);
            }
            else if (r == 3) {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("AC8", 0);
            }
            else if (r == 5) {
                NoticeMsg.Ins.CallNoticeMsg1Prefab("DT140", 0);
            }
            EventDispatcher<int>.Dispatch(GameEvents.BATTLE_START, r);
        }

        /// <summary>
        /// RestoreEquips runs before r is checked, so it also runs on failure. On success, the
        /// battle data is parsed before the reward so the combo id sees the new streak, and the
        /// reward is flattened into js_map_over for the PK callback. On failure, the callback still
        /// receives a js_map_over that carries only r.
        /// </summary>
        public void OnBattleOver(int r, System.Collections.IDictionary datas, ServerRequest req) {
            Loading.Ins.StopLoading();
            RestoreEquips();
            if (r == 0) {
                ParseBattleData(datas);
                ParseFightReward(datas);

                js_map_over liQ;
                liQ = new js_map_over();
                liQ.r = r;
                ServerSyncHandlers.FillMapOverFromMap(ref liQ, fightResult.curReward, r);

                battleInfo.jixuzhanchang = false;

                if (QS_PK_OBJ != null && PkCallback != string.Empty) {
                    QS_PK_OBJ.SendMessage(PkCallback, liQ);
                }
            } else {
                Debug.LogError("战场结束战斗失败：   " + r);
                if (r == 1) {
                    Debug.LogError("玩家等级不足：   ");
                } else if (r == 2) {
                    Debug.LogError("找不到玩家开始战场记录：   ");
                } else if (r == 3) {
                    Debug.LogError("未找到对手：   ");
                }
                js_map_over liQ;
                liQ = new js_map_over();
                liQ.r = r;
                if (QS_PK_OBJ != null && PkCallback != string.Empty) {
                    QS_PK_OBJ.SendMessage(PkCallback, liQ);
                }
            }
            EventDispatcher<int>.Dispatch(GameEvents.BATTLE_OVER, r);
        }


        /// <summary>
        /// Works like OnBattleInit but leaves enemyModify and is_init unchanged, so the opponent is
        /// scaled with the enemyModify from the last init.
        /// </summary>
        public void OnBattleRefresh(int r, System.Collections.IDictionary datas, ServerRequest req) {
            Loading.Ins.StopLoading();
            if (r == 0) {
                ParseBattleData(datas);
                battleInfo.dengjiList = LevelConfigRegistry.Instance.list_cfg;
            } else {
                Debug.LogError("战场刷新失败.....: " + r + "");
            }
            EventDispatcher<int>.Dispatch(GameEvents.BATTLE_REFLASH, r);
        }

        /// <summary>
        /// Replaces SkipRwds entirely, discarding any steps not yet consumed. SkipObject is
        /// notified only when both it and Fun_String are set. Unlike the other handlers, this one
        /// dispatches no event.
        /// </summary>
        public void OnSkipResult(int r, System.Collections.IDictionary datas, ServerRequest req) {
            Loading.Ins.StopLoading();
            if (r == 0) {
                SkipRwds = ParseSkipRewards(datas);
                if (SkipObject != null && Fun_String != string.Empty) {
                    SkipObject.SendMessage(Fun_String);
                }
            } else {
                Debug.LogError("战场跳过失败.....: " + r + "");
            }
        }

        #endregion
        #region CS 接口转调

        /// <summary>
        /// Static forwarders that pass each reply unchanged to the matching On* handler on the
        /// singleton.
        /// </summary>
        public static void HandleBattleInit(int r, System.Collections.IDictionary datas, ServerRequest req) {

            Instance.OnBattleInit(r, datas, req);


        }

        public static void HandleBattleEmpty(int r, System.Collections.IDictionary datas, ServerRequest req) {

            Instance.OnBattleEmpty(r, datas, req);



        }

        public static void HandleNextBattle(int r, System.Collections.IDictionary datas, ServerRequest req) {

            Instance.OnNextBattle(r, datas, req);

        }

        public static void HandleNextBattleTwo(int r, System.Collections.IDictionary datas, ServerRequest req) {
            Instance.OnNextBattleTwo(r, datas, req);
        }


        public static void HandleBattleStart(int r, System.Collections.IDictionary datas, ServerRequest req) {

            Instance.OnBattleStart(r, datas, req);


        }

        public static void HandleBattleOver(int r, System.Collections.IDictionary datas, ServerRequest req) {
            Instance.OnBattleOver(r, datas, req);

        }

        public static void HandleBattleRefresh(int r, System.Collections.IDictionary datas, ServerRequest req) {

            Instance.OnBattleRefresh(r, datas, req);

        }

        public static void HandleSkipResult(int r, System.Collections.IDictionary datas, ServerRequest req) {

            Instance.OnSkipResult(r, datas, req);

        }

        #endregion
    }

}
