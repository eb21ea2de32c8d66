/*
 * Keeps one static instance per MonoBehaviour type T, which components register themselves into
 * when Unity calls Awake or OnEnable.
 */
using System;
using UnityEngine;

namespace DorlaVio.Common
{
    /// <summary>
    /// Base class for non-creatable singleton type classes.
    /// </summary>
    public class NGSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        private static string TypeName { get { return typeof(T).Name; } }

        public static T Instance
        {
            get { return instance; }
        }

        public void Awake()
        {
            // A second Awake only warns, then overwrites the stored instance, so the most recently
            // awoken object wins.
            if (instance != null)
            {
                Debug.LogWarning(String.Format("More than one {0} in scene", TypeName), this);
            }
            // The cast goes through object because this is not statically known to be T.
            instance = (T)(object)this;
        }

        public void OnEnable()
        {
            // OnEnable fills only an empty slot and never displaces an existing instance.
            if (instance == null)
            {
                Debug.Log(String.Format("Auto-setting {0} instance", TypeName), this);
                instance = (T)(object)this;
            }
        }
    }
}
