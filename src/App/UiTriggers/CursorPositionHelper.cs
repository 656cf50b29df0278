/*
 * Shifts a position by half a pixel on Windows player and editor builds, only along axes whose
 * rounded scale is even.
 */
using UnityEngine;

namespace App.UiTriggers
{
	public class CursorPositionHelper
	{
		// 半像素偏移 (Windows/DirectX 下让 UI 对齐像素), 同 NGUIMath.ApplyHalfPixelOffset
		public static Vector3 A(Vector3 pos, Vector3 scale)
		{
			RuntimePlatform platform = Application.platform;
			if (platform == RuntimePlatform.WindowsPlayer || platform == RuntimePlatform.WindowsEditor)
			{
				// Scale 4 gives 4 against round(2) times 2 = 4, so x moves by -0.5; scale 5 gives
				// 5 against round(2.5) times 2 = 4, so no shift.
				if (Mathf.RoundToInt(scale.x) == (Mathf.RoundToInt(scale.x * 0.5f) * 2)) pos.x = pos.x - 0.5f;
				if (Mathf.RoundToInt(scale.y) == (Mathf.RoundToInt(scale.y * 0.5f) * 2)) pos.y = pos.y + 0.5f;
			}
			return pos;
		}
	}
}
