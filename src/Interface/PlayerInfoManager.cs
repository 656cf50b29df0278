/*
 * Keeps up to two theMeInfo records, one slot per side, in a shared instance created and
 * initialised on first access. SetInfo stores by ShowType, GetInfo reads by RoleSide, and
 * UpdateAll refreshes each filled slot.
 */
using Data;
using UnityEngine;

namespace Interface
{
    public class PlayerInfoManager 
    {
        private static PlayerInfoManager _inst = null;

        public theMeInfo[] list_info;

    	public PlayerInfoManager () {}


        static public PlayerInfoManager Instance
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new PlayerInfoManager();
                    _inst.Init();
                }

                return _inst;
            }
        }

        public void Init()
        {
            list_info = new theMeInfo[2];
            list_info[0] = null;
            list_info[1] = null;
        }

        public void SetInfo(theMeInfo ii)    
        {
            // Enum value 1 maps to slot 0 and 2 to slot 1; any other value throws
            // IndexOutOfRangeException, and a later record replaces the earlier one.
            list_info[(int)ii.ShowType - 1] = ii;
        }

        public theMeInfo GetInfo(RoleSide ii)
        {
            int tmp=(int)ii-1;
            return (list_info[tmp]);
        }

        public void UpdateAll()
        {
            for (int i = 0; i < 2; i++)
            {
                if (list_info[i] != null)
                {
                    list_info[i].updateInfo();
                }
            }
        }
    }
}
