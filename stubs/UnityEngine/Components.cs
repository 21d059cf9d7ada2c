// A plain stand-in for the Unity engine, not the engine: the components, assets, input and
// physics queries that src/ and example/ call. There is no renderer and no physics simulation.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Renderer : Component
    {
        Material own;

        public bool enabled = true;

        // Each renderer gets a material of its own, as Unity's renderer.material does.
        public Material material => own ??= new Material { name = name };
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.GetValueOrDefault(name);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public static class Input
    {
        internal static bool mouseDown;

        // There is no screen: a screen point is the world point under the cursor.
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Camera>();

        // From the camera through the world point under the cursor.
        public Ray ScreenPointToRay(Vector3 point)
        {
            Vector3 d = point - transform.position;
            return new Ray { origin = transform.position, direction = d * (1 / d.magnitude) };
        }
    }

    public static class Physics
    {
        // The nearest collider whose object lies within 4 cm of the ray.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                Vector3 p = c.transform.position - ray.origin;
                float t = p.x * ray.direction.x + p.y * ray.direction.y + p.z * ray.direction.z;
                if (t >= 0 && t < nearest && (p - ray.direction * t).magnitude < 0.04f)
                {
                    nearest = t;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }
    }

    public static class Resources
    {
        // A prefab is the text file Resources/<path>.prefab beside the program, naming its
        // components one a line. It stays out of the scene; Instantiate copies it in.
        public static Object Load(string path)
        {
            GameObject prefab = new GameObject(Path.GetFileName(path));
            GameObject.all.Remove(prefab);
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")))
            {
                prefab.AddComponent(typeof(Object).Assembly.GetType("UnityEngine." + line.Trim(), true));
            }
            return prefab;
        }

        // Art is missing here: a blank asset named after its path.
        public static T Load<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }
}
