// Stand-in for the Unity engine's UI, audio mixer, events and TextMesh Pro API (not the engine): state only, nothing drawn or heard.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float m_value, m_minValue, m_maxValue = 1;

        public class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged { get; } = new SliderEvent();

        // Kept within minValue..maxValue; a change is raised to onValueChanged.
        public float value
        {
            get => m_value;
            set
            {
                float v = System.Math.Clamp(value, m_minValue, m_maxValue);
                if (v != m_value)
                {
                    m_value = v;
                    onValueChanged.Invoke(v);
                }
            }
        }

        public float minValue
        {
            get => m_minValue;
            set
            {
                m_minValue = value;
                this.value = m_value;
            }
        }

        public float maxValue
        {
            get => m_maxValue;
            set
            {
                m_maxValue = value;
                this.value = m_value;
            }
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_values = new Dictionary<string, float>();

        /// <summary>
        /// Any name is stored and true returned, while Unity returns false for a parameter the
        /// mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            m_values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => m_values.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            // Listeners run in the order added, and unlike Unity's event none can be removed.
            m_listeners.ForEach(l => l(arg0));
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
