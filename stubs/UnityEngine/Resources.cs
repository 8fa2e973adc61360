// Stand-in for UnityEngine.Resources, TextAsset, AsyncOperation and ResourceRequest: registered assets, data files under a root folder, blank art and sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> sRegistered = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();
        static readonly string[] TextExtensions = { ".txt", ".csv", ".json", ".bytes" };
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            if (sRegistered.TryGetValue(path, out Object asset))
            {
                if (type.IsInstanceOfType(asset)) return asset;
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            }
            string key = type.FullName + ":" + path;
            if (!sLoaded.TryGetValue(key, out asset) && (asset = Create(path, type)) != null) sLoaded[key] = asset;
            return asset;
        }

        /// <summary>
        /// Loads at once and hands back an operation that is already done, unlike Unity, which
        /// loads in the background over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest { asset = Load(path, typeof(T)) }; }

        /// <summary>
        /// Unloads nothing and returns an operation that is already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> p in new List<KeyValuePair<string, Object>>(sLoaded))
                if (ReferenceEquals(p.Value, assetToUnload)) sLoaded.Remove(p.Key);
        }

        internal static void Clear() { sRegistered.Clear(); sLoaded.Clear(); }

        static string FileName(string path) { return path.Substring(path.LastIndexOf('/') + 1); }

        static Object Create(string path, Type type)
        {
            // Unity reads a ScriptableObject from its serialized asset, while this stub fills one
            // from a CSV table under Assets.Root.
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return LoadTable(path, type);
            if (type.IsAssignableFrom(typeof(TextAsset)))
                foreach (string ext in TextExtensions)
                {
                    string file = Path.Combine(Assets.Root, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = FileName(path) };
                }
            // For these art and sound types any path yields a blank asset, while Unity's
            // Resources.Load gives null when nothing exists at the path.
            Object blank = type == typeof(Texture) || type == typeof(Texture2D) ? new Texture2D(1, 1, TextureFormat.RGBA32, false)
                : type == typeof(Sprite) || type == typeof(Material) || type == typeof(Font) || type == typeof(AudioClip) ? (Object)Activator.CreateInstance(type, true) : null;
            if (blank != null) blank.name = FileName(path);
            return blank;
        }

        // A data table: the CSV's first row names the fields of the row class, each further row fills one element
        // of the ScriptableObject's serialized list (or array) of [Serializable] rows; then Awake and OnEnable run.
        static ScriptableObject LoadTable(string path, Type type)
        {
            string file = Path.Combine(Assets.Root, path + ".csv");
            if (!File.Exists(file)) return null;
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = FileName(path);
            FieldInfo listField = null;
            Type rowType = null;
            for (Type t = type; t != typeof(ScriptableObject) && listField == null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    Type element = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
                    if (element == null || !element.IsClass || !element.IsSerializable || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    listField = f; rowType = element;
                    break;
                }
            if (listField != null)
            {
                List<string[]> rows = ParseCsv(File.ReadAllText(file));
                var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(rowType));
                for (int r = 1; r < rows.Count; r++)
                {
                    object item = Activator.CreateInstance(rowType, true);
                    for (int c = 0; c < rows[0].Length && c < rows[r].Length; c++)
                    {
                        FieldInfo f = rowType.GetField(rows[0][c].Trim(), Fields);
                        if (f != null && rows[r][c].Length > 0) f.SetValue(item, Parse(rows[r][c], f.FieldType));
                    }
                    // Unity's serializer never leaves a string field null.
                    foreach (FieldInfo f in rowType.GetFields(Fields))
                        if (f.FieldType == typeof(string) && f.GetValue(item) == null) f.SetValue(item, "");
                    items.Add(item);
                }
                if (listField.FieldType.IsArray)
                {
                    Array array = Array.CreateInstance(rowType, items.Count);
                    items.CopyTo(array, 0);
                    listField.SetValue(so, array);
                }
                else listField.SetValue(so, items);
            }
            Engine.CallMessage(so, "Awake", null);
            Engine.CallMessage(so, "OnEnable", null);
            return so;
        }

        static object Parse(string text, Type type)
        {
            if (type == typeof(string)) return text;
            text = text.Trim();
            if (type == typeof(bool)) return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (type.IsEnum) return Enum.Parse(type, text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        // Rows of comma-separated cells; a quoted cell may hold commas, line breaks and doubled quotes. Blank lines are skipped.
        static List<string[]> ParseCsv(string text)
        {
            var rows = new List<string[]>();
            var row = new List<string>();
            var cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i <= text.Length; i++)
            {
                char ch = i < text.Length ? text[i] : '\n';
                if (quoted)
                {
                    if (ch != '"') cell.Append(ch);
                    else if (i + 1 < text.Length && text[i + 1] == '"') cell.Append(text[++i]);
                    else quoted = false;
                }
                else if (ch == '"') quoted = true;
                else if (ch == ',') { row.Add(cell.ToString()); cell.Clear(); }
                else if (ch == '\r' || ch == '\n')
                {
                    if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    row.Add(cell.ToString()); cell.Clear();
                    if (row.Count > 1 || row[0].Length > 0) rows.Add(row.ToArray());
                    row.Clear();
                }
                else cell.Append(ch);
            }
            return rows;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] mBytes;

        internal TextAsset(byte[] bytes) { mBytes = bytes; }

        public byte[] bytes { get { return mBytes; } }
        public string text { get { return new StreamReader(new MemoryStream(mBytes), Encoding.UTF8).ReadToEnd(); } }
    }

    public class AsyncOperation : YieldInstruction, IAwaitable
    {
        /// <summary>
        /// Fixed values: every operation in this stub reports itself finished with full progress
        /// from the moment it is created.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        bool IAwaitable.IsDone { get { return isDone; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>The host's side of Resources: what Resources.Load finds.</summary>
    public static class Assets
    {
        static string sRoot = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The folder data files are read from (the build output's Resources by default).</summary>
        public static string Root { get { return sRoot; } set { sRoot = value; Resources.sLoaded.Clear(); } }

        /// <summary>Registers an asset under a Resources path; a GameObject becomes a prefab template.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) Engine.MarkTemplate(go);
            Resources.sRegistered[path] = asset;
        }
    }
}
