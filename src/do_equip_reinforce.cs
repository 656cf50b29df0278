/*
 * Component that only holds a theMeInfo reference in thisinfo; no behaviour.
 */
using UnityEngine;

public class do_equip_reinforce : MonoBehaviour 
{
    public theMeInfo thisinfo;
    
}
