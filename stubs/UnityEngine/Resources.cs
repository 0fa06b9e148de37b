// Stand-in for the Unity engine (UnityEngine.Resources, TextAsset): assets read from the folder
// src/Resources (the setting RESOURCES_PATH, else found above the working folder). A TextAsset is
// a file of that name with any extension; a sprite sheet is a folder whose files are its sprites.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static string root;
        public static string Root
        {
            get
            {
                if (root != null) return root;
                root = Environment.GetEnvironmentVariable("RESOURCES_PATH");
                for (var d = new DirectoryInfo(AppContext.BaseDirectory); root == null && d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) root = Path.Combine(d.FullName, "src", "Resources");
                return root;
            }
        }

        public static Object Load(string name)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(name) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(name) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(name), text = File.ReadAllText(file) };
        }
        public static T Load<T>(string name) where T : Object { return Load(name) as T; }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (typeof(T) != typeof(Sprite) || !Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f)
                .Select(f => (T)(Object)new Sprite { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }
}
