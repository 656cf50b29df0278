/*
 * Plain record of one battle message: an id key, its text and a time value.
 */
using UnityEngine;

namespace Equipment
{
    public class BattleMessage
    {
        public int id;
        public string msg = string.Empty;
        public float time;
    }
}
