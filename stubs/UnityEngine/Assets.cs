// Stand-in for the Unity engine's assets and plain components: Sprite, Texture, Material, Renderer,
// AudioSource (keeps isPlaying, mute and volume; no sound), Collider and Rigidbody (no physics).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        internal Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;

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

    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePosition = 14,
        FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints { get; set; }
    }
}
