// Stand-in for UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems and
// UnityEngine.SceneManagement: the members the game scripts call. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        // Calls wired in a scene or prefab (target and method name); they survive Instantiate.
        readonly List<(Object target, string method)> persistent = new List<(Object, string)>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void AddPersistentListener(Object target, string method) { persistent.Add((target, method)); }

        public void Invoke()
        {
            foreach ((Object target, string method) in persistent.ToArray())
                if (target != null) Host.Call(target, method);
            foreach (UnityAction call in listeners.ToArray()) Host.Guard(() => call());
        }

        internal UnityEvent Clone(Dictionary<Object, Object> map)
        {
            UnityEvent copy = (UnityEvent)System.Activator.CreateInstance(GetType());
            foreach ((Object target, string method) in persistent) copy.persistent.Add(((Object)Host.Remap(target, map), method));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : MonoBehaviour
    {
        /// <summary>The child Text that shows what was typed.</summary>
        public Text textComponent;
        [SerializeField] string value = "";

        public string text
        {
            get { return value; }
            set { this.value = value ?? ""; if (textComponent != null) textComponent.text = this.value; }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        /// <summary>
        /// Unity also drops a disabled EventSystem from current; this stub only sets current on
        /// enable and never clears it.
        /// </summary>
        void OnEnable() { current = this; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// This stub's SceneManager has no members, unlike Unity's, which loads, unloads and reports
    /// scenes.
    /// </summary>
    public static class SceneManager { }
}
