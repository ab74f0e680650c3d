/*
 * Stand-ins for the Unity engine's audio, camera, mesh, texture, collider and legacy animation
 * types: they hold what the game sets and do nothing a player would hear or see, since nothing is
 * rendered here. Not the engine.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Mesh : Object { }
    public class Material : Object { public Texture mainTexture; }
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>Clips started with PlayOneShot, latest last.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 1f;
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.sceneObjects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        /// <summary>Screen pixels to world units: the screen's height spans twice orthographicSize around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z);
        }
    }

    public class Renderer : Component { public Material material = new Material(); }
    public class MeshFilter : Component { public Mesh mesh; }
    public class BoxCollider : Component { public Vector3 size = Vector3.one; }

    public class Animation : Behaviour
    {
        public string playing;
        public bool Play() { playing = "default"; return true; }
        public bool Play(string name) { playing = name; return true; }
    }
}
