/*
 * Unity component that passes each drag delta to dragHandler, which can rotate the model; with no
 * handler set the drag is ignored.
 */
using UnityEngine;

namespace App.Babies
{
    // 英雄模型框: 拖动时把位移交给回调(转动模型)
    public class HeroInfoModuleEvent : MonoBehaviour
    {
        public delegate void ModuleDragHandler(Vector2 delta);

        public ModuleDragHandler dragHandler;

        void OnDrag(Vector2 delta)
        {
            if (dragHandler != null)
            {
                dragHandler(delta);
            }
        }
    }
}
