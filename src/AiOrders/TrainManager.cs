/*
 * Empty MonoBehaviour; attaching it adds no behaviour of its own.
 */
using UnityEngine;

namespace AiOrders
{
    public class TrainManager : MonoBehaviour
    {
    }
}
