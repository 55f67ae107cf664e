// Stand-in for the TopDown Engine asset's MoreMountains.Tools: events, singletons, the state
// machine, debug logging, attributes and scene loading; only what the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MoreMountains.Tools
{
    public interface MMEventListener<T>
    {
        void OnMMEvent(T eventType);
    }

    public static class MMEventManager
    {
        private static readonly Dictionary<Type, List<object>> listeners = new Dictionary<Type, List<object>>();

        public static void AddListener<T>(MMEventListener<T> listener)
        {
            if (!listeners.TryGetValue(typeof(T), out var list)) listeners[typeof(T)] = list = new List<object>();
            if (!list.Contains(listener)) list.Add(listener);
        }

        public static void RemoveListener<T>(MMEventListener<T> listener)
        {
            if (listeners.TryGetValue(typeof(T), out var list)) list.Remove(listener);
        }

        public static void TriggerEvent<T>(T newEvent)
        {
            if (!listeners.TryGetValue(typeof(T), out var list)) return;
            foreach (MMEventListener<T> listener in list.ToList()) listener.OnMMEvent(newEvent);
        }
    }

    public static class EventRegister
    {
        public static void MMEventStartListening<T>(this MMEventListener<T> caller) => MMEventManager.AddListener(caller);
        public static void MMEventStopListening<T>(this MMEventListener<T> caller) => MMEventManager.RemoveListener(caller);
    }

    public struct MMGameEvent
    {
        public string EventName;

        public MMGameEvent(string newName)
        {
            EventName = newName;
        }

        public static void Trigger(string newName) => MMEventManager.TriggerEvent(new MMGameEvent(newName));
    }

    public class MMSingleton<T> : MonoBehaviour where T : Component
    {
        /// <summary>
        /// Finds the object on every read and never caches it, unlike the real MMSingleton, which
        /// keeps the instance it found.
        /// </summary>
        public static T Instance => FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
    }

    public class MMPersistentSingleton<T> : MonoBehaviour where T : Component
    {
        public static T Instance
        {
            get
            {
                var instance = MMSingleton<T>.Instance;
                DontDestroyOnLoad(instance.gameObject);
                return instance;
            }
        }
    }

    public class MMStateMachine<T> where T : struct
    {
        public T CurrentState { get; protected set; }
    }

    public static class MMDebug
    {
        /// <summary>
        /// Ignores timePrecision and displayFrameCount; the real method prefixes the time and
        /// frame.
        /// </summary>
        public static void DebugLogTime(object message, string color = "", int timePrecision = 3, bool displayFrameCount = true) =>
            Debug.Log(color == "" ? message : $"<color={color}>{message}</color>");
    }

    public static class MMGameObjectExtensions
    {
        public static T MMGetComponentNoAlloc<T>(this GameObject gameObject) where T : Component => gameObject.GetComponent<T>();
    }

    public static class MMSceneLoadingManager
    {
        /// <summary>Loads the loading scene, then the target scene.</summary>
        public static void LoadScene(string sceneToLoad, string loadingSceneName)
        {
            // Both scenes load at once here, while the real manager loads the loading scene and
            // has it load the target asynchronously.
            SceneManager.LoadScene(loadingSceneName);
            SceneManager.LoadScene(sceneToLoad);
        }
    }

    public class MMReadOnlyAttribute : Attribute { }

    public class MMHiddenPropertiesAttribute : Attribute
    {
        public MMHiddenPropertiesAttribute(params string[] propertiesNames) { }
    }
}
