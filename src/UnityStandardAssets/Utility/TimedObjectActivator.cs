/*
 * Schedules actions on game objects when this component wakes. Each configured entry activates,
 * deactivates or destroys its target, or reloads the current scene, after its own delay. Delays
 * run as coroutines on this component, except for Destroy, which uses the engine's delayed
 * destroy. Entries set to Call match no case and are skipped.
 */
using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour
    {
        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call,
        }
        /// <summary>
        /// Marked Serializable so the entries can be edited in the Inspector as a nested array.
        /// </summary>
        [Serializable]
        public class Entry
        {
            public GameObject target;
            public Action action;
            public float delay;
        }

        [Serializable]
        public class Entries
        {
            public Entry[] entries;
        }

        public Entries entries = new Entries();

        private void Awake()
        {
            foreach (var entry in entries.entries)
            {
                switch (entry.action)
                {
                    case Action.Activate:
                        StartCoroutine(Activate(entry));
                        break;
                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;
                    case Action.Destroy:
                        Destroy(entry.target, entry.delay);
                        break;
                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }

        private IEnumerator Activate(Entry entry)
        {
            // WaitForSeconds counts scaled time, so setting Time.timeScale to 0 also holds these
            // delays.
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }

        private IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }
        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // This reloads the scene by the index of the one currently loaded, which restarts it
            // from scratch.
            Application.LoadLevel(Application.loadedLevel);
        }
    }
}
