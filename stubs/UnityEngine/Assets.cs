// Stand-in for the engine's assets: Resources.Load reads files under Host.resourcesPath, an AssetBundle is a
// folder or zip archive of the same files, a TextAsset holds a file's bytes. A GameObject prefab has no file
// form here, so it loads as null, as does anything not there.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes;

		internal TextAsset(byte[] bytes)
		{
			m_Bytes = bytes;
		}

		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return Text(m_Bytes); } }

		// UTF-8, a byte-order mark left out.
		internal static string Text(byte[] bytes)
		{
			using (var reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
				return reader.ReadToEnd();
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string folder = Path.Combine(Host.resourcesPath, Path.GetDirectoryName(path) ?? "");
			string name = Path.GetFileName(path);
			string file = Directory.Exists(folder)
				? Directory.EnumerateFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta"))
				: null;
			return file == null ? null : FromBytes(name, File.ReadAllBytes(file), systemTypeInstance);
		}

		// What a file's bytes give as the type asked for: a texture, an audio clip (no samples) or a TextAsset.
		internal static Object FromBytes(string name, byte[] bytes, Type type)
		{
			Object asset = null;
			if (typeof(Texture).IsAssignableFrom(type))
			{
				var texture = new Texture2D(2, 2, TextureFormat.RGBA32, false, false);
				texture.LoadImage(bytes);
				asset = texture;
			}
			else if (type == typeof(AudioClip))
				asset = new AudioClip();
			else if (type.IsAssignableFrom(typeof(TextAsset)))
				asset = new TextAsset(bytes);
			if (asset != null)
				asset.name = name;
			return asset;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}

	public class AssetBundle : Object
	{
		Dictionary<string, byte[]> m_Files;

		AssetBundle(Dictionary<string, byte[]> files)
		{
			m_Files = files;
		}

		public static AssetBundle CreateFromFile(string path)
		{
			if (Directory.Exists(path))
				return new AssetBundle(Directory.EnumerateFiles(path, "*", SearchOption.AllDirectories)
					.ToDictionary(f => Path.GetRelativePath(path, f).Replace('\\', '/'), File.ReadAllBytes));
			return File.Exists(path) ? FromMemory(File.ReadAllBytes(path)) : null;
		}

		internal static AssetBundle FromMemory(byte[] binary)
		{
			try
			{
				using (var zip = new ZipArchive(new MemoryStream(binary)))
					return new AssetBundle(zip.Entries.Where(e => e.Name != "").ToDictionary(e => e.FullName, e =>
					{
						using (var data = new MemoryStream())
						{
							e.Open().CopyTo(data);
							return data.ToArray();
						}
					}));
			}
			catch (InvalidDataException e)
			{
				Debug.LogError("The asset bundle can't be loaded: " + e.Message);
				return null;
			}
		}

		// By file name, with or without its extension and folders.
		public Object Load(string name, Type type)
		{
			string key = m_Files.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(Path.GetFileNameWithoutExtension(k), name, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(Path.GetFileName(k), name, StringComparison.OrdinalIgnoreCase));
			return key == null ? null : Resources.FromBytes(Path.GetFileNameWithoutExtension(key), m_Files[key], type);
		}

		public Object[] LoadAll()
		{
			return m_Files.Select(f => Resources.FromBytes(Path.GetFileNameWithoutExtension(f.Key), f.Value, typeof(Object))).ToArray();
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			m_Files = new Dictionary<string, byte[]>();
			m_Destroyed = true;
		}
	}
}
