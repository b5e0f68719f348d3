// Stand-in for the engine: sound, lights, renderers, particles, cameras and terrain as plain state.
// Nothing is drawn and no sound is played.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// Plays from Play or PlayOneShot until Stop or, unless looping, until the clip's length has
    /// passed in real time.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;
        float end;

        public bool isPlaying
        {
            get { return playing && (loop || Time.unscaledTime < end); }
        }

        public void Play()
        {
            playing = true;
            end = Time.unscaledTime + (clip != null ? clip.length : 0);
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1)
        {
            if (oneShot != null)
            {
                end = Math.Max(isPlaying ? end : 0, Time.unscaledTime + oneShot.length);
                playing = true;
            }
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Light : Behaviour
    {
        public float range = 10;
        public float intensity = 1;
    }

    public class LensFlare : Behaviour
    {
        public float brightness = 1;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        float startWidth;
        float endWidth;

        public void SetPositions(Vector3[] newPositions)
        {
            positions = newPositions;
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    /// <summary>
    /// Plays from the start until Stop; alive while it or, when asked, a child system plays.
    /// </summary>
    public class ParticleSystem : Component
    {
        bool playing = true;

        public void Stop()
        {
            playing = false;
        }

        public bool IsAlive(bool withChildren)
        {
            return withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true).Any(p => p.playing) : playing;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }
    }

    public class GUITexture : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;

        public static Terrain activeTerrain
        {
            get { return FindObjectOfType<Terrain>(); }
        }
    }

    /// <summary>
    /// The splat weights, indexed [y, x, layer]; the host fills them with SetAlphamaps.
    /// </summary>
    public class TerrainData : Object
    {
        public Vector3 size;
        float[,,] alphamaps = new float[0, 0, 0];

        public int alphamapWidth
        {
            get { return alphamaps.GetLength(1); }
        }

        public int alphamapHeight
        {
            get { return alphamaps.GetLength(0); }
        }

        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            float[,,] map = new float[height, width, alphamaps.GetLength(2)];
            Copy(alphamaps, -x, -y, map);
            return map;
        }

        /// <summary>
        /// Grows the maps to take the block at (x, y).
        /// </summary>
        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            int height = Math.Max(alphamapHeight, y + map.GetLength(0));
            int width = Math.Max(alphamapWidth, x + map.GetLength(1));
            float[,,] grown = new float[height, width, Math.Max(alphamaps.GetLength(2), map.GetLength(2))];
            Copy(alphamaps, 0, 0, grown);
            Copy(map, x, y, grown);
            alphamaps = grown;
        }

        /// <summary>
        /// Writes each cell of from that falls inside to, shifted by (x, y).
        /// </summary>
        static void Copy(float[,,] from, int x, int y, float[,,] to)
        {
            for (int i = Math.Max(0, -y); i < from.GetLength(0) && i + y < to.GetLength(0); i++)
            {
                for (int j = Math.Max(0, -x); j < from.GetLength(1) && j + x < to.GetLength(1); j++)
                {
                    for (int layer = 0; layer < from.GetLength(2) && layer < to.GetLength(2); layer++)
                    {
                        to[i + y, j + x, layer] = from[i, j, layer];
                    }
                }
            }
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
