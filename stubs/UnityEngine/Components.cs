// Stand-in for Unity's built-in components and assets the scripts touch: Animator, AudioSource,
// Camera, Canvas, renderers, materials, the particle components, and the asset types (AudioClip,
// Sprite, Texture, TextAsset, Shader). A missing asset is a blank object: missing art.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal float length;
    }

    public class Sprite : Object { }

    public class Texture : Object { }

    public class Shader : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }

        /// <summary>A text file of the build, as the Inspector assigns it.</summary>
        public TextAsset(string name, string text)
        {
            this.name = name;
            this.text = text;
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale;

        public Material(Shader shader) { name = shader == null ? "Material" : shader.name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    /// <summary>Plays the clip a trigger starts, as the host's scene has it.</summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { Engine.Animate(this, name); }
    }

    /// <summary>Plays a clip for its length; a blank clip has length 0, so it ends at once.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;
        internal int plays;
        double endsAt = -1;

        public bool isPlaying { get { return endsAt > Engine.Time; } }

        public void Play()
        {
            plays++;
            endsAt = clip != null && enabled ? Engine.Time + clip.length : -1;
        }

        public void Stop() { endsAt = -1; }

        public void PlayOneShot(AudioClip clip) { plays++; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public float aspect { get { return Screen.width / (float)Screen.height; } }
    }

    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { }
    }

    public class ParticleSystem : Component
    {
        public void Emit(int count) { }
    }

    public class ParticleAnimator : Component
    {
        public Color[] colorAnimation = new Color[5];
    }

    public class ParticleEmitter : Component
    {
        public void Emit(int count) { }
    }
}
