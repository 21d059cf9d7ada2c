/*
 * A behaviour holding a single public int field.
 */
using UnityEngine;

namespace Yandere
{
    public class house : MonoBehaviour
    {
        public int no;
    }
}
