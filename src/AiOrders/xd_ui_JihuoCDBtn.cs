namespace AiOrders
{
    // 战斗界面: 激活技能的冷却按钮
    public class xd_ui_JihuoCDBtn : xd_ui_CDBtn
    {
    }
}
