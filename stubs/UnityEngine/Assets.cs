// Stand-in for the Unity engine's assets and their players (sprites, textures, text, sounds,
// animations) and for Resources, which reads the files copied from src/Resources. Nothing is
// drawn or heard: each sound and animation played is written as one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
    }

    public class AnimationClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Debug.Log("sound " + (clip == null ? "(none)" : clip.name));
        }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

        public bool Play(string animation)
        {
            AnimationClip clip;
            if (!clips.TryGetValue(animation, out clip)) return false;
            Debug.Log("animation " + gameObject.name + " " + (clip == null ? animation : clip.name));
            return true;
        }
    }

    public class Animator : Behaviour
    {
        public void Play(int stateNameHash)
        {
            Debug.Log("animation " + gameObject.name + " state " + stateNameHash);
        }
    }

    /// <summary>Reads the Resources folder beside the program: .png as Sprite, .wav as AudioClip,
    /// .txt as TextAsset. Paths have no extension; an asset's name is its file name.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : LoadFile(file);
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        /// <summary>Every live object of the type, active or not.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return GameObject.all.SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(LoadFile).OfType<T>().ToArray();
        }

        static Object LoadFile(string file)
        {
            Object asset;
            if (loaded.TryGetValue(file, out asset)) return asset;
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".png": asset = new Sprite { name = name, texture = new Texture2D { name = name } }; break;
                case ".wav": asset = new AudioClip { name = name }; break;
                case ".txt": asset = new TextAsset { name = name, text = File.ReadAllText(file) }; break;
            }
            loaded[file] = asset;
            return asset;
        }
    }
}
