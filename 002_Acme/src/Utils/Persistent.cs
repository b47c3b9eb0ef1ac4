using UnityEngine;

namespace Acme.Utils
{
    public class Persistent : MonoBehaviour
    {
        private static Persistent _instance;

        void Awake()
        {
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

        public static T Get<T>() where T : Component
        {
            var socialized = _instance.gameObject.GetComponent<T>();
            return socialized;
        }

        public static T Add<T>() where T : Component
        {
            var socialized = _instance.gameObject.AddComponent<T>();
            return socialized;
        }

        public static void Remove<T>() where T : Component
        {
            var socialized = _instance.GetComponent<T>();
            if (socialized != null)
            {
                DestroyImmediate(socialized);
            }
        }
    }
}
