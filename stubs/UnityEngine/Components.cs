// Stand-in for UnityEngine's rendering, audio and UI components. Nothing is drawn or heard: art is a
// blank placeholder, and a sound is printed by name as it plays.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The enabled camera tagged MainCamera.
        public static Camera main => Engine.Scene().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
        public Texture mainTexture;
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class Renderer : Behaviour
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public static class RenderSettings
    {
        public static Color fogColor;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("Sound: " + clip?.name + " plays");
        }

        public void Pause()
        {
            if (isPlaying)
                Console.WriteLine("Sound: " + clip?.name + " paused");
            isPlaying = false;
        }

        /// <summary>
        /// This stub only prints the clip's name. Unity also creates a temporary object with an
        /// AudioSource at the position to play the clip, which this stub does not do.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("Sound: " + clip.name);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
