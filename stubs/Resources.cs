// Stand-in for the Unity 4 engine: Resources.Load over the files in Resources/ beside the
// program (copied there from src/Resources by the build). A prefab is a plain-text file: one line
// per object with its children indented beneath it by tabs, each followed by its components
// ("+Type", "+Type disabled") and their field values ("name = value"). An object line may add
// "inactive" and "#Tag". Values are numbers, true/false, enum names, "x y z" vectors, "r g b a"
// colours, strings (quoted to keep spaces), clip names for AudioClip fields, and for object
// references paths inside the prefab ("." is its root, "A/B" a child of a child), comma-separated
// for lists and arrays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
        static GameObject holder;
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>Builds the prefab once and keeps it under an inactive holder, so the asset itself never wakes.</summary>
        public static Object Load(string path)
        {
            GameObject prefab;
            if (!loaded.TryGetValue(path, out prefab) || prefab == null)
            {
                string file = Path.Combine(Root, path + ".prefab");
                if (!File.Exists(file)) return null;
                if (holder == null)
                {
                    holder = new GameObject("Resources") { kept = true };
                    holder.SetActive(false);
                }
                prefab = loaded[path] = Build(File.ReadAllLines(file), holder.transform);
            }
            return prefab;
        }

        /// <summary>A Sprite comes from a placeholder file of that path; no file gives null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance != typeof(Sprite)) return Load(path);
            return File.Exists(Path.Combine(Root, path + ".png")) ? new Sprite(Path.GetFileName(path)) : null;
        }

        static GameObject Build(string[] lines, Transform parent)
        {
            List<GameObject> stack = new List<GameObject>();
            List<KeyValuePair<Component, string>> values = new List<KeyValuePair<Component, string>>();
            Component component = null;
            Engine.loading++;
            foreach (string raw in lines)
            {
                string line = raw.TrimEnd('\r').TrimStart('\t');
                int depth = raw.Length - raw.TrimStart('\t').Length;
                if (line.Trim().Length == 0) continue;
                if (line[0] == '+')
                {
                    string[] words = line.Substring(1).Split(' ');
                    Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(words[0]) ?? a.GetType("UnityEngine." + words[0])).First(t => t != null);
                    component = type == typeof(Transform) ? stack[depth - 1].transform : stack[depth - 1].AddComponent(type);
                    if (words.Contains("disabled")) ((Behaviour)component).enabled = false;
                }
                else if (line.Contains(" = "))
                {
                    values.Add(new KeyValuePair<Component, string>(component, line));
                }
                else
                {
                    string[] words = line.Split(' ');
                    GameObject go = new GameObject(words[0]);
                    go.active = !words.Contains("inactive");
                    go.tag = words.Where(w => w.StartsWith("#")).Select(w => w.Substring(1)).FirstOrDefault() ?? go.tag;
                    go.transform.parent = depth == 0 ? parent : stack[depth - 1].transform;
                    stack.RemoveRange(depth, stack.Count - depth);
                    stack.Add(go);
                }
            }
            foreach (KeyValuePair<Component, string> v in values)
            {
                int i = v.Value.IndexOf(" = ");
                Set(v.Key, v.Value.Substring(0, i), v.Value.Substring(i + 3), stack[0]);
            }
            Engine.loading--;
            return stack[0];
        }

        static void Set(object target, string member, string text, GameObject root)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field = target.GetType().GetField(member, flags);
            if (field != null)
            {
                field.SetValue(target, Parse(field.FieldType, text, root));
                return;
            }
            PropertyInfo property = target.GetType().GetProperty(member, flags);
            property.SetValue(target, Parse(property.PropertyType, text, root));
        }

        static object Parse(Type type, string text, GameObject root)
        {
            if (type == typeof(string)) return text.Length > 1 && text[0] == '"' ? text.Substring(1, text.Length - 2) : text;
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type.IsPrimitive) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            if (type.IsArray || type.IsGenericType)
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                object[] items = text.Split(',').Select(s => Parse(element, s.Trim(), root)).ToArray();
                IList list = type.IsArray ? (IList)Array.CreateInstance(element, items.Length) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Length; i++)
                {
                    if (type.IsArray) list[i] = items[i];
                    else list.Add(items[i]);
                }
                return list;
            }
            if (type == typeof(AudioClip)) return new AudioClip(text);
            if (typeof(Object).IsAssignableFrom(type)) return Reference(type, text, root);
            float[] n = text.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n[3]);
            throw new FormatException("Can't read " + type.Name + " from " + text);
        }

        static object Reference(Type type, string path, GameObject root)
        {
            GameObject go = root;
            if (path != ".")
            {
                foreach (string name in path.Split('/')) go = go.transform.children.Select(t => t.gameObject).First(g => g.name == name);
            }
            return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
        }
    }
}
