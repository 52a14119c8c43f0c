// Stand-in for Unity's UI, events and scene loading (UnityEngine.UI, .Events, .SceneManagement).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new();
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class RawImage : Component
    {
        public Texture texture;
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        public event Action<AsyncOperation> completed;
        internal void Complete() => completed?.Invoke(this);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Set by the host: a builder per scene name.</summary>
        public static readonly Dictionary<string, Action> Builders = new();

        /// <summary>On the next frame: the current scene's objects are destroyed, the scene is built, completed is raised.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.Operations.Add(() =>
            {
                foreach (var root in Engine.Roots.ToArray()) Object.Destroy(root);
                Builders[sceneName]();
                operation.Complete();
            });
            return operation;
        }
    }
}

// Namespaces that src/ names in a using and whose members it does not call.
namespace UnityEngine.EventSystems { internal class Marker { } }
namespace UnityEngine.UIElements { internal class Marker { } }
namespace UnityEngine.Networking { internal class Marker { } }
namespace Unity.VisualScripting { internal class Marker { } }
