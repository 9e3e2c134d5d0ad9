/*
 * Gives code that isn't a MonoBehaviour a per-frame hook: one component, kept alive across scene
 * loads, raises Updated from Unity's Update on every frame. Make creates that component lazily on
 * a GameObject named MonoBehaviourManager and caches it in a static field, so later calls return
 * the same component.
 */
using Brametor.Common.Mono.API;
using System;
using UnityEngine;

namespace Brametor.Common.Mono.Impl
{
    public class MonoBehaviourManager : MonoBehaviour, IMonoBehaviourManager
    {
        #region Event 
        public event EventHandler Updated;

        protected virtual void OnUpdated(EventArgs e)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call can't cause a null invocation.
            var handler = Updated;
            if (handler != null)
                handler(this, e);
        }
        #endregion

        private static MonoBehaviourManager instance;

        public static MonoBehaviourManager Make()
        {
            // Unity's overloaded == makes a destroyed component compare equal to null, so a
            // destroyed instance is created again here.
            if (instance == null)
                instance = GetInstance("MonoBehaviourManager");
            return instance;
        }

        private static MonoBehaviourManager GetInstance(string name)
        {
            var gameObject = GameObject.Find(name);
            if(gameObject == null)
                gameObject = new GameObject(name);
            // Find reuses a live object with that name, but a new component is added to it in
            // either case.
            return gameObject.AddComponent<MonoBehaviourManager>();
        }

        private void Awake()
        {
            // Without this, the next scene load would destroy the object and Updated would stop
            // firing.
            DontDestroyOnLoad(gameObject);
        }

        private void Update()
        {
            OnUpdated(EventArgs.Empty);
        }
    }
}
