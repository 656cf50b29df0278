/*
 * Pairs a RoleProperty type with an integer value for that property.
 */
namespace AiOrders
{
    // 一条属性加成: 属性类型, 数值
    public class PropertyEntry
    {
        public Game.Core.RoleProperty prop_id;
        public int prop_value;
    }
}
