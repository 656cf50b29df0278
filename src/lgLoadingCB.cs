/*
 * Tells the battle scene leader that loading finished once loadingScene loads.
 */
using UnityEngine;

public class lgLoadingCB : MonoBehaviour
{
    void OnLevelWasLoaded(int i)
    {
        if (Application.loadedLevelName == "loadingScene")
        {
            xdBattleSceneLeader.inst.CB_LoadingFinish();
        }
    }
}
