// Stand-in for the Unity engine's built-in components and assets (namespace UnityEngine): they
// keep their state and no more; nothing is drawn, simulated or heard.
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder image.</summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>A blank placeholder sound of a given length in seconds.</summary>
    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length = 1)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class Rigidbody2D : Component
    {
        /// <summary>Kept as set; nothing moves the body.</summary>
        public Vector2 velocity;

        public void AddForce(Vector2 force) => velocity += force;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public readonly Collider2D collider;

        internal Collision2D(Collider2D other)
        {
            collider = other;
        }

        public GameObject gameObject => collider.gameObject;
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            public float duration;
        }

        public MainModule main = new MainModule { duration = 1 };
        float stopsAt = -1;

        public void Play() => stopsAt = Time.time + main.duration;
        public void Stop() => stopsAt = -1;
        public bool isStopped => Time.time >= stopsAt;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        float playsUntil = -1;

        public bool isPlaying => Time.time < playsUntil;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip shot, float volumeScale = 1) => playsUntil = Time.time + (shot ? shot.length : 0);
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(gameObject => gameObject.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);

        /// <summary>There is no screen: a screen point is already a world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
