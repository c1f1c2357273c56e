// Stand-in for Unity's built-in components (UnityEngine is not available here): only what the
// game's scripts and the host example call. Nothing is drawn and no sound is played; a Rigidbody
// only moves by its velocity (mass 1), and contacts are reported by the host.
using System;
using System.IO;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float drag;

        public Quaternion rotation { get { return transform.rotation; } }

        /// <summary>
        /// A continuous force over one physics step.
        /// </summary>
        public void AddForce(Vector3 force) { velocity = velocity + force * Time.fixedDeltaTime; }

        /// <summary>
        /// An impulse away from the explosion, falling linearly to nothing at its radius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 away = transform.position - explosionPosition;
            if (away.magnitude <= explosionRadius)
                velocity = velocity + away.normalized * (explosionForce * (1 - away.magnitude / explosionRadius));
        }

        public void MovePosition(Vector3 position) { transform.position = position; }

        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        internal void Step(float time)
        {
            velocity = velocity / (1 + drag * time);
            transform.position = transform.position + velocity * time;
            float turn = angularVelocity.magnitude;
            if (turn > 0)
                transform.rotation = Quaternion.AngleAxis(turn * time * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        internal Collision(GameObject gameObject) { this.gameObject = gameObject; }

        public GameObject gameObject { get; private set; }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;

        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void Play() { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/&lt;path&gt;.txt from the program's folder; null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
        }
    }
}
