using UnityEngine;

/**
 * 公告事件数据库表
 * */
namespace Game.Core
{
    public class MessageTemplate
    {
        public int id; //ID
        /// <summary>
        /// AddMessage rejects lv &lt; 1 and uses lv - 1 as the index into labaLvList, so playable
        /// values run 1..MAXLABALIST.
        /// </summary>
        public int lv; //小喇叭等级 0为不会被自动播放
        public int repeat; //循环次数
        public float time=0f; //执行时间
        public bool closeLaBa;  //喇叭开关
        public int required; //发钻数
        /// <summary>
        /// Empty entries are skipped, and one of the remaining variants is picked at random per
        /// message.
        /// </summary>
        public string[] ansyInfoArray = { string.Empty, string.Empty, string.Empty }; //默认公告内容组
        public string backup = string.Empty; //备用字段
        public string conditional = string.Empty; //条件字段
    }
}
