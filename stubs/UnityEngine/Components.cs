// Stand-ins for Unity's rendering, sound and 2D physics components (plain replacements, not Unity
// itself): no rendering, sound or device, they keep state only; triggers are checked by Engine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        internal override void EngineAwake() { UnityStub.Engine.cameras.Add(this); }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public bool enabled { get; set; } = true;
        public Sprite sprite { get; set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public float speed { get; set; } = 1;
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
        internal override Component CloneComponent() => new Animator { speed = speed };
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    /// <summary>A box of size around the object's world position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        internal override void EngineAwake() { UnityStub.Engine.colliders.Add(this); }

        /// <summary>
        /// Compares axis-aligned boxes at the transform positions only, ignoring transform scale,
        /// rotation and collider offset, which Unity applies; boxes that only touch don't count.
        /// </summary>
        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Shader : Object
    {
        public Shader(string name, bool isSupported) { this.name = name; this.isSupported = isSupported; }
        public bool isSupported { get; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(Shader shader) { this.shader = shader; name = shader.name; }
        public Shader shader { get; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
    }

    /// <summary>Records what was last copied into it.</summary>
    public class RenderTexture : Object
    {
        public RenderTexture blitSource { get; internal set; }
        public Material blitMaterial { get; internal set; }
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest) { Blit(source, dest, null); }
        /// <summary>
        /// Records source and material on dest without drawing, where Unity renders source into
        /// dest through the material.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
            dest.blitSource = source;
            dest.blitMaterial = mat;
        }
    }

    public class AudioClip : Object
    {
        internal AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }

    public class Canvas : Behaviour { }
}
