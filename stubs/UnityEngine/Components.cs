// Stand-in of the Unity engine's components, as plain data with the members the game calls.
// Nothing is drawn or heard; a rigidbody moves only by the player's plain fixed step.

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // The camera on the object tagged MainCamera.
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float drag;
        Vector3 force;

        public void AddForceAtPosition(Vector3 force, Vector3 position) { this.force += force; }

        // One fixed step: the force changes the velocity (less the drag), the velocity the position.
        internal void Step(float dt)
        {
            velocity = (velocity + force * dt) * System.Math.Max(0, 1 - drag * dt);
            force = new Vector3(0, 0, 0);
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Transform transform;
        public ContactPoint[] contacts;

        public Collision(Transform other, Vector3 point)
        {
            transform = other;
            contacts = new[] { new ContactPoint { point = point } };
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool mute;
        public AudioClip clip;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public enum WrapMode { Once = 1 }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;

        public void Play(string animation) { }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }
}
