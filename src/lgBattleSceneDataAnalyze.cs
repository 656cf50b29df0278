/*
 * Loads a battle scene's JSON configuration into the spawn creator classes and is the place the
 * rest of the game drives them through. GetSceneDataAndAnalyze parses the shared monster and tower
 * wave records, builds one creator per trigger event with a unique id, and hands scene-push events
 * to lgByUseBattleScene. Afterwards CreateBatchAll starts every creator, CreatOneBatchTimerEve
 * advances one creator found by kind and id, and HasBatch reports whether spawning is still
 * pending. The remaining methods query or update creators by the same id, and Exit clears all of
 * it and drops the cached instance.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using AiOrders;
using Battle2;
using App.Inventory;

/// <summary>
/// 战斗场景的数据解析类
/// </summary>
public class lgBattleSceneDataAnalyze : MonoBehaviour
{
    /// <summary>
    /// Cached component; Exit sets it to null so the next Instance access looks it up again.
    /// </summary>
    private static lgBattleSceneDataAnalyze _inst;
    /// <summary>
    /// Next id to hand out; reset to 1 on each load, so ids start at 1 and CreatOneBatchTimerEve
    /// can treat 0 or below as no creator.
    /// </summary>
    public int CreaterId;   //计数created,给每个批次一个ID号

    //创建宠物的数据结构
    public List<VariableTimeCreator> thisCreaterByTimeS = new List<VariableTimeCreator>();           //宠物组队出现
    public List<StationaryTimeCreator> thisCreaterBySameTime = new List<StationaryTimeCreator>();//宠物出现
    public List<LoopListCreator> thisCreaterByLoopList = new List<LoopListCreator>(); //宠物重复出现
    public List<NoMonsterCreator> thisCreaterByNoMonster = new List<NoMonsterCreator>();  //无怪物出现
    public List<GailvCreator> thisCreateByGailv = new List<GailvCreator>(); //概率z出怪
    public List<TaByTimeCreator> thisCreateTaByTime = new List<TaByTimeCreator>();      //塔怪


    /// <summary>
    /// Filled from TrialManager.Ins during loading rather than from the scene JSON.
    /// </summary>
    public List<int> jiesuanpici = new List<int>();   //结算奖励的波次
    
    public List<string> CreatPosList = new List<string>();    //生成怪物的位置列表

    /// <summary>
    /// Makes sure EveInfoList is read and passed on only at the first scene-push event of a load.
    /// </summary>
    bool bFirstGetBS = false;
    public bool UseEveMode;
    /// <summary>
    /// Passed to every monster creator through SetMonsterWaves, so GetWaveInfo and the creators
    /// search the same records.
    /// </summary>
    private List<WaveMonsterInfo_> MonsterWaveInfoList = new List<WaveMonsterInfo_>();    //波次信息--怪物的种类和数量
    private List<WaveTaInfo_> WaveTaInfoList = new List<WaveTaInfo_>();    //塔怪物的信息

    /// <summary>
    /// Looks for a GameObject named MainGameLogic and reuses its component or adds one; returns
    /// null when no such object exists. Unity's bool test on _inst also treats a destroyed
    /// component as missing.
    /// </summary>
    public static lgBattleSceneDataAnalyze Instance
    {
        get
        {
            if (!_inst)
            {
                GameObject obj = GameObject.Find("MainGameLogic");
                if (obj)
                {
                    _inst = obj.GetComponent<lgBattleSceneDataAnalyze>();
                }
                if (!_inst && obj)
                {
                    _inst = obj.gameObject.AddComponent<lgBattleSceneDataAnalyze>();
                }
            }
            return _inst;
        }
    }

    //-------外部方法接口---------
    //传入场景json数据进来
    public void GetSceneDataAndAnalyze(string strData)
    {
        // An empty string or "0" counts as no scene data and leaves all earlier state as it was.
        if (strData==string.Empty || strData=="0")
        {
            print("GetSceneDataAndAnalyze() strData =null ");
            return;
        }

        bFirstGetBS = false;
        UseEveMode = false;
        // Ids restart at 1 here, but the creator lists are emptied only by Exit, so a second load
        // appends to them.
        CreaterId = 1;

        //1.先解析场景宠物列表json数据
        JsonData objBase = JsonMapper.ToObject(strData);
        int nTriggerEventCount = objBase["TriggerEventList"].Count;    //事件数量
        JsonData objMonsterWaveList = objBase["MonsterWaveInfoList"];  //怪物波次信息
        JsonData objWaveTaInfoList = objBase["WaveTaInfoList"];        //塔怪信息
        MonsterWaveInfoList = JsonMapper.ToObject<List<WaveMonsterInfo_>>(objMonsterWaveList.ToJson());
        WaveTaInfoList = JsonMapper.ToObject<List<WaveTaInfo_>>(objWaveTaInfoList.ToJson());
        JsonData objCreatPosList = objBase["CreatePos"];               //创建怪物的位置列表
        CreatPosList = JsonMapper.ToObject<List<string>>(objCreatPosList.ToJson());
        jiesuanpici = TrialManager.Ins.list_batch_award;

        //2.解析场景触发事件列表json数据
        for (int i = 0; i < nTriggerEventCount; i++)
        {
            JsonData objEvent = objBase["TriggerEventList"][i];
            string strEventJson = objEvent.ToJson();
            // Dispatch is on this integer, and a kind matched by none of the branches is skipped
            // without error. Example: events VariableTime, NoMonster, LoopList receive ids 1, 2
            // and 3 in that order.
            int nTriggerEvent = (int)objEvent["TriggerEvent"];

            if (nTriggerEvent == (int)EventKind.eve_VariableTimeCreate)
            {
                //字符串转换为数据结构，开始配置创建一批怪物的信息了
                VariableTimeCreator thisD = JsonMapper.ToObject<VariableTimeCreator>(strEventJson);

                thisD.SetCreatorId(CreaterId);
                thisD.SetMonsterWaves(MonsterWaveInfoList);

                thisCreaterByTimeS.Add(thisD);

                CreaterId++;
            }
            else if (nTriggerEvent == (int)EventKind.eve_StationaryTimeCreate)
            {
                StationaryTimeCreator thisD = JsonMapper.ToObject<StationaryTimeCreator>(strEventJson);

                thisD.SetCreatorId(CreaterId);
                thisD.SetMonsterWaves(MonsterWaveInfoList);

                thisCreaterBySameTime.Add(thisD);

                CreaterId++;
            }
            else if (nTriggerEvent == (int)EventKind.eve_LoopListCreate)
            {
                LoopListCreator thisD = JsonMapper.ToObject<LoopListCreator>(strEventJson);
                thisD.SetCreatorId(CreaterId);
                thisD.SetMonsterWaves(MonsterWaveInfoList);
                thisCreaterByLoopList.Add(thisD);
                CreaterId++;
            }
            else if (nTriggerEvent == (int)EventKind.eve_NoMonsterNow)
            {
                NoMonsterCreator thisD = JsonMapper.ToObject<NoMonsterCreator>(strEventJson);

                thisD.SetCreatorId(CreaterId);
                thisD.SetMonsterWaves(MonsterWaveInfoList);

                thisCreaterByNoMonster.Add(thisD);

                CreaterId++;
            }
            else if (nTriggerEvent == (int)EventKind.eve_GailvCreateEnemy)
            {
                GailvCreator thisD = JsonMapper.ToObject<GailvCreator>(strEventJson);

                thisD.SetCreatorId(CreaterId);
                thisD.SetMonsterWaves(MonsterWaveInfoList);

                thisCreateByGailv.Add(thisD);

                CreaterId++;
            }
            else if (nTriggerEvent == (int)EventKind.eve_CreateTaByTime)
            {
                TaByTimeCreator thisD = JsonMapper.ToObject<TaByTimeCreator>(strEventJson);

                thisD.SetCreatorId(CreaterId);
                thisD.SetTaWaves(WaveTaInfoList);

                thisCreateTaByTime.Add(thisD);

                CreaterId++;
            }
            else if (nTriggerEvent == (int)EventKind.eve_BSEvent)
            {
                //场景推送事件
                UseEveMode = true;
                // UseEveMode is set for every scene-push event, but the root EveInfoList is read
                // only at the first one; each such event then adds its own EveList.
                if(!bFirstGetBS)
                {
                    bFirstGetBS = true;
                    JsonData objBSEveInfoList = objBase["EveInfoList"];
                    List<BattleSceneEvent> bSEveInfoList = JsonMapper.ToObject<List<BattleSceneEvent>>(objBSEveInfoList.ToJson());
                    lgByUseBattleScene.inst.SetBSEveData(bSEveInfoList);
                }

                //用户定义的时效事件列表
                JsonData objEveList = objEvent["EveList"];
                List<int> eveList = JsonMapper.ToObject<List<int>>(objEveList.ToJson());
                lgByUseBattleScene.inst.AddBSEve(eveList);
            }
        }
}

/// <summary>
/// Gives each creator its first scheduling step once, in a fixed kind order. VariableTimeCreator
/// and GailvCreator schedule all their entries here; the other kinds schedule one wave and advance
/// further only through CreatOneBatchTimerEve.
/// </summary>
public void CreateBatchAll()     //创建所有怪物或是塔怪物
    {
        int i = 0;          
        i = 0;
        for (; i < thisCreaterByTimeS.Count; i++)
        {
            thisCreaterByTimeS[i].CreateDueWaves();
        }
        i = 0;
        for (; i < thisCreaterBySameTime.Count; i++)
        {
            thisCreaterBySameTime[i].CreateNextWave();
        }
        i = 0;
        for (; i < thisCreaterByLoopList.Count; i++)
        {
            thisCreaterByLoopList[i].CreateNextWave();
        }
        i = 0;
        for (; i < thisCreaterByNoMonster.Count; i++)
        {
            thisCreaterByNoMonster[i].CreateNextWave();
        }
        i = 0;
        for (; i < thisCreateByGailv.Count; i++)
        {
            thisCreateByGailv[i].CreateNextWave();
        }
        i = 0;
        for (; i < thisCreateTaByTime.Count; i++)
        {
            thisCreateTaByTime[i].CreateNextWave();
        }
    }

    //创建一个批次；具体是循环创建宠物
    public void CreatOneBatchTimerEve(EventKind eventID, int startid)
    {
        // Ids start at 1, so zero or a negative id means there is no creator to advance.
        if (startid <= 0)
            return;


        //本次事件id传进来，创建该事件的怪物批次
        int i = 0;
        // Only the first creator of the given kind whose id matches is advanced; an unknown kind
        // or id does nothing.
        if (eventID == EventKind.eve_VariableTimeCreate)
        {
            i = 0;
            for (; i < thisCreaterByTimeS.Count; i++)
            {
                if (thisCreaterByTimeS[i].GetCreatorId() == startid)
                {
                    thisCreaterByTimeS[i].CreateDueWaves();
                    break;
                }
            }
        }
        else if (eventID == EventKind.eve_StationaryTimeCreate)
        {
            i = 0;
            for (; i < thisCreaterBySameTime.Count; i++)
            {
                if (thisCreaterBySameTime[i].GetCreatorId() == startid)
                {
                    thisCreaterBySameTime[i].CreateNextWave();
                    break;
                }
            }
        }
        else if (eventID == EventKind.eve_LoopListCreate)
        {
            i = 0;
            for (; i < thisCreaterByLoopList.Count; i++)
            {
                if (thisCreaterByLoopList[i].GetCreatorId() == startid)
                {
                    thisCreaterByLoopList[i].CreateNextWave();
                    break;
                }
            }
        }
        else if (eventID == EventKind.eve_NoMonsterNow)
        {
            i = 0;
            for (; i < thisCreaterByNoMonster.Count; i++)
            {
                if (thisCreaterByNoMonster[i].GetCreatorId() == startid)
                {
                    thisCreaterByNoMonster[i].CreateNextWave();
                    break;
                }
            }
        }
        else if (eventID == EventKind.eve_GailvCreateEnemy)
        {
            i = 0;
            for (; i < thisCreateByGailv.Count; i++)
            {
                if (thisCreateByGailv[i].GetCreatorId() == startid)
                {
                    thisCreateByGailv[i].CreateNextWave();
                    break;
                }
            }
        }
        else if (eventID == EventKind.eve_CreateTaByTime)
        {
            i = 0;
            for (; i < thisCreateTaByTime.Count; i++)
            {
                if (thisCreateTaByTime[i].GetCreatorId() == startid)
                {
                    thisCreateTaByTime[i].CreateNextWave();
                    break;
                }
            }
        }


    }

    //检测所有批次是否已经做工：false全部已经创建，true还有未创建的
    public bool HasBatch()
    {
        // Returns true as soon as one creator still has work and false when none do, including
        // when there are no creators. Only four kinds are checked, so probability and tower
        // creators never keep it true, while any LoopListCreator always does.
        int i = 0;
        i = 0;
        for (; i < thisCreaterByTimeS.Count; i++)
        {
            if (thisCreaterByTimeS[i].HasDueWaves())
            {
                return true;
            }
        }
        i = 0;
        for (; i < thisCreaterBySameTime.Count; i++)
        {
            if (thisCreaterBySameTime[i].HasPendingWaves())
            {
                return true;
            }
        }
        i = 0;
        for (; i < thisCreaterByLoopList.Count; i++)
        {
            if (thisCreaterByLoopList[i].HasPendingWaves())
            {
                return true;
            }
        }
        i = 0;
        for (; i < thisCreaterByNoMonster.Count; i++)
        {
            if (thisCreaterByNoMonster[i].HasPendingWaves())
            {
                return true;
            }
        }

        return false;
    }

    //清理残留
    public void Exit()
    {
        thisCreaterByTimeS.Clear();           //宠物组队出现
        thisCreaterBySameTime.Clear();//宠物出现
        thisCreaterByLoopList.Clear(); //宠物重复出现
        thisCreaterByNoMonster.Clear();  //无怪物出现
        thisCreateByGailv.Clear(); //概率z出怪
        thisCreateTaByTime.Clear();
        jiesuanpici.Clear();
        CreatPosList.Clear();
        MonsterWaveInfoList.Clear();
        WaveTaInfoList.Clear();
        // The component stays on the GameObject, so the next Instance access finds it again
        // through GetComponent.
        _inst = null;
    }



    //移除障碍
    public void ClearWall(EventKind eventID, int startid)
    {
        // Only NoMonsterCreator holds walls; any other kind is ignored.
        if (eventID == EventKind.eve_NoMonsterNow)
        {
            for (int i = 0; i < thisCreaterByNoMonster.Count; i++)
            {
                if (thisCreaterByNoMonster[i].GetCreatorId() == startid)
                {
                    thisCreaterByNoMonster[i].HidePreviousWall();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the creator's new running total, or -1 when no NoMonsterCreator has that id.
    /// </summary>
    public int AddCreatNum(int startid, int addnum)
    {

        int getnum = -1;
        for(int i= 0; i < thisCreaterByNoMonster.Count; i++)
        {
            if (thisCreaterByNoMonster[i].GetCreatorId() == startid)
            {
                getnum = thisCreaterByNoMonster[i].AddCreatedCount(addnum);
                break;
            }
        }

        return getnum;
    }



    public int GetWaveNum(EventKind eventID, int startid)
    {
        int i = 0;
        int num = 0;
        // -1 means all of them, so two NoMonsterCreator entries with 3 and 4 waves give 7. A
        // specific id returns that creator's wave count, or 0 when none matches; any other kind
        // gives 0.
        if (startid != -1)
        {
            if (eventID == EventKind.eve_NoMonsterNow)
            {
                i = 0;
                for (; i < thisCreaterByNoMonster.Count; i++)
                {
                    if (thisCreaterByNoMonster[i].GetCreatorId() == startid)
                    {
                        num = thisCreaterByNoMonster[i].GetWaveCount();
                        break;
                    }
                }
            }
        }
        else
        {
            if (eventID == EventKind.eve_NoMonsterNow)
            {
                i = 0;
                for (; i < thisCreaterByNoMonster.Count; i++)
                {
                    num += thisCreaterByNoMonster[i].GetWaveCount();
                }
            }
        }

        return num;
    }

    /// <summary>
    /// Flag 0 searches monster wave records and flag 1 tower records, returning the first record
    /// with that id as JSON; an unmatched id or any other flag returns an empty string.
    /// </summary>
    public string GetWaveInfo(int waveid, int flag)
    {
        string strInfo = string.Empty;
        
        if(flag == 0)     //获得怪物的波次信息
        {
            if(MonsterWaveInfoList != null)
            {
                for(int i=0; i<MonsterWaveInfoList.Count; i++)
                {
                    if(MonsterWaveInfoList[i].WaveId == waveid)
                    {
                        strInfo = JsonMapper.ToJson(MonsterWaveInfoList[i]);
                        break;
                    }
                }
            }
        }

        if(flag == 1)     //获得塔怪的波次信息
        {
            if (WaveTaInfoList != null)
            {
                for (int i = 0; i < WaveTaInfoList.Count; i++)
                {
                    if (WaveTaInfoList[i].WaveId == waveid)
                    {
                        strInfo = JsonMapper.ToJson(WaveTaInfoList[i]);
                        break;
                    }
                }
            }
        }


        return strInfo;
    }

}
