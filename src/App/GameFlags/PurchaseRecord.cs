/*
 * Holds one goods id and how many times it was bought.
 */
using UnityEngine;

namespace App.GameFlags
{
    public class PurchaseRecord
    {
        public int goods_id;    //商品Id
        public int buy_times;   //购买次数
    }
}
