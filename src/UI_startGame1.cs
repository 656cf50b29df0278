/*
 * Receives clicks, but its OnClick handler performs no action.
 */
using System.Security;
using UnityEngine;

public class UI_startGame1 : MonoBehaviour
{
    void OnClick()
    {
    }

}
