using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// How long each timed item lasts, in whole seconds, at each of its levels (first level first).
/// </summary>
public class ItemTimeManager
{
	private string text_name;
	public string filePath;
	public Dictionary<string,List<int>> ItemTime_Dictionary = new Dictionary<string,List<int>>();

	private ItemTimeManager()
	{
		_Me = this;
		this.filePath = GameAttribute.GetMe().FilePath + "ItemTime.assetbundle";
		this.text_name = "ItemTime";
	}

	private static ItemTimeManager _Me = new ItemTimeManager();

	public static ItemTimeManager GetMe()
	{
		return _Me;
	}

	/// <summary>
	/// Reads the table by text_name from the "Xml" bundle; a later load replaces the table.
	/// </summary>
	public IEnumerator LoadFileToClass(string filePath)
	{
		XmlDocument doc = new XmlDocument();
		AssetBundleRequest bundle = DownLoadManager.wwwDic[AssetbundleManager.GetMe().GetName("Xml")].LoadAsync(text_name, typeof(TextAsset));
		yield return bundle;
		doc.LoadXml(bundle.asset.ToString());
		ItemTime_Dictionary = new Dictionary<string,List<int>>();
		foreach (XmlNode node in doc.SelectNodes("//item_time"))
		{
			List<int> times = new List<int>();
			foreach (XmlNode time in node.SelectNodes("time"))
			{
				times.Add(int.Parse(time.InnerText));
			}
			ItemTime_Dictionary.Add(node.SelectSingleNode("item_id").InnerText, times);
		}
	}

	/// <summary>
	/// The item's duration at the player's level of it; level 0 (not owned) counts as the first.
	/// </summary>
	public int GetItemTime(string itemId, int level)
	{
		return ItemTime_Dictionary[itemId][System.Math.Max(level, 1) - 1];
	}
}
