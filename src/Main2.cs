/*
 * Declares an empty behaviour with no fields or methods.
 */
using UnityEngine;

namespace iRobi
{
    public class Main2 : MonoBehaviour
    {
    }
}
