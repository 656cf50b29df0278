/*
 * Empty component: no fields or methods, so it adds no behaviour.
 */
using UnityEngine;

public class do_equip_upgrade : MonoBehaviour 
{

}
