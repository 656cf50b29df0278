/*
 * Pair of an integer condition type and its parameter, both starting at 0.
 */
using UnityEngine;
//帮派
namespace Game.Core{
public class UnionCondition
{
	public int condition=0;
	public int param=0;
}
}
