// Stand-in for UnityEngine.Resources: loads from EngineHost.ResourcesPath (.prefab views, text assets, blank art and audio).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>
		/// Only files with these extensions are looked up, so assets of any other kind (materials,
		/// fonts and so on) load as null here, whereas Unity's Resources.Load returns them.
		/// </summary>
		static readonly string[] s_PrefabExt = { ".prefab" };
		static readonly string[] s_TextExt = { ".json", ".txt", ".bytes", ".xml", ".csv" };
		static readonly string[] s_ImageExt = { ".png", ".jpg", ".jpeg" };
		static readonly string[] s_AudioExt = { ".wav", ".mp3", ".ogg" };
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		internal static void ClearCache()
		{
			s_Cache.Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path))
				return null;
			Type type = systemTypeInstance ?? typeof(Object);
			List<string[]> kinds = new List<string[]>();
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
				kinds.Add(s_PrefabExt);
			if (type.IsAssignableFrom(typeof(TextAsset)))
				kinds.Add(s_TextExt);
			if (type.IsAssignableFrom(typeof(Texture2D)))
				kinds.Add(s_ImageExt);
			if (type.IsAssignableFrom(typeof(AudioClip)))
				kinds.Add(s_AudioExt);
			foreach (string[] exts in kinds)
			{
				foreach (string ext in exts)
				{
					string file = FindFile(path + ext);
					if (file == null)
						continue;
					Object asset;
					if (!s_Cache.TryGetValue(file, out asset) || Object.IsNull(asset))
					{
						asset = LoadFile(file, ext, Path.GetFileName(path));
						s_Cache[file] = asset;
					}
					if (typeof(Component).IsAssignableFrom(type))
						return ((GameObject)asset).GetComponent(type);
					return asset;
				}
			}
			return null;
		}

		/// <summary>
		/// Image files give a blank 2x2 Texture2D and audio files an empty AudioClip without their
		/// contents being read, unlike Unity, which loads the actual pixels and samples.
		/// </summary>
		static Object LoadFile(string file, string ext, string name)
		{
			Object asset;
			if (ext == ".prefab")
				return Prefab.Load(file);
			if (Array.IndexOf(s_TextExt, ext) >= 0)
			{
				TextAsset t = new TextAsset();
				t.m_Text = File.ReadAllText(file, Encoding.UTF8);
				asset = t;
			}
			else if (Array.IndexOf(s_ImageExt, ext) >= 0)
				asset = new Texture2D(2, 2);
			else
				asset = new AudioClip();
			asset.name = name;
			return asset;
		}

		// Exact path first, then each part matched without regard to case (Unity's resource paths are not case-sensitive).
		static string FindFile(string relative)
		{
			string root = EngineHost.ResourcesPath;
			string exact = Path.Combine(root, relative);
			if (File.Exists(exact))
				return exact;
			string dir = root;
			string[] parts = relative.Split('/', '\\');
			for (int i = 0; i < parts.Length; i++)
			{
				if (!Directory.Exists(dir))
					return null;
				string match = null;
				IEnumerable<string> entries = i == parts.Length - 1 ? Directory.EnumerateFiles(dir) : Directory.EnumerateDirectories(dir);
				foreach (string e in entries)
					if (string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase))
					{
						match = e;
						break;
					}
				if (match == null)
					return null;
				dir = match;
			}
			return dir;
		}
	}
}
