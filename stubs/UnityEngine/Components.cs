// Stand-in for the Unity engine's built-in components (not the engine): state only, no sound or rendering.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float pitch = 1;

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

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public void SetBool(string name, bool value)
        {
            m_values[name] = value;
        }

        public bool GetBool(string name) => m_values.TryGetValue(name, out object v) && (bool)v;

        public void SetFloat(string name, float value)
        {
            m_values[name] = value;
        }

        public float GetFloat(string name) => m_values.TryGetValue(name, out object v) ? (float)v : 0;
    }

    public class Animation : Behaviour
    {
        public bool playAutomatically = true;

        public bool isPlaying { get; private set; }

        void Start()
        {
            if (playAutomatically)
            {
                Play();
            }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Material : Object
    {
    }

    public class LineRenderer : Component
    {
        readonly Vector3[] m_positions = new Vector3[2];

        public float startWidth, endWidth;
        public Color startColor, endColor;
        public Material material;

        public void SetPosition(int index, Vector3 position)
        {
            m_positions[index] = position;
        }

        public Vector3 GetPosition(int index) => m_positions[index];
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        // The first active camera tagged MainCamera.
        public static Camera main => EngineLoop.ActiveObjects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }
}
