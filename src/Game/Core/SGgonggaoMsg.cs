/*
 * Builds and queues scrolling broadcast messages. TrumpetManager.AddMessage looks up the
 * MessageTemplate for a request id and picks one of its non-empty template strings at random.
 * TrumpetMessage.Initialize then expands that string into lastMsg, filling each "fill_" segment
 * from the request's parameters and from the equipment, role and localized-quality tables.
 * Finished messages sit in one list per level, five lists for levels 1 to 5, and allListCount
 * tracks how many are queued across them. MoveToReserve and MoveToSysReserve move a message from
 * its level list into a bounded reserve list, while RemoveMessage drops it outright.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Game.Core
{
    /** 
     * 公告的基本文件
     * */

    public class TrumpetMessage
    {
        public int dbId;//公告事件ID
        public int repeat; //服务器配置的循环次数
        /// <summary>
        /// ResetRepeat sets this back to repeat. That happens whenever MoveToReserve or
        /// MoveToSysReserve is given a non-null message.
        /// </summary>
        public int curRepeat; //当前循环次数
        public float time; //当前时间
        /// <summary>
        /// The finished display text built by Initialize; it stays empty until a non-empty template
        /// is given.
        /// </summary>
        public string lastMsg = string.Empty;

        public void ResetRepeat()
        {
            curRepeat = repeat;
        }
        /**
         * 组装第一条二条三条信息 
         * 完成消息
         * */
        public void Initialize(string v, BroadcastRequest msg)
        {
            if (v == string.Empty || v == null)
            {
                return;
            }
            lastMsg = string.Empty;
            dbId = msg.id; // 当前数据库ID                                               
            List<FillSegment> submsg = new List<FillSegment>(0);
            string[] posArray = v.Split(','); //按逗号切字段
            for (int i = 0; i < posArray.Length; i++)
            {
                string[] paramArray = posArray[i].Split('_');// 下划线
                // Only segments with at least three '_' parts whose first part is "fill" become
                // FillSegments; every other segment is plain text for the third pass.
                if (paramArray.Length > 0 && paramArray.Length > 1 && paramArray[0] == "fill" && paramArray.Length > 2)
                {
                    // 字段有下划线且第一个为fill且长度大于2
                    int index = int.Parse(paramArray[1]); // 字段类型
                    int fillPos = int.Parse(paramArray[2]); // eventPosMiaoshuList的位置
                    int quality = -1;  //品阶的数组下标
                    FillSegment tempSubMsg = new FillSegment();
                    tempSubMsg.fillMsg = string.Empty; //填充信息
                    tempSubMsg.orgMsg = posArray[i]; //当前标题信息
                    // idx is the 0-based output slot taken from the position number, so "fill_k_1"
                    // claims slot 0. The third pass emits fill segments by slot, not by their
                    // order in the text.
                    tempSubMsg.idx = fillPos - 1; //拼接后的排序坐标
                    tempSubMsg.quality = false; //是否拼接数量和品阶信息
                    // The segment is added before the switch, so kinds that set nothing (skill,
                    // place, or a position past the parameter list) still occupy their slot with
                    // an empty fillMsg.
                    submsg.Add(tempSubMsg);

                    switch ((ParamKind)index)
                    {
                        case ParamKind.role: //玩家
                            // Position numbers are 1-based; this turns them into an index into
                            // msg.eventPosMiaoshuList.
                            fillPos--;
                            if (fillPos < msg.eventPosMiaoshuList.Count)
                            {
                                tempSubMsg.fillMsg = msg.eventPosMiaoshuList[fillPos].param1;
                                // param2 is a 1-based quality level. A value of 0 or less gives no
                                // color prefix; otherwise UI_QualityFrontColor[param2 - 1]
                                // precedes the name in 【】. A role parameter must carry a second
                                // ';' part that int.Parse accepts, or this line throws.
                                quality = int.Parse(msg.eventPosMiaoshuList[fillPos].param2) - 1;
                                tempSubMsg.fillMsg = ((quality <= -1) ? string.Empty : App.Inventory.LocalizedStrings.Instance.UI_QualityFrontColor[quality]) + "【" + msg.eventPosMiaoshuList[fillPos].param1 + "】";
                            }
                            break;
                        case ParamKind.equip: //装备
                            fillPos--;
                            if (fillPos < msg.eventPosMiaoshuList.Count)
                            {
                                // param1 is an equipment id here. The artifact's own quality picks
                                // the color prefix, and its name is shown in square brackets.
                                int equipId = int.Parse(msg.eventPosMiaoshuList[fillPos].param1);

                                Equipment.Artifact equipObj = Equipment.EquipRepository.Ins.GetArtifact(equipId);
                                quality = equipObj.quality - 1;
                                tempSubMsg.fillMsg = ((quality <= -1) ? string.Empty : App.Inventory.LocalizedStrings.Instance.UI_QualityFrontColor[quality]) + "[" + equipObj.name + "]";
                            }
                            break;
                        case ParamKind.hero://魂卡
                            fillPos--;
                            if (fillPos < msg.eventPosMiaoshuList.Count)
                            {
                                // Same as the equipment case, but param1 is looked up in
                                // RoleConfigStore and the role's quality and Name are used.
                                int heroId = int.Parse(msg.eventPosMiaoshuList[fillPos].param1);
                                App.Babies.HeroData2 heroObj = Attributes.RoleConfigStore.Instance.GetRole(heroId);
                                quality = heroObj.quality - 1;
                                tempSubMsg.fillMsg = ((quality <= -1) ? string.Empty : App.Inventory.LocalizedStrings.Instance.UI_QualityFrontColor[quality]) + "[" + heroObj.Name + "]";
                            }
                            break;
                        case ParamKind.skill://技能
                            break;
                        case ParamKind.place://地点
                            break;
                        case ParamKind.quality: //品阶信息
                            // A quality segment is not filled in this pass, and it consumes no
                            // parameter since fillPos is not decremented. A fourth part marks it
                            // for the second pass, where that part names which fill segment's
                            // quality to show.
                            if (paramArray.Length > 3)
                            {
                                tempSubMsg.quality = true;
                            }
                            break;
                        case ParamKind.number:
                            fillPos--;
                            if (fillPos < msg.eventPosMiaoshuList.Count)
                            {
                                // The optional fourth part is a prefix placed before param1; for
                                // example, "fill_k_2_x" with param1 "30" gives "x30".
                                tempSubMsg.fillMsg = (paramArray.Length > 3) ? paramArray[3] : string.Empty;
                                tempSubMsg.fillMsg += msg.eventPosMiaoshuList[fillPos].param1;
                            }
                            break;
                        case ParamKind.time:
                            fillPos--;
                            if (fillPos < msg.eventPosMiaoshuList.Count)
                            {
                                // param1 is a count of seconds, clamped at 0 and shown as mm:ss,
                                // with any fourth part prefixed. For example, 125 gives "02:05".
                                int time = int.Parse(msg.eventPosMiaoshuList[fillPos].param1);
                                time = Mathf.Max(time, 0);
                                int minute = time / 60;
                                int secend = time % 60;
                                string str_time = minute.ToString("00") + ":" + secend.ToString("00");
                                tempSubMsg.fillMsg = (paramArray.Length > 3 ? paramArray[3] : string.Empty) + str_time;
                            }
                            break;
                        case ParamKind.str:
                            fillPos--;
                            if (fillPos < msg.eventPosMiaoshuList.Count)
                            {
                                // Inserted exactly as received, with no color tag or brackets.
                                tempSubMsg.fillMsg = msg.eventPosMiaoshuList[fillPos].param1;
                            }
                            break;
                        default:
                            break;
                    }


                }
            }

            //根据index字段来对需要设定字填充
            int tempcolor = -1;
            FillSegment tempSubMsgB = null;
            // Second pass: for each quality-marked segment, its fourth part minus 1 picks a
            // FillSegment by its order in the text, and that segment's kind decides where the
            // quality comes from. The same index also picks the parameter, so "fill_q_3_1" reads
            // the kind of the first fill segment and the data of parameter index 0.
            for (int i = 0; i < submsg.Count; i++)
            {
                tempSubMsgB = submsg[i]; //标题信息 如： 玩家名称 装备名称 

                if (tempSubMsgB.quality)
                {
                    string[] str = tempSubMsgB.orgMsg.Split('_');
                    int nameLinkQualityIndex = int.Parse(str[3]) - 1; //物品颜色后面拼接的物品名称的下标
                    FillSegment colorTextIndex = submsg[nameLinkQualityIndex];
                    string[] oldStr = colorTextIndex.orgMsg.Split('_');
                    ParamKind index = (ParamKind)int.Parse(oldStr[1]);
                    switch (index)
                    {
                        case ParamKind.role: //玩家
                            if (nameLinkQualityIndex > -1 && nameLinkQualityIndex < msg.eventPosMiaoshuList.Count)
                            {
                                tempcolor = int.Parse(msg.eventPosMiaoshuList[nameLinkQualityIndex].param2) - 1;
                                // Here the text is the color tag plus UI_QualityName for that
                                // level rather than an item name; a level of 0 or less leaves it
                                // empty.
                                tempSubMsgB.fillMsg = tempcolor <= -1 ? string.Empty : App.Inventory.LocalizedStrings.Instance.UI_QualityFrontColor[tempcolor] + App.Inventory.LocalizedStrings.Instance.UI_QualityName[tempcolor];
                            }
                            break;
                        case ParamKind.equip: //装备
                            if (nameLinkQualityIndex > -1 && nameLinkQualityIndex < msg.eventPosMiaoshuList.Count)
                            {
                                int equipId = int.Parse(msg.eventPosMiaoshuList[nameLinkQualityIndex].param1);
                                Equipment.Artifact equipObj = Equipment.EquipRepository.Ins.GetArtifact(equipId);
                                tempcolor = equipObj.quality - 1;
                                tempSubMsgB.fillMsg = tempcolor <= -1 ? string.Empty : App.Inventory.LocalizedStrings.Instance.UI_QualityFrontColor[tempcolor] + App.Inventory.LocalizedStrings.Instance.UI_QualityName[tempcolor];
                            }
                            break;
                        case ParamKind.hero://魂卡
                            if (nameLinkQualityIndex > -1 && nameLinkQualityIndex < msg.eventPosMiaoshuList.Count)
                            {
                                int heroId = int.Parse(msg.eventPosMiaoshuList[nameLinkQualityIndex].param1);
                                App.Babies.HeroData2 heroObj = Attributes.RoleConfigStore.Instance.GetRole(heroId);
                                tempcolor = heroObj.quality - 1;
                                tempSubMsgB.fillMsg = tempcolor <= -1 ? string.Empty : App.Inventory.LocalizedStrings.Instance.UI_QualityFrontColor[tempcolor] + App.Inventory.LocalizedStrings.Instance.UI_QualityName[tempcolor];
                            }
                            break;
                        case ParamKind.skill://技能
                            break;
                        case ParamKind.place://地点
                            break;

                    }
                }

            }
            //组装混合文字为一体给lastMsg
            int fillIdx = 0;
            // Third pass: plain segments are appended after the fixed color tag, and each segment
            // starting with "fill" takes the FillSegment whose idx equals the running fillIdx. For
            // "fill_a_2,hi,fill_b_1", the output is the fill_b_1 result, then the tag and "hi",
            // then the fill_a_2 result. If no FillSegment has the wanted idx, nothing is appended
            // and fillIdx stays put.
            for (int i = 0; i < posArray.Length; i++)
            {
                string[] paramArray = posArray[i].Split('_');
                if (paramArray.Length > 1 && paramArray[0] == "fill")
                {
                    FillSegment fillSubMsg = null;
                    for (int j = 0; j < submsg.Count; j++)
                    {
                        fillSubMsg = submsg[j];
                        if (fillSubMsg.idx == fillIdx)
                        {
                            lastMsg += fillSubMsg.fillMsg;
                            fillIdx++;
                            break;
                        }
                    }
                }
                else
                {
                    lastMsg += "[ffc84b]";
                    lastMsg += posArray[i];
                }
            }
        }

        /// <summary>
        /// Working state for one fill segment, shared by all three passes. orgMsg keeps the raw
        /// segment so the second pass can re-read its kind and fourth part.
        /// </summary>
        private class FillSegment
        {
            public int idx;
            public bool quality; // 是否拼接数量和品阶信息
            public string fillMsg = string.Empty;
            public string orgMsg = string.Empty;
        }
    }

    public class TrumpetManager
    {
        /// <summary>
        /// init must run once before the level lists are indexed; Instance does this when it first
        /// creates the manager.
        /// </summary>
        public static TrumpetManager Inst = null;
        /// <summary>
        /// Number of level lists; template levels 1 to 5 map to labaLvList indexes 0 to 4.
        /// </summary>
        public static readonly int MAXLABALIST = 5; // 最大喇叭为五
        public static TrumpetManager Instance
        {
            get
            {
                if (Inst == null)
                {
                    Inst = new TrumpetManager();
                    Inst.init();
                }
                return Inst;
            }
        }

        [HideInInspector]
        public int allListCount = 0;//当前已有的小喇叭数量
        [HideInInspector]
        public List<List<TrumpetMessage>> labaLvList = new List<List<TrumpetMessage>>(0); //初始化小喇叭数据
        [HideInInspector]
        public List<TrumpetMessage> reserveLabaList = new List<TrumpetMessage>(0);//备用喇叭
        [HideInInspector]
        public List<TrumpetMessage> SysreserveLabaList = new List<TrumpetMessage>(0);//备用喇叭

        public void init()
        {
            for (int i = 0; i < MAXLABALIST; i++)
            {
                List<TrumpetMessage> n = new List<TrumpetMessage>(0);
                labaLvList.Add(n);
            }
        }

        /// <summary>
        /// Timestamps from realtimeSinceStartup that xiaoLaBaInput uses to measure its send
        /// cooldown. On each step, the gap between the two stamps is added to its elapsed counter.
        /// </summary>
        [HideInInspector]
        public float uiUserInputMsgSysTime = 0; //用户玩家发送时间
        public float uiUserInputMsgSysPrevTime = 0;

        /// <summary>
        /// v is the 1-based level of the list holding the message, and num caps the reserve size.
        /// The repeat reset happens before the argument checks, so it applies even when nothing
        /// moves. The message is found by reference. When the reserve already holds num or more,
        /// index 0 is dropped before appending, so num 3 with three entries stays at three. If the
        /// message is not in that level list, nothing else changes.
        /// </summary>
        public void MoveToReserve(TrumpetMessage it, int v, int num)//回收
        {
            if (it != null)
            {
                it.ResetRepeat();
            }
            if (it == null || v < 0 || v > MAXLABALIST || num < 1)
            {
                return;
            }
            v--;
            List<TrumpetMessage> labaList = labaLvList[v];
            TrumpetMessage n = null;
            for (int i = 0; i < labaList.Count; i++)
            {
                n = labaList[i];
                if (n == it)
                {
                    labaList.RemoveAt(i);
                    if (reserveLabaList.Count >= num)
                    {
                        reserveLabaList.RemoveAt(0);
                    }
                    reserveLabaList.Add(n);
                    allListCount--;
                    break;
                }
            }
        }
        /// <summary>
        /// Same steps as MoveToReserve but into SysreserveLabaList, so the two reserves fill and
        /// drop entries independently.
        /// </summary>
        public void MoveToSysReserve(TrumpetMessage it, int v, int num) //回收 系统信息
        {
            if (it != null)
            {
                it.ResetRepeat();
            }
            if (it == null || v < 0 || v > MAXLABALIST || num < 1)
            {
                return;
            }
            v--;
            List<TrumpetMessage> labaList = labaLvList[v];
            TrumpetMessage n = null;
            for (int i = 0; i < labaList.Count; i++)
            {
                n = labaList[i];
                if (n == it)
                {
                    labaList.RemoveAt(i);
                    if (SysreserveLabaList.Count >= num)
                    {
                        SysreserveLabaList.RemoveAt(0);
                    }
                    SysreserveLabaList.Add(n);
                    allListCount--;
                    break;
                }
            }
        }
        /// <summary>
        /// Searches the level lists from index 0 upward and removes only the first reference match.
        /// Nothing is reserved and no repeat count is reset.
        /// </summary>
        public void RemoveMessage(TrumpetMessage it)//系统移除
        {
            for (int k = 0; k < MAXLABALIST; k++)
            {
                List<TrumpetMessage> labaList = labaLvList[k];
                TrumpetMessage n = null;

                for (int i = 0; i < labaList.Count; i++)
                {
                    n = labaList[i];
                    if (n == it)
                    {
                        labaList.RemoveAt(i);
                        allListCount--;
                        return;
                    }
                }
            }



        }

        /// <summary>
        /// Empties every level list and closes the display if xiaoLaBaShowMgr.inst exists; the
        /// reserve lists are left as they are.
        /// </summary>
        public void ClearAll()//清空所有列表队列
        {
            for (int i = 0; i < MAXLABALIST; i++)
            {
                List<TrumpetMessage> labaList = labaLvList[i];
                labaList.Clear();
            }
            if (xiaoLaBaShowMgr.inst != null)
            {
                xiaoLaBaShowMgr.inst.CloseUI();
            }
        }
        /// <summary>
        /// Builds a template in code instead of reading HornConfigManager, and level 5 places it in
        /// the last list. emtype 110 selects repeat 2 and the first template text; any other value
        /// gives repeat 1 and the second.
        /// </summary>
        private MessageTemplate genLaBaExtEvent(int emtype)
        {
            MessageTemplate extEvent = new MessageTemplate();
            extEvent.id = 7; // 当前库ID
            extEvent.lv = 5;
            extEvent.repeat = emtype == 110 ? 2 : 1;
            extEvent.time = 5f;
            if (emtype == 110) // 充值
            {
                extEvent.ansyInfoArray[0] = "fill_1_1_[ffffff],[f0f0f0]刚刚[ffffff]充值了,fill_4_2_[ff0000],钻石[ffffff]，不愧为当世土豪啊！";
            }
            else
            {
                extEvent.ansyInfoArray[0] = "fill_1_1_[ffffff],[f0a000]刚刚将,fill_2_2_[ffffff],[f0a000]强化到了,fill_4_3_[ff0000],[f0a000]级！并且到达了,fill_5_4_2,[f0a000]色";
            }


            return extEvent;
        }
        //插入一条记录
        public bool AddMessage(BroadcastRequest msg)
        {
            // Rejected when the id has no config, its level is below 1, or closeLaBa is set; the
            // caller learns this only through the false return.
            MessageTemplate it = HornConfigManager.Instance.GetHornConfig(msg.id); //根据id查找公告事件数据库表
            if (it == null || it.lv < 1 || it.closeLaBa)
            {
                return false;
            }
            // Only the non-empty entries among the first three ansyInfoArray strings are
            // candidates, and having none returns false.
            List<string> v = new List<string>(0);
            if (it.ansyInfoArray[0] != string.Empty)
            {
                v.Add(it.ansyInfoArray[0]);
            }
            if (it.ansyInfoArray[1] != string.Empty)
            {
                v.Add(it.ansyInfoArray[1]);
            }
            if (it.ansyInfoArray[2] != string.Empty)
            {
                v.Add(it.ansyInfoArray[2]);
            }
            if (v.Count < 1)
            {
                return false;
            }
            TrumpetMessage n = new TrumpetMessage();
            // Random.Range with int bounds excludes the upper bound, so any index from 0 to
            // Count-1 can be chosen. Initialize runs before repeat and time are copied, and it
            // reads neither.
            n.Initialize(v[UnityEngine.Random.Range(0, v.Count)], msg);
            n.repeat = it.repeat;
            n.curRepeat = it.repeat;
            n.time = it.time;
            // lv picks the level list, so level 1 goes to index 0.
            labaLvList[it.lv - 1].Add(n);
            allListCount++;
            return true;
        }
    }
}
