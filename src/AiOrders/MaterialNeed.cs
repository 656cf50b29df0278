namespace AiOrders
{
    // 升级需要的材料: 资源id, 数量
    public class MaterialNeed
    {
        public int need_id;
        public int count;
    }
}
