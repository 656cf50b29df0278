/*
 * Class with no members, so its instances carry no data.
 */
namespace AiOrders
{
    public class PropEntry
    {
    }
}
