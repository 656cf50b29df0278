/*
 * Plain holder for one item gain, with its type, id, count and time.
 */
namespace Battle
{
    public class ItemGain
    {
        public int getType;
        public int item_id;
        public int count;
        public int time;
        public ItemGain()
        {
        }
    }

}
