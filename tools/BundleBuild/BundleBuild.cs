// The counterpart of Unity's AssetBundle build. Lays out the built game from data/:
//   <game>/assets/    the bundle list, and <file>.assetbundle for each bundle it lists: a zip
//                     holding one entry named after the bundle, whose bytes are the inner bundle
//                     (a zip of data/<bundle name>/*) RC4-encrypted with the list's key;
//   <game>/Resources/ a copy of data/Resources/ (the prefab views).
// Usage: BundleBuild <data folder> <game folder>
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;

static class BundleBuild
{
	const string List = "BundleList.xml";

	static void Main(string[] args)
	{
		string data = args[0], game = args[1];
		string assets = Path.Combine(game, "assets");
		Directory.CreateDirectory(assets);
		File.Copy(Path.Combine(data, "assets", List), Path.Combine(assets, List), true);

		XmlDocument list = new XmlDocument();
		list.Load(Path.Combine(data, "assets", List));
		string key = list.SelectSingleNode("//key").InnerText;
		foreach (XmlNode bundle in list.SelectNodes("//bundle"))
		{
			string name = bundle.SelectSingleNode("bundle_name").InnerText;
			string file = bundle.SelectSingleNode("bundle_file").InnerText;
			byte[] inner = Zip(Directory.GetFiles(Path.Combine(data, name)).ToDictionary(Path.GetFileName, File.ReadAllBytes));
			byte[] outer = Zip(new Dictionary<string, byte[]> { { name, DESEncrypt.RC4(inner, key) } });
			File.WriteAllBytes(Path.Combine(assets, file + ".assetbundle"), outer);
		}

		string resources = Path.Combine(game, "Resources");
		if (Directory.Exists(resources)) Directory.Delete(resources, true);
		Directory.CreateDirectory(resources);
		string source = Path.Combine(data, "Resources");
		if (Directory.Exists(source))
			foreach (string path in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
			{
				string target = Path.Combine(resources, Path.GetRelativePath(source, path));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(path, target);
			}
	}

	static byte[] Zip(Dictionary<string, byte[]> entries)
	{
		MemoryStream m = new MemoryStream();
		using (ZipArchive zip = new ZipArchive(m, ZipArchiveMode.Create, true))
			foreach (KeyValuePair<string, byte[]> e in entries)
				using (Stream s = zip.CreateEntry(e.Key).Open()) s.Write(e.Value, 0, e.Value.Length);
		return m.ToArray();
	}
}
