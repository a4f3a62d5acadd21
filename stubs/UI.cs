// Stand-in for the engine's UI and text parts (UnityEngine.UI, TMPro): each part holds its state;
// nothing is drawn. Also the empty namespaces that the scripts name but do not use.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public int listenerCount => listeners.Count;

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;

        /// <summary>Held in 0..1.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = System.Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        // Listeners that code added are not copied.
        internal override Component CopyTo(GameObject owner)
        {
            Button copy = (Button)base.CopyTo(owner);
            copy.onClick = new UnityEvent();
            return copy;
        }
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
        public float fontSize;
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.Networking
{
}

namespace UnityEngine.Purchasing
{
}
