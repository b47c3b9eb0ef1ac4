/*
 * Extension that reparents a child under a parent, resets its local position, rotation and scale,
 * and copies the parent's layer.
 */
using UnityEngine;

namespace Acme.Utils
{
    public static class GameObjectHelper
    {
        public static void Add(this GameObject parent, GameObject child)
        {
            var trans = child.transform;
            trans.parent = parent.transform;
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;
            child.layer = parent.layer;
        }
    }
}
