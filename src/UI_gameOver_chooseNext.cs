/*
 * On click, asks the battle scene logic to bring on the next barrier.
 */
using System.Security;
using UnityEngine;

public class UI_gameOver_chooseNext : MonoBehaviour {

    void OnClick()
    {
        lgByUseBattleScene.inst.NextBarriersComeOn();
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
