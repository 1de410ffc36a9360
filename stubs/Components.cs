// Stand-in for the Unity engine: the plain components that the scripts set and read, with no
// rendering, sound or animation behind them.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bools.TryGetValue(name, out bool value);
            return value;
        }

        // A copy starts from the default parameters, as in Unity.
        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.bools = new Dictionary<string, bool>();
            return copy;
        }
    }

    public class Camera : Behaviour
    {
        public float depth;
    }

    public class Canvas : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            // In this stub isPlaying stays true once Play is called; Unity clears it when the clip
            // ends.
            isPlaying = true;
        }
    }

    public class Light : Behaviour
    {
        public Color color;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners)
            {
                call();
            }
        }
    }
}
