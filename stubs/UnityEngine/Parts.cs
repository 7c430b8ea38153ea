// Stand-in for the Unity engine: the plain parts the scripts use (rendering, sound, camera, input,
// time, logging, resources).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public enum LineAlignment
    {
        View,
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];
        public LineAlignment alignment;
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        // Stand-in only: the volume of the last PlayOneShot, for the host's print.
        public float lastVolume;

        public void PlayOneShot(AudioClip clip, float volumeScale) => lastVolume = volumeScale;
        public void Play() => isPlaying = true;
    }

    // An orthographic camera over an 800x600 pixel screen, 50 pixels a world unit.
    public class Camera : Behaviour
    {
        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.position + new Vector3((position.x - 400) / 50, (position.y - 300) / 50, position.z);
    }

    public enum KeyCode
    {
        Escape,
    }

    // The host sets the mouse and the keys held each frame; Down and Up compare with the frame before.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static readonly HashSet<string> keysHeld = new HashSet<string>();
        static bool mouseHeldBefore;
        static HashSet<string> keysHeldBefore = new HashSet<string>();

        public static bool GetMouseButton(int button) => mouseHeld;
        public static bool GetMouseButtonDown(int button) => mouseHeld && !mouseHeldBefore;
        public static bool GetMouseButtonUp(int button) => !mouseHeld && mouseHeldBefore;
        public static bool GetKey(string name) => keysHeld.Contains(name);

        public static bool GetKeyDown(KeyCode key) =>
            GetKey(key.ToString().ToLowerInvariant()) && !keysHeldBefore.Contains(key.ToString().ToLowerInvariant());

        internal static void NextFrame()
        {
            mouseHeldBefore = mouseHeld;
            keysHeldBefore = new HashSet<string>(keysHeld);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path) => prefabs[path];

        // Stand-in only: the host registers a prefab under its name; it leaves the scene.
        public static void Add(string path, GameObject prefab)
        {
            Engine.scene.Remove(prefab);
            prefabs[path] = prefab;
        }
    }
}
