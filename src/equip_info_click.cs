/*
 * Empty component: no fields or methods, so it adds no behaviour.
 */
using UnityEngine;
using Data;
public class equip_info_click : MonoBehaviour 
{

}
