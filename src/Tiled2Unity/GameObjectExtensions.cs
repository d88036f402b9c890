/*
 * Returns a GameObject's existing component of type T, adding a new one only when GetComponent
 * finds none.
 */
namespace Tiled2Unity
{
    using UnityEngine;

    public static class GameObjectExtensions
    {
        // Same functionality as Unity 5 helper function
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (null != component)
            {
                return component;
            }

            // Reached only when no component of type T exists, so no duplicate is added.
            return gameObject.AddComponent<T>();
        }
    }
}
