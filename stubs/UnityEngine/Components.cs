// Stand-in for Unity's engine: the built-in components that the scripts touch. Nothing is drawn,
// simulated or heard: each keeps the state that the scripts set and read.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
        public Vector3 center;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>Its size about the object's position plus its offset: Physics2D answers with it.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Playback is a state: a clip plays for its length of game time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        float endsAt = -1f;
        float pausedLeft = -1f;

        public bool isPlaying { get { return endsAt >= 0f && (loop || Time.time < endsAt); } }

        /// <summary>Starts again from the beginning, or goes on after Pause.</summary>
        public void Play()
        {
            endsAt = Time.time + (pausedLeft >= 0f ? pausedLeft : clip != null ? clip.length : 0f);
            pausedLeft = -1f;
        }

        public void Pause()
        {
            if (isPlaying) pausedLeft = endsAt - Time.time;
            endsAt = -1f;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { }

        public void Stop() { endsAt = -1f; pausedLeft = -1f; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public float orthographicSize = 1f;
        public float aspect = (float)Screen.width / Screen.height;

        /// <summary>A plain orthographic view: the screen's centre is the camera's position, and its
        /// height is twice orthographicSize; a point's z is its distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - Screen.height / 2f) * unit, p.z + position.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - p.x) / unit, Screen.height / 2f + (position.y - p.y) / unit, position.z - p.z);
        }
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 1136;
        public static ScreenOrientation orientation = ScreenOrientation.AutoRotation;
    }

    /// <summary>The immediate-mode GUI: nothing is drawn.</summary>
    public static class GUI
    {
        public static int depth;

        public static void DrawTexture(Rect position, Texture image) { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
    }
}
