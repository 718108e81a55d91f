using UnityEngine;

namespace EduUtils.Events
{
    public static class GameObjectExt
    {
        // The object's T component; added when it has none.
        public static T GetOrAddComponent<T>(this GameObject go) where T : Component
        {
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }
    }
}
