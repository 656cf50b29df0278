/*
 * Turns a scene's spawn configuration into scheduled timers on lgTimerMag.Instance. Each creator
 * class holds one trigger event's wave entries and picks a concrete wave id from each entry. It
 * then registers a TimerData_ that carries the creator id in f_data and the JSON of the matching
 * wave record in MsgData. The loader deserializes a creator from JSON, then calls SetCreatorId and
 * SetMonsterWaves (or SetTaWaves) before any scheduling method, since both the timer payload and
 * the record lookup depend on them. Fire times are offsets from GetTimerBaseTime at the moment of
 * the call, and the classes differ in how many entries one call schedules and how they report
 * pending work.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using AiOrders;

#region-------事件类型：场景事件类---2017.1.9-------

namespace AiOrders
{
    //客户端配置场景波次的类型：时效类怪--有时效降低
    public class VariableTimeCreator
    {
        /// <summary>
        /// Set by the constructor to the kind this class handles; the loader reads the same value
        /// from the event JSON to choose which class to deserialize into.
        /// </summary>
        public EventKind TriggerEvent;
        /// <summary>
        /// Every entry is scheduled in one CreateDueWaves call; each entry's WaveId is a
        /// comma-separated list of candidate ids and its CreateTime a delay in seconds.
        /// </summary>
        public List<CreateTimeAddWave_> TimeAddWaveList;
        public int StartTime;    //开始时间
        /// <summary>
        /// Replaced wholesale by SetMonsterWaves, so the loader's shared record list is what the
        /// lookup in CreateDueWaves actually searches.
        /// </summary>
        private List<WaveMonsterInfo_> MonsterWaveInfoList = new List<WaveMonsterInfo_>();    //波次信息--怪物的种类和数量
        /// <summary>
        /// Id handed out by the loader, unique across all creator kinds; it is written into f_data
        /// of every timer this creator registers, and the loader finds the creator again by it.
        /// </summary>
        private int gid;
        private int gidRevice;
        /// <summary>
        /// Latest fire time registered so far; HasDueWaves compares the timer clock against it.
        /// </summary>
        private float buttotimenow;
        /// <summary>
        /// The deserializer builds the object through this parameterless constructor before filling
        /// public fields, so these defaults stand for any field the JSON leaves out.
        /// </summary>
        public VariableTimeCreator()
        {
            this.TriggerEvent = EventKind.eve_VariableTimeCreate;
            this.TimeAddWaveList = new List<CreateTimeAddWave_>(0);
            MonsterWaveInfoList = new List<WaveMonsterInfo_>(0);
            gidRevice = 0;
            buttotimenow = 0;
            gid = 0;
        }

        public void SetMonsterWaves(List<WaveMonsterInfo_> info)     //波次的怪物信息
        {
            MonsterWaveInfoList = info;
        }
        public void SetCreatorId(int _gid) //批次ID号
        {
            gid = _gid;
        }
        public int GetCreatorId()
        {
            return gid;
        }
        /// <summary>
        /// Schedules every configured entry at once rather than one per call. Example: base time
        /// 10, an entry with CreateTime 5 and StartTime 3 gives a fire time of 18, and buttotimenow
        /// becomes 18 unless an earlier entry already set a later time.
        /// </summary>
        public void CreateDueWaves()
        {
            for (int i = 0; i < TimeAddWaveList.Count; i++)
            {
                float baseTime = lgTimerMag.Instance.GetTimerBaseTime();
                int target = 0;
                float creatTotime = 0;
                CreateTimeAddWave_ wave = TimeAddWaveList[i];
                string strWaveid = wave.WaveId;
                // Random.Range with int bounds excludes the upper bound, so with "3,7,9" each of
                // the three ids has an equal chance; int.Parse throws if the chosen piece is not a
                // whole number.
                string[] spiltStr = strWaveid.Split(',');
                int spliNum = UnityEngine.Random.Range(0, spiltStr.Length);
                string waveid = spiltStr[spliNum];
                target = int.Parse(waveid);
                creatTotime = baseTime + (float)TimeAddWaveList[i].CreateTime + StartTime;
                // Keeping the maximum means HasDueWaves stays true until the last scheduled wave's
                // time has passed, whatever order the entries are in.
                if (creatTotime > buttotimenow)
                {
                    buttotimenow = creatTotime;
                }
                TimerData_ data = new TimerData_();
                data.GoToThisTime = creatTotime;
                data.ToTimeSendThisMsg = GameMessageKind.msg_CreateEnemyVariableTime;
                data.f_data = gid;

                // Each wave record whose WaveId equals the chosen id registers a timer and bumps
                // the manager's BatchInTimer count; if no record matches, that entry schedules
                // nothing.
                for (int k = 0; k < MonsterWaveInfoList.Count; k++)
                {
                    if (target == MonsterWaveInfoList[k].WaveId)
                    {
                        data.MsgData = JsonMapper.ToJson(MonsterWaveInfoList[k]);
                        lgTimerMag.Instance.AddOneTimer(data);
                        lgTimerMag.Instance.BatchInTimer++;
                    }
                }
                gidRevice = gidRevice + 1;
            }
        }

        /// <summary>
        /// True while the timer clock is still before the latest scheduled fire time; before the
        /// first CreateDueWaves call it returns false as long as the base time is not below 0.
        /// </summary>
        public bool HasDueWaves()
        {
            float baseTime = lgTimerMag.Instance.GetTimerBaseTime();
            if (baseTime < buttotimenow)
            {
                return true;
            }
            return false;
        }
    }
}

namespace Battle2
{
    //客户端配置场景波次的类型：同时类怪物--带有同时出现
    public class StationaryTimeCreator
    {
        public EventKind TriggerEvent;
        /// <summary>
        /// Delay in seconds added to each wave's fire time; 1.0 from the constructor when the JSON
        /// omits it.
        /// </summary>
        public double StationaryTime; //同时间偏移量
        /// <summary>
        /// Consumed in order, one entry per CreateNextWave call; each entry is a comma-separated
        /// list of candidate wave ids.
        /// </summary>
        public List<string> WaveList;
        public int StartTime;    //开始时间
        /// <summary>
        /// Index of the next WaveList entry; it only grows, so the creator is finished after
        /// WaveList.Count calls.
        /// </summary>
        private int gidRevice;
        private int gid;
        private List<WaveMonsterInfo_> MonsterWaveInfoList = new List<WaveMonsterInfo_>();    //波次信息--怪物的种类和数量

        public StationaryTimeCreator()
        {
            this.TriggerEvent = EventKind.eve_StationaryTimeCreate;
            this.StationaryTime = 1.0;
            this.WaveList = new List<string>(0);
            MonsterWaveInfoList = new List<WaveMonsterInfo_>(0);
            gidRevice = 0;
        }

        public void SetMonsterWaves(List<WaveMonsterInfo_> info)     //波次的怪物信息
        {
            MonsterWaveInfoList = info;
        }

        public void SetCreatorId(int _gid)     //批次ID号
        {
            gid = _gid;
        }

        public int GetCreatorId()
        {
            return gid;
        }

        /// <summary>
        /// Does nothing once every entry is used. Example: base time 100, StationaryTime 1.0 and
        /// StartTime 5 give 106 for the first wave; StartTime is then zeroed, so a later call at
        /// base time 120 fires at 121.
        /// </summary>
        public void CreateNextWave()
        {
            if (gidRevice < WaveList.Count)
            {
                float baseTime = lgTimerMag.Instance.GetTimerBaseTime();
                int target = 0;
                float creatTotime = 0;
                string strWaveid = WaveList[gidRevice];
                string[] spiltStr = strWaveid.Split(',');
                int spliNum = UnityEngine.Random.Range(0, spiltStr.Length);
                string waveid = spiltStr[spliNum];
                target = int.Parse(waveid);
                creatTotime = baseTime + (float)StationaryTime + StartTime;
                // Zeroing StartTime limits the start delay to the first wave; without it every
                // later wave would also be pushed back by it.
                if (StartTime > 0)
                {
                    StartTime = 0;
                }
                TimerData_ data = new TimerData_();
                data.GoToThisTime = creatTotime;
                data.ToTimeSendThisMsg = GameMessageKind.msg_CreateEnemySameTime;
                data.f_data = gid;

                // Each matching record registers a timer and raises BatchInTimer; an id with no
                // record still advances the index below, so that entry is simply skipped.
                for (int k = 0; k < MonsterWaveInfoList.Count; k++)
                {
                    if (target == MonsterWaveInfoList[k].WaveId)
                    {
                        data.MsgData = JsonMapper.ToJson(MonsterWaveInfoList[k]);
                        lgTimerMag.Instance.AddOneTimer(data);
                        lgTimerMag.Instance.BatchInTimer++;
                    }
                }

                gidRevice++;   ////创建波次索引
            }
        }

        /// <summary>
        /// Checks the same index CreateNextWave advances, so it turns false right after the last
        /// entry is scheduled.
        /// </summary>
        public bool HasPendingWaves()        //是否有下一个批次
        {
            if (gidRevice < WaveList.Count)
            {
                return true;
            }
            return false;
        }
    }

    //客户端配置场景波次的类型：列表循环类怪物--循环列表
    public class LoopListCreator
    {
        public EventKind TriggerEvent;
        public double StationaryTime; //同时间偏移量
        public List<string> WaveList;
        public int StartTime;    //开始时间
        /// <summary>
        /// Position in WaveList, wrapped back into range at the start of each call so the list
        /// repeats indefinitely.
        /// </summary>
        private int top;
        private int gid;
        private List<WaveMonsterInfo_> MonsterWaveInfoList = new List<WaveMonsterInfo_>();    //波次信息--怪物的种类和数量

        public LoopListCreator()
        {
            this.TriggerEvent = EventKind.eve_LoopListCreate;
            this.StationaryTime = 1.0;
            this.WaveList = new List<string>(0);
            MonsterWaveInfoList = new List<WaveMonsterInfo_>(0);
            top = 0;
        }

        public void SetMonsterWaves(List<WaveMonsterInfo_> info)     //波次的怪物信息
        {
            MonsterWaveInfoList = info;
        }

        public void SetCreatorId(int _gid)     //批次ID号
        {
            gid = _gid;
        }

        public int GetCreatorId()
        {
            return gid;
        }

        /// <summary>
        /// WaveList must hold at least one entry, because the modulo divides by its count. With
        /// three entries top runs 0, 1, 2, then 3 wraps to 0, so the check below always passes for
        /// a non-empty list. Timing matches StationaryTimeCreator: the start delay applies once,
        /// then each wave fires StationaryTime after the call.
        /// </summary>
        public void CreateNextWave()
        {
            top %= WaveList.Count;
            if (top < WaveList.Count)
            {
                float baseTime = lgTimerMag.Instance.GetTimerBaseTime();
                int target = 0;
                float creatTotime = 0;
                string strWaveid = WaveList[top];
                string[] spiltStr = strWaveid.Split(',');
                int spliNum = UnityEngine.Random.Range(0, spiltStr.Length);
                string waveid = spiltStr[spliNum];
                target = int.Parse(waveid);
                creatTotime = baseTime + (float)StationaryTime + StartTime;
                if (StartTime > 0)
                {
                    StartTime = 0;
                }
                TimerData_ data = new TimerData_();
                data.GoToThisTime = creatTotime;
                data.ToTimeSendThisMsg = GameMessageKind.msg_CreateEnemyLoopList;
                data.f_data = gid;

                for (int k = 0; k < MonsterWaveInfoList.Count; k++)
                {
                    if (target == MonsterWaveInfoList[k].WaveId)
                    {
                        data.MsgData = JsonMapper.ToJson(MonsterWaveInfoList[k]);
                        lgTimerMag.Instance.AddOneTimer(data);
                        lgTimerMag.Instance.BatchInTimer++;
                    }
                }
                top++;  ////创建波次索引
            }
        }
        //循环创建，创建波次不能超过最大波次
        public bool HasPendingWaves()        //是否有下一个批次
        {
            // Always true because the list loops, so while any loop creator exists the loader's
            // HasBatch never reports completion.
            return true;
        }
    }

    //客户端配置场景波次的类型：无怪事件类怪物--无怪物事件出现,配剩余时间创建
    public class NoMonsterCreator
    {
        public EventKind TriggerEvent;
        public double StationaryTime; //同时间偏移量
        public List<string> WaveList;
        /// <summary>
        /// Read by HidePreviousWall at the index of the most recently scheduled wave; entries of 0
        /// or less hide nothing.
        /// </summary>
        public List<int> WallList;  //默认为0，配后路由路径号，则会开启该路由路径
        public int StartTime;    //开始时间
        private List<WaveMonsterInfo_> MonsterWaveInfoList = new List<WaveMonsterInfo_>();    //波次信息--怪物的种类和数量
        private int gidRevice;
        private int gid;
        /// <summary>
        /// Delays in seconds for countdown timers armed together with the first wave; an entry's
        /// position n is sent as that countdown's MsgData.
        /// </summary>
        public List<double> CreateTime;    //倒计时怪物创建时间（秒）
                                           //createNum默认为0
        private int createNum;
        public NoMonsterCreator()
        {
            this.TriggerEvent = EventKind.eve_NoMonsterNow;
            this.WaveList = new List<string>(0);
            this.WallList = new List<int>(0);
            this.CreateTime = new List<double>(0);
            MonsterWaveInfoList = new List<WaveMonsterInfo_>(0);
            gidRevice = 0;
        }

        public void SetMonsterWaves(List<WaveMonsterInfo_> info)     //波次的怪物信息
        {
            MonsterWaveInfoList = info;
        }

        public void SetCreatorId(int _gid)     //批次ID号
        {
            gid = _gid;
        }

        public int GetCreatorId()
        {
            return gid;
        }
        /// <summary>
        /// The first call schedules wave 0 at base time plus StartTime and also arms the
        /// countdowns; later calls schedule the next wave StationaryTime after the call. Example:
        /// CreateTime [0, 30, 60] at base time 50 arms countdowns 1 and 2 at 80 and 110, and entry
        /// 0 is skipped because only positive delays arm a timer.
        /// </summary>
        public void CreateNextWave()
        {
            if (gidRevice < WaveList.Count)
            {
                float baseTime = lgTimerMag.Instance.GetTimerBaseTime();
                int target = 0;
                float creatTotime = 0;

                string strWaveid = WaveList[gidRevice];
                string[] spiltStr = strWaveid.Split(',');
                int spliNum = UnityEngine.Random.Range(0, spiltStr.Length);
                string waveid = spiltStr[spliNum];
                target = int.Parse(waveid);

                // The copied index only serves to single out the first wave.
                int CTime = gidRevice;
                if (CTime == 0)
                {
                    //获取该无怪物阶段的时效计时器
                    creatTotime = baseTime + StartTime;

                    #region -----倒计时模式-----
                    //创建倒计时开始 +XXX秒创建大波次
                    if (CreateTime.Count > 0)
                    {
                        for (int n = 0; n < CreateTime.Count; n++)
                        {
                            if (CreateTime[n] > 0)
                            {
                                TimerData_ datatime = new TimerData_();
                                // Countdown times count from the first call's base time and ignore
                                // StartTime, so they can fire before or after the first wave.
                                datatime.GoToThisTime = baseTime + (float)CreateTime[n];
                                datatime.ToTimeSendThisMsg = GameMessageKind.msg_CreateEnemyNoMonsterNowLimitTime;
                                datatime.f_data = gid;
                                datatime.MsgData = n.ToString();
                                lgTimerMag.Instance.AddOneTimer(datatime);
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    creatTotime = baseTime + (float)StationaryTime;
                }

                TimerData_ data = new TimerData_();
                data.GoToThisTime = creatTotime;
                data.ToTimeSendThisMsg = GameMessageKind.msg_CreateEnemyNoMonsterNow;
                data.f_data = gid;

                // Each matching record registers a wave timer and raises BatchInTimer; the message
                // kind differs from the countdowns, whose MsgData is an index rather than record
                // JSON.
                for (int k = 0; k < MonsterWaveInfoList.Count; k++)
                {
                    if (target == MonsterWaveInfoList[k].WaveId)
                    {
                        data.MsgData = JsonMapper.ToJson(MonsterWaveInfoList[k]);
                        lgTimerMag.Instance.AddOneTimer(data);
                        lgTimerMag.Instance.BatchInTimer++;
                    }
                }
                //删除该倒计时删除
                lgTimerMag.Instance.DelOneTimer(GameMessageKind.msg_CreateEnemyNoMonsterNowLimitTime, gid, gidRevice.ToString());
                // The increment comes after the countdown removal, so the removal names the
                // countdown whose MsgData equals this wave's index: creating wave 2 asks the timer
                // manager to drop countdown "2".
                gidRevice = gidRevice + 1;   ////创建波次索引
            }
        }

        /// <summary>
        /// Uses the wall of the wave most recently scheduled: after two CreateNextWave calls
        /// gidRevice is 2 and WallList[1] is read. Nothing happens before the first wave or once
        /// more waves were created than WallList holds.
        /// </summary>
        public void HidePreviousWall()
        {
            if (gidRevice > 0 && gidRevice <= WallList.Count)
            {
                int wallid = WallList[gidRevice - 1];
                if (wallid > 0)
                    xdObstructionMgr.Instance.setObstructionHidden(wallid);
            }
        }

        /// <summary>
        /// Same index check as StationaryTimeCreator, so countdowns still waiting do not count as
        /// pending work.
        /// </summary>
        public bool HasPendingWaves()        //是否有下一个批次
        {
            if (gidRevice < WaveList.Count)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Adds to the running total and returns the new value, so adding 3 and then 2 returns 3
        /// and then 5.
        /// </summary>
        public int AddCreatedCount(int add)
        {
            createNum = createNum + add;
            return createNum;
        }

        public int GetCreatedCount()
        {
            return createNum;
        }

        /// <summary>
        /// Configured number of waves, whether or not they have been scheduled yet.
        /// </summary>
        public int GetWaveCount()
        {
            return WaveList.Count;
        }
    }

    //客户端配置场景波次的类型：概率z出怪
    public class GailvCreator
    {
        public EventKind TriggerEvent;
        public List<CreateTimeAddWave_> TimeAddWaveList;
        /// <summary>
        /// Indexed in step with the shared wave record list, not with TimeAddWaveList: a record at
        /// position k passes Gailv[k] on, so Gailv needs an entry at every position that can match.
        /// </summary>
        public List<int> Gailv;
        public int StartTime;    //开始时间
        public double StationaryTime; //同时间偏移量
        private int gidRevice;
        private int gid;
        private List<WaveMonsterInfo_> MonsterWaveInfoList = new List<WaveMonsterInfo_>();    //波次信息--怪物的种类和数量

        public GailvCreator()
        {
            this.TriggerEvent = EventKind.eve_GailvCreateEnemy;
            this.StationaryTime = 1.0;
            this.TimeAddWaveList = new List<CreateTimeAddWave_>(0);
            this.Gailv = new List<int>(0);
            MonsterWaveInfoList = new List<WaveMonsterInfo_>(0);
            gidRevice = 0;
        }

        public void SetMonsterWaves(List<WaveMonsterInfo_> info)     //波次的怪物信息
        {
            MonsterWaveInfoList = info;
        }

        public void SetCreatorId(int _gid) //批次ID号
        {
            gid = _gid;
        }
        public int GetCreatorId()
        {
            return gid;
        }
        /// <summary>
        /// Schedules every entry in one call, like VariableTimeCreator.CreateDueWaves, but keeps no
        /// latest time, leaves BatchInTimer unchanged and stores the record's Gailv value in
        /// f_data2.
        /// </summary>
        public void CreateNextWave()
        {
            for (int i = 0; i < TimeAddWaveList.Count; i++)
            {
                float baseTime = lgTimerMag.Instance.GetTimerBaseTime();
                int target = 0;
                float creatTotime = 0;
                CreateTimeAddWave_ wave = TimeAddWaveList[i];
                string strWaveid = wave.WaveId;
                string[] spiltStr = strWaveid.Split(',');
                int spliNum = UnityEngine.Random.Range(0, spiltStr.Length);
                string waveid = spiltStr[spliNum];
                target = int.Parse(waveid);
                creatTotime = baseTime + (float)TimeAddWaveList[i].CreateTime + StartTime;
                TimerData_ data = new TimerData_();
                data.GoToThisTime = creatTotime;
                data.ToTimeSendThisMsg = GameMessageKind.msg_GailvCreateEnemy;
                data.f_data = gid;

                for (int k = 0; k < MonsterWaveInfoList.Count; k++)
                {
                    if (target == MonsterWaveInfoList[k].WaveId)
                    {
                        data.f_data2 = Gailv[k];
                        data.MsgData = JsonMapper.ToJson(MonsterWaveInfoList[k]);
                        lgTimerMag.Instance.AddOneTimer(data);
                    }
                }
                gidRevice++;
            }
        }

        public bool HasPendingWaves()        //是否有下一个批次
        {
            // Always false; the loader's HasBatch does not consult this kind.
            return false;
        }
    }


    //客户端配置场景波次的类型：无怪事件类怪物--无怪物事件出现,配剩余时间创建--塔怪版
    public class TaByTimeCreator
    {
        public EventKind TriggerEvent;
        public double StationaryTime; //同时间偏移量
        public List<string> WaveList;
        public List<int> WallList;  //默认为0，配后路由路径号，则会开启该路由路径
        public int StartTime;    //开始时间
        /// <summary>
        /// Tower records set by SetTaWaves; lookups match WaveTaInfo_.WaveId instead of the monster
        /// records.
        /// </summary>
        private List<WaveTaInfo_> WaveTaInfoList = new List<WaveTaInfo_>();    //波次信息--塔怪的种类和数量
        private int gidRevice;
        private int gid;
        public List<double> CreateTime;    //倒计时怪物创建时间（秒）
        private int createNum;
        public TaByTimeCreator()
        {
            this.TriggerEvent = EventKind.eve_CreateTaByTime;
            this.WaveList = new List<string>(0);
            this.WallList = new List<int>(0);
            this.CreateTime = new List<double>(0);
            WaveTaInfoList = new List<WaveTaInfo_>(0);
            gidRevice = 0;
        }

        public void SetTaWaves(List<WaveTaInfo_> info)     //波次的塔怪的信息
        {
            WaveTaInfoList = info;
        }

        public void SetCreatorId(int _gid)     //批次ID号
        {
            gid = _gid;
        }

        public int GetCreatorId()
        {
            return gid;
        }

        /// <summary>
        /// Timing and countdowns follow NoMonsterCreator.CreateNextWave. Here, though, countdown
        /// and wave timers share msg_CreatTaByTime and differ only in MsgData: a countdown carries
        /// its index as text, a wave carries the tower record JSON. No countdown is removed
        /// afterwards and BatchInTimer is left unchanged.
        /// </summary>
        public void CreateNextWave()
        {
            if (gidRevice < WaveList.Count)
            {
                float baseTime = lgTimerMag.Instance.GetTimerBaseTime();
                int target = 0;
                float creatTotime = 0;

                string strWaveid = WaveList[gidRevice];
                string[] spiltStr = strWaveid.Split(',');
                int spliNum = UnityEngine.Random.Range(0, spiltStr.Length);
                string waveid = spiltStr[spliNum];
                target = int.Parse(waveid);

                int CTime = gidRevice;
                if (CTime == 0)
                {
                    //获取该无怪物阶段的时效计时器
                    creatTotime = baseTime + StartTime;

                    #region -----倒计时模式-----
                    //创建倒计时开始 +XXX秒创建大波次
                    if (CreateTime.Count > 0)
                    {
                        for (int n = 0; n < CreateTime.Count; n++)
                        {
                            if (CreateTime[n] > 0)
                            {
                                TimerData_ datatime = new TimerData_();
                                datatime.GoToThisTime = baseTime + (float)CreateTime[n];
                                datatime.ToTimeSendThisMsg = GameMessageKind.msg_CreatTaByTime;
                                datatime.f_data = gid;
                                datatime.MsgData = n.ToString();
                                lgTimerMag.Instance.AddOneTimer(datatime);
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    creatTotime = baseTime + (float)StationaryTime;
                }

                TimerData_ data = new TimerData_();
                data.GoToThisTime = creatTotime;
                data.ToTimeSendThisMsg = GameMessageKind.msg_CreatTaByTime;
                data.f_data = gid;

                for (int k = 0; k < WaveTaInfoList.Count; k++)
                {
                    if (target == WaveTaInfoList[k].WaveId)
                    {
                        data.MsgData = JsonMapper.ToJson(WaveTaInfoList[k]);
                        lgTimerMag.Instance.AddOneTimer(data);
                    }
                }
                gidRevice = gidRevice + 1;   ////创建波次索引
            }
        }
    }
}
#endregion
