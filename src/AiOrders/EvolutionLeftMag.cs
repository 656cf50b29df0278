/*
 * Sets a title label and a value label; the value text is the colour string followed by the
 * number.
 */
using UnityEngine;

namespace AiOrders
{
    // 进阶界面的一行属性: 名称, 数值(带颜色)
    public class EvolutionLeftMag : MonoBehaviour
    {
        public UILabel Title;
        public UILabel Value;

        public void SetTitle(string title)
        {
            Title.text = title;
        }

        public void SetValue(int value, string color)
        {
            Value.text = color + value.ToString();
        }
    }
}
