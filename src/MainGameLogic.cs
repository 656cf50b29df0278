using UnityEngine;
using App.GameFlags;

// The scene's root script, on the GameObject "MainGameLogic": starts the game and runs its frame update.
public class MainGameLogic : MonoBehaviour
{
    void Start()
    {
        autoCloseUI autoClose = gameObject.AddComponent<autoCloseUI>();
        autoClose.startAutoClose = new GameObject[0];
        PlayerManager.Ins.autoCloseUICS = autoClose;
        PlayerManager.Ins.OnStart();
    }

    void Update()
    {
        PlayerManager.Ins.mainFrameUpdate();
    }
}
