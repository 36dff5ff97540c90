// Stand-ins for the Unity engine's rendering, animation and audio parts. Nothing is drawn or played
// here: renderers, materials, particle systems, canvases, animators and audio sources keep the values
// set on them. The camera does real orthographic math between the world and the screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out var value) ? value : 0f;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public Vector4 GetVector(string name)
        {
            return vectors.TryGetValue(name, out var value) ? value : new Vector4(0f, 0f, 0f, 0f);
        }

        public void SetVector(string name, Vector4 value)
        {
            vectors[name] = value;
        }
    }

    public class ParticleSystem : Component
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

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool mute { get; set; }

        public bool loop { get; set; }

        public bool isPlaying { get; private set; }

        /// <summary>The clips given to PlayOneShot, in order.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        /// <summary>
        /// isPlaying then stays true until Stop, since no clip time passes in this stub, unlike
        /// Unity, where it turns false when a non-looping clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShots.Add(clip);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out var value) && value;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }

        public float planeDistance { get; set; } = 100f;
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;

        /// <summary>Half the height of the view in world units.</summary>
        public float orthographicSize { get; set; } = 5f;

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        /// <summary>
        /// Always orthographic, ignoring the orthographic flag and the camera's rotation in this
        /// stub, unlike Unity; with size 5 and height 1000, one world unit spans 100 pixels.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var unitsPerPixel = 2f * orthographicSize / pixelHeight;
            var offset = position - transform.position;
            return new Vector3(pixelWidth / 2f + offset.x / unitsPerPixel, pixelHeight / 2f + offset.y / unitsPerPixel, offset.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var unitsPerPixel = 2f * orthographicSize / pixelHeight;
            var camera = transform.position;
            return new Vector3(camera.x + (position.x - pixelWidth / 2f) * unitsPerPixel, camera.y + (position.y - pixelHeight / 2f) * unitsPerPixel, camera.z + position.z);
        }
    }
}
