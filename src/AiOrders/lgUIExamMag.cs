/*
 * Shows the first trial area with its remaining and total runs, and routes the challenge button to
 * start that area. OnEnable repeats OpenUI, so the counts refresh each time the page is shown;
 * list_ZY needs at least one area.
 */
using UnityEngine;

namespace AiOrders
{
    // 副本界面: 试炼(战役)页
    public class lgUIExamMag : MonoBehaviour
    {
        public UILabel AreaLabel;
        public GameObject ChallengeButton;

        //试炼区域 (第一个) 和今日剩余次数; 挑战按钮开始试炼
        public void OpenUI()
        {
            gameObject.SetActive(true);
            App.ServerConfig.TrialArea area = App.Inventory.TrialManager.Ins.list_ZY[0];
            AreaLabel.text = area.zyName + " " + App.Inventory.TrialManager.Ins.LeftTimes(area) + "/" + area.allTimes;
            UIButtonMessage bt = ChallengeButton.GetComponent<UIButtonMessage>() ?? ChallengeButton.AddComponent<UIButtonMessage>();
            bt.target = gameObject;
            bt.functionName = "Challenge";
        }

        //战斗回来, 主界面再显示时: 剩余次数已变
        void OnEnable()
        {
            OpenUI();
        }

        void Challenge()
        {
            // Starts the first area, the same one OpenUI shows.
            App.Inventory.TrialManager.Ins.Start(App.Inventory.TrialManager.Ins.list_ZY[0]);
        }
    }
}
