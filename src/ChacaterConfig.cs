using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The character table. Chacater_Dictionary is keyed by player_name, as ChacaterConfigHandler
/// builds it; the character screen looks characters up by player_id.
/// </summary>
public class ChacaterConfig
{
	private string text_name;
	public string filePath;
	public string chacaterName;
	public Dictionary<string,ChacaterItem> Chacater_Dictionary = new Dictionary<string,ChacaterItem>();

	private ChacaterConfig()
	{
		_Me = this;
		this.filePath = GameAttribute.GetMe().FilePath + "ChacaterConfig.assetbundle";
		this.text_name = "ChacaterConfig";
	}

	private static ChacaterConfig _Me = new ChacaterConfig();

	public static ChacaterConfig GetMe()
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
		Mono.Xml.ChacaterConfigHandler handler = new Mono.Xml.ChacaterConfigHandler();
		parser.Parse(new StringReader(bundle.asset.ToString()), handler);
		Chacater_Dictionary = handler.Chacater_Dictionary;
	}

	/// <summary>
	/// The character with this player_id, or null when there is none.
	/// </summary>
	public ChacaterItem GetChacater(string id)
	{
		foreach (ChacaterItem chacater in Chacater_Dictionary.Values)
		{
			if (chacater.player_id == id)
				return chacater;
		}
		return null;
	}

	/// <summary>
	/// The current character: the one last chosen, else the profile's, else the first.
	/// </summary>
	public ChacaterItem GetChacater()
	{
		ChacaterItem chacater = GetChacater(string.IsNullOrEmpty(chacaterName) ? PlayerData.GetMe().Name : chacaterName);
		if (chacater != null)
			return chacater;
		foreach (ChacaterItem first in Chacater_Dictionary.Values)
			return first;
		return null;
	}
}
