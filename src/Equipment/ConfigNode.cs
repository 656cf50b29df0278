/*
 * Base class whose constructor appends each new node to the static list_total_cfg, which keeps
 * every node referenced; Reset does nothing unless overridden.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Equipment
{
    public class ConfigNode
    {
        public static List<ConfigNode> list_total_cfg = new List<ConfigNode>();

        public ConfigNode()
        {
            list_total_cfg.Add(this);
        }

        public virtual void Reset()
        {

        }
    }
}
