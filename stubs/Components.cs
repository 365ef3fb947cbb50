// Stand-in for Unity's plain physics (Rigidbody2D, Collider2D, Collision2D), art and sound (Sprite,
// AudioClip, SpriteRenderer, AudioSource, ParticleSystem) and the inspector attributes. Not Unity's code:
// no renderer, no sound, no contact detection (the host reports contacts as messages).
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // Mass 1: the velocity grows by force x deltaTime.
        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;

        private void FixedUpdate() => transform.position = transform.position + (Vector3)(velocity * Time.deltaTime);
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        public Collision2D(GameObject other) => gameObject = other;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
        public float duration = 1;
        [NonSerialized] float made = Time.time;

        public bool IsAlive() => Time.time - made < duration;
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
