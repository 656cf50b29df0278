/*
 * Empty component: no fields or methods, so it adds no behaviour.
 */
using UnityEngine;

public class equip_reinforce_click : MonoBehaviour 
{

}
