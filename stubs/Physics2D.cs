// Stand-in for the Unity engine: 2D physics and drawing as plain data; the host delivers contacts.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D { }

    public class Collision2D { }

    public class PointEffector2D : Behaviour
    {
        public float forceMagnitude { get; set; }
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
    }

    /// <summary>A blank placeholder clip: only its length.</summary>
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public class Animator : Behaviour
    {
        /// <summary>The clip playing on layer 0, set by the host.</summary>
        public AnimationClip clip;

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return layerIndex == 0 && clip != null ? new[] { new AnimatorClipInfo { clip = clip } } : new AnimatorClipInfo[0];
        }
    }
}
