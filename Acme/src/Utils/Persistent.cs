/*
 * Keeps one GameObject alive across scene loads and lets static callers get, add or remove
 * components on it.
 */
using UnityEngine;

namespace Acme.Utils
{
    public class Persistent : MonoBehaviour
    {
        private static Persistent _instance;

        void Awake()
        {
            // A second Persistent destroys its whole GameObject at once, so only the first
            // instance survives.
            if (Persistent._instance != null)
            {
                DestroyImmediate(gameObject);
            }
            else
            {
                DontDestroyOnLoad(this);
                Persistent._instance = this;
            }
        }

        /// <summary>
        /// Get, Add and Remove dereference _instance, so a Persistent must have run Awake before
        /// they are called.
        /// </summary>
        public static T Get<T>() where T : Component
        {
            return _instance.gameObject.GetComponent<T>();
        }

        public static T Add<T>() where T : Component
        {
            return _instance.gameObject.AddComponent<T>();
        }

        public static void Remove<T>() where T : Component
        {
            var component = _instance.GetComponent<T>();
            if (component != null)
            {
                DestroyImmediate(component);
            }
        }
    }
}
