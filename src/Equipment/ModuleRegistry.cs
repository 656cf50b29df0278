/*
 * Lazily created singleton that holds every GameModule in construction order. UpdateAll calls
 * Reset on each registered module in that order, for example clearing ServerConfig2's request
 * counter.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Equipment
{
    public class ModuleRegistry
    {
        private static ModuleRegistry instance;
        public List<GameModule> list_modules = new List<GameModule>();


        public static ModuleRegistry Ins
        {
            get
            {
                if (instance == null)
                {
                    instance = new ModuleRegistry();
                }
                return instance;
            }
        }

        public void Register(GameModule module)
        {
            list_modules.Add(module);
        }

        public void UpdateAll()
        {
            // The count is read once, so modules registered while the loop runs are not reset in
            // this pass.
            int _count = list_modules.Count;
            for (int i = 0; i < _count; i++)
            {

                GameModule temp = list_modules[i];
                temp.Reset();
            }

        }




    }
}
