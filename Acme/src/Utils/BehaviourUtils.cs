/*
 * Helpers that reuse an existing MonoBehaviour when one can be found and create one when none
 * exists. The InstantiateIfNotExists overloads search the loaded scenes by component type, and
 * GetOrAddComponentTo finds or creates a GameObject by name and then adds the component to it if
 * it is missing.
 */
using UnityEngine;

namespace Acme.Utils
{
    public class BehaviourUtils
    {
        /// <summary>
        /// FindObjectOfType returns only active objects. When none is found, a new unnamed
        /// GameObject is parented under root and given the component.
        /// </summary>
        public static T InstantiateIfNotExists<T> (Transform root) where T : MonoBehaviour
        {
            var value = GameObject.FindObjectOfType<T>();
            if (value == null)
            {
                var obj = new GameObject();
                obj.transform.SetParent(root);
                return obj.AddComponent<T>();
            }

            return value;
        }

        public static T InstantiateIfNotExists<T>(Transform root, string name ) where T : MonoBehaviour
        {
            var value = GameObject.FindObjectOfType<T>();
            if (value == null)
            {
                var obj = new GameObject();
                obj.transform.SetParent(root);
                value = obj.AddComponent<T>();
            }

            // The rename applies to a found instance too, not only a newly created one. A null or
            // empty name keeps the current name.
            if (!string.IsNullOrEmpty(name))
            {
                value.gameObject.name = name;
            }

            return value;
        }

        /// <summary>
        /// GameObject.Find matches active objects by name; a missing object is created at the scene
        /// root under that name.
        /// </summary>
        public static T GetOrAddComponentTo<T>( string rootName) where T : MonoBehaviour
        {
            var go = GameObject.Find(rootName);
            if (go == null)
            {
                go = new GameObject();
                go.name = rootName;
            }

            var instance = go.GetComponent<T>();
            if (instance == null)
            {
                instance = go.AddComponent<T>();
            }

            return instance;
        }
    }

}
