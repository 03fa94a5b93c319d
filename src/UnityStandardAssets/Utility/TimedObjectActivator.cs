/*
 * Schedules one-time actions on GameObjects from a list edited in the inspector. Each entry names
 * a target, an action and a delay in seconds. Awake goes through the list once and starts a
 * coroutine or a timed Destroy for each entry, and these later activate, deactivate, destroy or
 * reload.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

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
            Call
        }

        public Entries entries = new Entries();

        // Use this for initialization
        void Awake ()
        {
            // Every entry is scheduled at once, so delays count from Awake and do not chain. For
            // example, delays 1 and 3 fire at 1 and 3 seconds.
            foreach (var entry in entries.entries)
            {
                switch(entry.action)
                {
                case Action.Activate:
                    StartCoroutine(Activate(entry));
                    break;

                case Action.Deactivate:
                    StartCoroutine(Deactivate(entry));
                    break;

                case Action.Destroy:
                    // Destroy with a delay uses the engine's own timer, so it needs no coroutine.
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
            // WaitForSeconds runs on scaled time, and the coroutine stops if this component's
            // object is disabled or destroyed first.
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

            // Loads by name the scene at loaded-scene index 0, not necessarily the active scene.
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }

        [Serializable]
        public class Entry
        {
            // the object on which to perform the action
            public GameObject target;

            // the action to perform on the target
            public Action action;

            // the delay after which the action will be performed
            public float delay;
        }

        [Serializable]
        public class Entries
        {
            public Entry[] entries;
        }
    }
}
