using UnityEngine;

namespace Yandere
{
    public class Mime : MonoBehaviour
    {
        // The mine blows up and is gone from the scene.
        public void Explore()
        {
            Destroy(gameObject);
        }
    }
}
