/*
 * On click, restarts the battle through the scene logic's OnceAgain call.
 */
using System.Security;
using UnityEngine;

public class UI_gameOver_rePlay : MonoBehaviour{
    void OnClick()
    {
        lgByUseBattleScene.inst.OnceAgain();
    }
}
