// Stand-in for the Unity engine, not Unity's code: plain component and asset types with the members
// the game's scripts call. Sound and animation only print what would play.
namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class AnimationClip : Object { }

    public class Renderer : Component
    {
        public Bounds bounds;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Debug.Log(name + " plays sound " + clip);
        }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying;

        /// <summary>Plays only the clip added to this component.</summary>
        public bool Play(string animation)
        {
            if (clip == null || clip.name != animation) return false;
            isPlaying = true;
            Debug.Log(name + " plays animation " + animation);
            return true;
        }
    }

    public class Animator : Behaviour { }

    public class GUIText : Behaviour
    {
        public string text;
    }
}
