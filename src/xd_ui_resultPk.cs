/*
 * Fills a result panel with a rank and two reward amounts. Awake finds the three labels by child
 * name. showResult then writes values from a PvpResultInfo into them.
 */
using UnityEngine;

public class xd_ui_resultPk : MonoBehaviour
{
    public bool chgPaiming;

    public static xd_ui_resultPk getLogic(GameObject o)
    {
        return o.GetComponent<xd_ui_resultPk>();
    }
    void Awake()
    {
        GameObject go = gameObject;
        GameObject temp;
        foreach (Transform var in go.transform.GetComponentsInChildren<Transform>())
        {
            temp = var.gameObject;
            switch (temp.name)
            {
                case "RankTips":
                    rank = temp.transform.FindChild("Label_Num").gameObject.GetComponent<UILabel>();
                    break;
                case "Reward1":
                    rewardCoin = temp.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
                    break;
                case "Reward2":
                    rewardjj = temp.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
                    break;
            }
        }
    }
    void Start()
    {

    }
    void Update()
    {

    }
    UILabel rank;
    UILabel rewardCoin;
    UILabel rewardjj;

    public void showResult(Battle.PvpResultInfo data)
    {
        // A null result or a null reward leaves every label unchanged, including the rank.
        if (data == null || data.reward == null)
            return;

        // When chgPaiming is true, the rank label is left as it is and only the rewards are
        // written.
        if (!chgPaiming)
        {
            rank.text = string.Empty + data.thisRank;
        }

        rewardCoin.text = string.Empty + data.reward.coin;
        rewardjj.text = string.Empty + data.reward.repute;

    }

}
