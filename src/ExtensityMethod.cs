/*
 * Helpers for lists of Unity objects and for destroying objects both in and out of play mode.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary
{
    public static class ExtensityMethod
    {
        public static void ClearNullItem<T>(ref List<T> list) where T : Object
        {
            // Unity's == treats destroyed objects as null, so destroyed entries are removed too.
            list.RemoveAll(item => item == null);
        }

        public static void ClearListItemGameObject<T>(ref List<T> list) where T : Component
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    Object.DestroyImmediate(list[i].gameObject);
                }
            }
            list.Clear();
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame and gives an error outside play mode, so in
        /// the editor DestroyImmediate is used instead.
        /// </summary>
        public static void DestroyObject(this GameObject gameObject)
        {
            if (Application.isPlaying)
            {
                Object.Destroy(gameObject);
            }
            else
            {
                Object.DestroyImmediate(gameObject);
            }
        }
    }
}
