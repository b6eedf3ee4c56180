// Stand-in for Unity's asset loading (WWW, AssetBundle, TextAsset, Resources). Files come from the
// game's install folder, Application.dataPath: WWW reads jar:file://<dataPath>!/assets/<file>
// from <dataPath>/assets/<file>, and Resources.Load reads <dataPath>/Resources/<path>.prefab. An
// asset bundle is a zip archive of named assets. A prefab view is plain text, one object a line:
//   <path> | tag=<tag> | pos=x,y,z | rot=x,y,z | scale=x,y,z | active=0 | scripts=TypeA,TypeB
// where the path "." is the view's root and any other path is below it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
		public byte[] bytes { get { return data; } }
		public string text { get { return new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd(); } }
		public override string ToString() { return text; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	public sealed class AssetBundle : Object
	{
		readonly List<KeyValuePair<string, byte[]>> entries = new List<KeyValuePair<string, byte[]>>();

		AssetBundle(byte[] zip)
		{
			using (ZipArchive archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read))
				foreach (ZipArchiveEntry e in archive.Entries)
				{
					MemoryStream m = new MemoryStream();
					using (Stream s = e.Open()) s.CopyTo(m);
					entries.Add(new KeyValuePair<string, byte[]>(e.FullName, m.ToArray()));
				}
		}

		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
		{
			// The bundle is fully read before the request is returned, unlike Unity, whose request
			// finishes on a later frame.
			return new AssetBundleCreateRequest { assetBundle = new AssetBundle(binary) };
		}

		/// <summary>The bundle's first asset.</summary>
		public Object mainAsset { get { return entries.Count == 0 ? null : Asset(entries[0], typeof(Object)); } }

		public Object Load(string name, Type type)
		{
			foreach (KeyValuePair<string, byte[]> e in entries)
				if (string.Equals(e.Key, name, StringComparison.OrdinalIgnoreCase)
				    || string.Equals(Path.GetFileNameWithoutExtension(e.Key), name, StringComparison.OrdinalIgnoreCase))
					return Asset(e, type);
			return null;
		}

		/// <summary>
		/// The asset is loaded at once, unlike Unity's LoadAsync, which loads in the background; a
		/// name with no entry leaves asset null.
		/// </summary>
		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { asset = Load(name, type) }; }

		/// <summary>
		/// The argument is ignored and only the entry list is cleared, while Unity, given true,
		/// also destroys the assets already loaded from the bundle.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { entries.Clear(); }

		static Object Asset(KeyValuePair<string, byte[]> entry, Type type)
		{
			string name = Path.GetFileNameWithoutExtension(entry.Key);
			string ext = Path.GetExtension(entry.Key).ToLowerInvariant();
			if (type == typeof(GameObject) || (type == typeof(Object) && ext == ".prefab"))
				return View.Template(name, Encoding.UTF8.GetString(entry.Value));
			// Sound data is not decoded: every clip is a blank clip of fixed length, unlike Unity,
			// which gives the bundled sound.
			if (type == typeof(AudioClip) || (type == typeof(Object) && (ext == ".wav" || ext == ".ogg" || ext == ".mp3")))
				return AudioClip.Create(name, 44100, 1, 44100, false, false);
			return new TextAsset(name, entry.Value);
		}
	}

	public class WWW
	{
		readonly byte[] data;

		public WWW(string url)
		{
			this.url = url;
			string file = LocalPath(url);
			if (File.Exists(file)) data = File.ReadAllBytes(file);
		}

		/// <summary>jar:file://X!/assets/Y is the APK's assets folder, here X/assets/Y.</summary>
		static string LocalPath(string url)
		{
			if (url.StartsWith("jar:file://"))
			{
				string[] parts = url.Substring("jar:file://".Length).Split(new[] { "!/" }, 2, StringSplitOptions.None);
				return parts.Length == 2 ? Path.Combine(parts[0], parts[1]) : parts[0];
			}
			return url.StartsWith("file://") ? url.Substring("file://".Length) : url;
		}

		public string url { get; private set; }
		public byte[] bytes { get { return data; } }
		public string text { get { return data == null ? null : new TextAsset(url, data).text; } }
		public AssetBundle assetBundle { get { return data == null ? null : AssetBundle.CreateFromMemory(data).assetBundle; } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>A prefab view by its path below Resources, or null when there is none.</summary>
		public static Object Load(string path)
		{
			Object found;
			if (loaded.TryGetValue(path, out found)) return found;
			// Only .prefab files are looked for, so other kinds of asset load as null here, unlike
			// Unity.
			string file = Path.Combine(Application.dataPath, "Resources", path + ".prefab");
			found = File.Exists(file) ? View.Template(Path.GetFileName(path), File.ReadAllText(file)) : null;
			loaded[path] = found;
			return found;
		}
	}

	/// <summary>A prefab view: the blank objects, tags and scripts it lists, built anew on each Instantiate.</summary>
	internal class View
	{
		class Node { public string path, tag; public Vector3 pos, rot, scale = Vector3.one; public bool active = true; public List<Type> scripts = new List<Type>(); }
		readonly List<Node> nodes = new List<Node>();

		internal static GameObject Template(string name, string text)
		{
			View view = new View();
			foreach (string raw in text.Split('\n'))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string[] fields = line.Split('|');
				Node n = new Node { path = fields[0].Trim() };
				foreach (string field in fields.Skip(1))
				{
					string[] kv = field.Split(new[] { '=' }, 2);
					string key = kv[0].Trim(), value = kv.Length > 1 ? kv[1].Trim() : "";
					if (key == "tag") n.tag = value;
					else if (key == "pos") n.pos = Vector(value);
					else if (key == "rot") n.rot = Vector(value);
					else if (key == "scale") n.scale = Vector(value);
					else if (key == "active") n.active = value != "0";
					else if (key == "scripts") n.scripts = value.Split(',').Select(s => Engine.TypeNamed(s.Trim())).ToList();
					else throw new FormatException("Unknown view field '" + key + "' in " + name);
				}
				view.nodes.Add(n);
			}
			return new GameObject(name, true) { view = view };
		}

		static Vector3 Vector(string text)
		{
			float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}

		internal GameObject Build(List<MonoBehaviour> made)
		{
			GameObject root = Engine.NewObject("", null);
			foreach (Node n in nodes)
			{
				GameObject go = n.path == "." ? root : Engine.FindChild(root.transform, n.path).gameObject;
				go.blank = false;
				if (n.tag != null) go.tag = n.tag;
				go.activeFlag = n.active;
				go.transform.localPosition = n.pos;
				go.transform.localRotation = Quaternion.Euler(n.rot);
				go.transform.localScale = n.scale;
				foreach (Type t in n.scripts) Engine.AddSleeping(go, t, made);
			}
			return root;
		}
	}
}
