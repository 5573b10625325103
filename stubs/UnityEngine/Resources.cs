// Stand-in for the Unity engine: loads assets from the Resources folder beside the binaries.
// A PNG gives a Texture2D of its real size, a .ttf a Font, other files a TextAsset.
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, System.Type systemTypeInstance)
		{
			string full = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
				return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
			{
				Object asset;
				string ext = Path.GetExtension(file).ToLowerInvariant();
				if (ext == ".png")
					asset = Texture2D.FromPng(File.ReadAllBytes(file));
				else if (ext == ".ttf")
					asset = new Font();
				else
					asset = new TextAsset { text = File.ReadAllText(file) };
				if (asset != null && systemTypeInstance.IsInstanceOfType(asset))
				{
					asset.name = Path.GetFileName(path);
					return asset;
				}
			}
			return null;
		}
	}
}
