/*
 * Stores one gain entry with type, id, quantity and combo count; Reset sets all four back to zero
 * so the record can be reused.
 */
using UnityEngine;

namespace Battle
{
    public class GainRecord
    {
        public int gettype;
        public int id;
        public int Quantity;
        public int comboCount;
        public GainRecord()
        {
        }
        public void Reset()
        {
            gettype = 0;
            id = 0;
            Quantity = 0;
            comboCount = 0;
        }
    }

};
