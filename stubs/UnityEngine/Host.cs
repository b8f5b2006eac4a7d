// A plain stand-in for the Unity engine, which cannot run here: the host's side, which the example
// and the tests drive in place of the engine's player loop and physics messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<(float due, MonoBehaviour owner, IEnumerator routine)> routines = new List<(float, MonoBehaviour, IEnumerator)>();
        internal static KeyCode[] keys = new KeyCode[0];

        public const float Step = 0.02f;

        public static float Horizontal;

        // Builds the scene's objects when SceneManager.LoadScene asks.
        public static Action Build;

        /// <summary>
        /// Plays one frame with these keys pressed in it: Start once, FixedUpdate, the bodies' moves,
        /// Update, then the due Invokes and coroutines.
        /// </summary>
        public static void Frame(params KeyCode[] pressed)
        {
            keys = pressed;
            var live = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            var behaviours = live.OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in behaviours.Where(x => !x.started))
            {
                b.started = true;
                b.Call("Start");
            }
            behaviours.ForEach(b => b.Call("FixedUpdate"));
            live.OfType<Rigidbody2D>().ToList().ForEach(r => r.transform.localPosition += (Vector3)(r.velocity * Step));
            behaviours.ForEach(b => b.Call("Update"));
            foreach (var r in routines.Where(r => r.due <= Time.time).ToList())
            {
                routines.Remove(r);
                if (r.owner)
                {
                    Schedule(r.owner, r.routine);
                }
            }
            keys = new KeyCode[0];
            Time.time += Step;
        }

        /// <summary>
        /// Reports that the contact between a and b begins or ends: trigger messages when either
        /// collider is a trigger, else collision messages, to both objects.
        /// </summary>
        public static void Contact(GameObject a, GameObject b, bool begin)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            bool trigger = ca.isTrigger || cb.isTrigger;
            string message = "On" + (trigger ? "Trigger" : "Collision") + (begin ? "Enter2D" : "Exit2D");
            a.SendMessage(message, trigger ? cb : (object)new Collision2D { gameObject = b });
            b.SendMessage(message, trigger ? ca : (object)new Collision2D { gameObject = a });
        }

        internal static void Schedule(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f), owner, routine));
            }
        }
    }
}
