/*
 * Receives clicks, but its OnClick handler performs no action.
 */
using System.Security;
using UnityEngine;

public class UI_startGame : MonoBehaviour
{
    void OnClick()
    {
    }
    
}
