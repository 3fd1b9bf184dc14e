// Stands in for the Unity engine's UI, TextMeshPro, scene management and events: only the members that are called.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }

        // The listeners for a copied object: a call on one of the original's components goes to the copy's.
        internal UnityEvent Copy(List<Component> original, List<Component> copy) => new UnityEvent
        {
            listeners = listeners.Select(call => call.Target is Component c && original.Contains(c)
                ? (Action)Delegate.CreateDelegate(typeof(Action), copy[original.IndexOf(c)], call.Method)
                : call).ToList()
        };
    }

    public class UnityEvent<T>
    {
        private readonly List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> call) => listeners.Add(call);

        public void Invoke(T value)
        {
            foreach (var call in listeners.ToArray()) call(value);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color32 color;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }

    public class TMP_InputField : UnityEngine.Behaviour
    {
        public string text = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
    }
}
