// Stand-in for Unity's rendering types. Nothing is drawn here: Camera maps screen points to the
// world, renderers, sprites, textures and materials keep their values, Graphics.Blit draws nothing,
// ParticleSystem plays for its duration, GUI.Label collects its text for the screen print, and
// Screen is 1080 x 1920 unless the host sets it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;

        public float aspect => (float)Screen.width / Screen.height;

        // The first enabled camera on an active scene object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.SceneList())
                {
                    Camera camera = go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        // Orthographic: the screen spans 2 x orthographicSize world units vertically; z is the
        // distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize, halfWidth = orthographicSize * aspect;
            Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    // Made with Sprite.Create, as in Unity; the name is the builder's to set.
    public sealed class Sprite : Object
    {
        private Sprite()
        {
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public sealed class Shader : Object
    {
        private Shader()
        {
        }

        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Vector4> _vectors = new Dictionary<string, Vector4>();

        public Material(Shader shader) => this.shader = shader;

        public Shader shader { get; }

        public void SetFloat(string name, float value) => _floats[name] = value;

        public float GetFloat(string name) => _floats.TryGetValue(name, out float value) ? value : 0;

        public void SetVector(string name, Vector4 value) => _vectors[name] = value;

        public Vector4 GetVector(string name) => _vectors.TryGetValue(name, out Vector4 value) ? value : default;
    }

    public static class Graphics
    {
        // There are no pixels to copy or shade.
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }
    }

    public enum ParticleSystemSimulationSpace
    {
        Local = 0,
        World = 1
    }

    // Plays for its duration in scaled time; no particles are made.
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public Color startColor = Color.white;
        public float startSpeed = 5;
        public float startSize = 1;
        public ParticleSystemSimulationSpace simulationSpace;

        [NonSerialized] private bool _playing;
        [NonSerialized] private double _startedAt;

        public bool isPlaying => _playing && Time.scaledTime - _startedAt < duration;

        public void Play()
        {
            _playing = true;
            _startedAt = Time.scaledTime;
        }

        public void Stop() => _playing = false;
    }

    public enum TextAnchor
    {
        UpperLeft = 0
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        // The text goes into Host.GuiLabels, which the host refills each frame.
        public static void Label(Rect position, string text) => Host.GuiLabels.Add(text);

        public static void Label(Rect position, string text, GUIStyle style) => Host.GuiLabels.Add(text);
    }
}
