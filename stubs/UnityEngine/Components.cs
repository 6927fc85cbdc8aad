// Stand-in for the Unity engine's built-in components and UI (UnityEngine.UI, UnityEngine.Events):
// each holds the state the game reads and writes; nothing is drawn. Sounds are printed by name.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Types that hold plain state the game reads and writes, and draw nothing.
    /// </summary>
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            // Only prints the clip's name and ignores position and volume, whereas Unity plays the
            // clip from a temporary audio source placed at that position.
            Console.WriteLine("[sound] " + clip.name);
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;

        /// <summary>
        /// The body is empty in this stub, so nothing is resized; Unity sets the image's
        /// RectTransform to its sprite's pixel size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// A click event. Persistent listeners are the ones a scene wires; a copy made by Instantiate
    /// keeps them, pointed at the copy's own components. Listeners added at run time are not copied
    /// and are the only ones RemoveAllListeners removes.
    /// </summary>
    public class UnityEvent
    {
        readonly List<UnityAction> persistent = new List<UnityAction>();
        readonly List<UnityAction> runtime = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            runtime.Add(call);
        }

        public void AddPersistentListener(UnityAction call)
        {
            persistent.Add(call);
        }

        public void RemoveAllListeners()
        {
            runtime.Clear();
        }

        public void Invoke()
        {
            var calls = new List<UnityAction>(persistent);
            calls.AddRange(runtime);
            foreach (UnityAction call in calls)
            {
                call();
            }
        }

        internal UnityEvent CopyFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (UnityAction call in persistent)
            {
                if (call.Target is Object target && map.TryGetValue(target, out Object mapped))
                {
                    copy.persistent.Add((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), mapped, call.Method));
                }
                else
                {
                    copy.persistent.Add(call);
                }
            }
            return copy;
        }
    }
}
