// Stand-in for Unity's rendering, animation and audio types: values only, nothing is drawn or
// played. AudioSource.PlayClipAtPoint prints "sound: <clip>".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object { }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Vector2 mainTextureOffset;

        public Material(Shader shader) { this.shader = shader; }
    }

    public class Renderer : Behaviour
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        /// <summary>
        /// Does nothing here, unlike Unity, which switches the animator to the given state.
        /// </summary>
        public void Play(int stateNameHash) { }
    }

    public class Animation : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Console.WriteLine("sound: " + (clip ? clip.name : "none"));
        }
    }
}
