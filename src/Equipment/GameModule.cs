/*
 * Base for modules such as ServerConfig2: each instance registers itself with ModuleRegistry
 * during construction.
 */
using UnityEngine;

namespace Equipment
{
    public class GameModule
    {
        public GameModule()
        {
            ModuleRegistry.Ins.Register(this);
        }

        public virtual void Reset()
        {
        }
        public virtual void Initialize()
        {
        }
    }
}
