// Stand-in for the Unity engine: camera, sprites, animation and sound. It draws nothing, animates
// nothing and plays nothing; a sound that has a clip is written out as one line.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The first enabled Camera on an object tagged "MainCamera".
        /// </summary>
        public static Camera main => Engine.Live().Where(o => o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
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

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
    }

    /// <summary>
    /// There is no animation state machine: parameters are taken and no state is ever current.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1;

        public void SetBool(string name, bool value)
        {
        }

        public void SetFloat(string name, float value)
        {
        }

        public void SetTrigger(string name)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }
    }

    public struct AnimatorStateInfo
    {
        public bool IsName(string name)
        {
            return false;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            PlayClipAtPoint(clip, transform.position);
        }

        public void Stop()
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null) {
                Debug.Log("sound: " + clip.name);
            }
        }
    }
}
