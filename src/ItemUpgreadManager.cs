using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Upgrade prices per item and level, keyed by item_id.
/// </summary>
public class ItemUpgreadManager
{
	private string text_name;
	public string filePath;
	public Dictionary<string,ItemUpgread> Item_Dictionary = new Dictionary<string,ItemUpgread>();

	private ItemUpgreadManager()
	{
		_Me = this;
		this.filePath = GameAttribute.GetMe().FilePath + "ItemUpgread.assetbundle";
		this.text_name = "ItemUpgread";
	}

	private static ItemUpgreadManager _Me = new ItemUpgreadManager();

	public static ItemUpgreadManager GetMe()
	{
		return _Me;
	}

	/// <summary>
	/// Reads the table by text_name from the "Xml" bundle; a later load replaces the table.
	/// </summary>
	public IEnumerator LoadFileToClass(string filePath)
	{
		AssetBundleRequest bundle = DownLoadManager.wwwDic[AssetbundleManager.GetMe().GetName("Xml")].LoadAsync(text_name, typeof(TextAsset));
		yield return bundle;
		Mono.Xml.SmallXmlParser parser = new Mono.Xml.SmallXmlParser();
		Mono.Xml.ItemUpgreadHandler handler = new Mono.Xml.ItemUpgreadHandler();
		parser.Parse(new StringReader(bundle.asset.ToString()), handler);
		Item_Dictionary = handler.Item_Dictionary;
	}

	/// <summary>
	/// The price of the step up from this level (0, no record, counts as the first): Level_1 pays
	/// for level 1 to 2, and so on to Level_5 for 5 to 6. Level 6 is the top, and an item with no
	/// prices has no upgrade, so 0.
	/// </summary>
	public int GetUpgreadMoney(string itemId, int level)
	{
		ItemUpgread upgread;
		if (!Item_Dictionary.TryGetValue(itemId, out upgread) || level >= 6)
		{
			return 0;
		}
		int[] money = { upgread.Level_1, upgread.Level_2, upgread.Level_3, upgread.Level_4, upgread.Level_5 };
		return money[System.Math.Max(level, 1) - 1];
	}
}
