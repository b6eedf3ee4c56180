using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The bundle list, a plain XML file in the APK's assets folder: each bundle's name and file name,
/// plus the RC4 key of the bundles and the Android class name, which nothing else sets.
/// </summary>
public class AssetbundleManager
{
	public string filePath;
	public Dictionary<string,string> BundleNameDic = new Dictionary<string,string>();

	private AssetbundleManager()
	{
		_Me = this;
		this.filePath = GameAttribute.GetMe().FilePath + "BundleList.xml";
	}

	private static AssetbundleManager _Me = new AssetbundleManager();

	public static AssetbundleManager GetMe()
	{
		return _Me;
	}

	/// <summary>
	/// Reads the list at filePath. A later load replaces the names read before.
	/// </summary>
	public IEnumerator LoadFileToClass(string filePath)
	{
		WWW www = new WWW(filePath);
		yield return www;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(www.text);
		GameAttribute.GetMe().Key = doc.SelectSingleNode("//key").InnerText;
		GameAttribute.GetMe().ClassName = doc.SelectSingleNode("//class_name").InnerText;
		BundleNameDic = new Dictionary<string,string>();
		foreach (XmlNode node in doc.SelectNodes("//bundle"))
		{
			BundleNameDic.Add(node.SelectSingleNode("bundle_name").InnerText, node.SelectSingleNode("bundle_file").InnerText);
		}
	}

	/// <summary>
	/// The file name of a listed bundle, which is also its key in DownLoadManager.wwwDic.
	/// </summary>
	public string GetName(string name)
	{
		return BundleNameDic[name];
	}
}
