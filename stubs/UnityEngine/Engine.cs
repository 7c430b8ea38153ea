// Stand-in for the Unity engine: the player loop, which the host drives one frame at a time, with
// its plain circle physics and scene loading.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Each Frame call advances time by 0.02 s. It runs Start for new behaviours, then FixedUpdate,
    /// the circle physics, Update and due coroutines, then any requested scene load and queued
    /// destroys, and last records input for the next frame's Down and Up tests.
    /// </summary>
    public static class Engine
    {
        public const float deltaTime = 0.02f;
        internal const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator steps, float due)> routines =
            new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly HashSet<(CircleCollider2D, CircleCollider2D)> touching =
            new HashSet<(CircleCollider2D, CircleCollider2D)>();
        static int frames;

        public static bool Waiting => routines.Count > 0;

        public static void Reset()
        {
            scene.ForEach(obj => obj.gone = true);
            scene.Clear();
            destroyed.Clear();
            routines.Clear();
            touching.Clear();
            frames = 0;
            Time.time = 0;
            SceneManager.requested = null;
            Input.mouseHeld = false;
            Input.keysHeld.Clear();
            Input.NextFrame();
        }

        public static void Frame()
        {
            Time.time = ++frames * deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours().Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            // Unity calls FixedUpdate on its own step, zero or more times a frame, and skips
            // disabled behaviours; here every behaviour, enabled or not, gets it once a frame.
            foreach (MonoBehaviour behaviour in Behaviours()) Send(behaviour, "FixedUpdate");
            Physics();
            foreach (MonoBehaviour behaviour in Behaviours()) Send(behaviour, "Update");
            routines.RemoveAll(routine => !routine.owner);
            foreach (var routine in routines.Where(routine => routine.due <= Time.time).ToList())
            {
                routines.Remove(routine);
                Resume(routine.owner, routine.steps);
            }
            if (SceneManager.requested != null) LoadScene();
            foreach (GameObject obj in destroyed.Distinct().ToList())
            {
                if (!obj) continue;
                obj.gone = true;
                scene.Remove(obj);
                obj.components.ForEach(part => Send(part, "OnDestroy"));
            }
            destroyed.Clear();
            Input.NextFrame();
        }

        internal static void Send(Component part, string message, params object[] args)
        {
            if (part is MonoBehaviour) part.GetType().GetMethod(message, AnyMethod)?.Invoke(part, args);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator steps)
        {
            if (owner && steps.MoveNext())
                routines.Add((owner, steps, Time.time + ((steps.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static List<MonoBehaviour> Behaviours() => Object.FindObjectsOfType<MonoBehaviour>().ToList();

        // Bodies move by their velocity, damped by drag; two bodies that start to touch swap their
        // velocity parts along the line between their centres, and both sides hear of the contact.
        static void Physics()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.velocity /= 1 + body.drag * deltaTime;
                Vector3 at = body.transform.position;
                body.transform.position = new Vector3(at.x + body.velocity.x * deltaTime, at.y + body.velocity.y * deltaTime, at.z);
            }
            CircleCollider2D[] circles = Object.FindObjectsOfType<CircleCollider2D>();
            for (int i = 0; i < circles.Length; i++)
                for (int j = i + 1; j < circles.Length; j++)
                {
                    CircleCollider2D a = circles[i], b = circles[j];
                    Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>(), bodyB = b.GetComponent<Rigidbody2D>();
                    Vector2 apart = b.transform.position - a.transform.position;
                    if (!bodyA && !bodyB) continue;
                    if (apart.magnitude >= a.radius + b.radius)
                    {
                        touching.Remove((a, b));
                        continue;
                    }
                    if (!touching.Add((a, b))) continue;
                    Vector2 velocityA = bodyA ? bodyA.velocity : Vector2.zero, velocityB = bodyB ? bodyB.velocity : Vector2.zero;
                    // Unlike in Unity's physics, mass and bounciness play no part here and
                    // overlapping bodies are not pushed apart.
                    if (bodyA && bodyB)
                    {
                        Vector2 normal = apart / apart.magnitude;
                        float closing = (velocityA.x - velocityB.x) * normal.x + (velocityA.y - velocityB.y) * normal.y;
                        bodyA.velocity = velocityA - normal * closing;
                        bodyB.velocity = velocityB + normal * closing;
                    }
                    a.gameObject.components.ToList().ForEach(part => Send(part, "OnCollisionEnter2D",
                        new Collision2D { collider = b, relativeVelocity = velocityA - velocityB }));
                    b.gameObject.components.ToList().ForEach(part => Send(part, "OnCollisionEnter2D",
                        new Collision2D { collider = a, relativeVelocity = velocityB - velocityA }));
                }
        }

        // Drops the scene's objects but those kept by DontDestroyOnLoad and builds the requested one.
        static void LoadScene()
        {
            foreach (GameObject obj in scene.Where(obj => !obj.kept).ToList())
            {
                obj.gone = true;
                scene.Remove(obj);
            }
            touching.Clear();
            SceneManager.active = SceneManager.requested;
            SceneManager.requested = null;
            SceneManager.builders[SceneManager.active]();
        }
    }
}
