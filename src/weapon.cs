/*
 * Attaches the weapon to an object named cart on touching it while not under a Character, making
 * its Rigidbody kinematic so it rides along.
 */
using UnityEngine;
namespace Yandere
{
    public class weapon : MonoBehaviour
    {
        public int maxBullets, bullets, magazine;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnTriggerEnter(Collider other)
        {
            Character cc = gameObject.transform.root.GetComponent<Character>();
            if (other.name == "cart" && cc == null)
            {
                transform.SetParent(other.transform);
                GetComponent<Rigidbody>().isKinematic = true;
            }
        }
    }
}
