using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The login reward list, in file order.
/// </summary>
public class LoginAwardManager
{
	private string text_name;
	public string filePath;
	public List<LoginAwardItem> Item_Dictionary = new List<LoginAwardItem>();

	private LoginAwardManager()
	{
		_Me = this;
		this.filePath = GameAttribute.GetMe().FilePath + "LoginAward.assetbundle";
		this.text_name = "LoginAward";
	}

	private static LoginAwardManager _Me = new LoginAwardManager();

	public static LoginAwardManager GetMe()
	{
		return _Me;
	}

	/// <summary>
	/// Reads the list by text_name from the "Xml" bundle; a later load replaces the list.
	/// </summary>
	public IEnumerator LoadFileToClass(string filePath)
	{
		AssetBundleRequest bundle = DownLoadManager.wwwDic[AssetbundleManager.GetMe().GetName("Xml")].LoadAsync(text_name, typeof(TextAsset));
		yield return bundle;
		Mono.Xml.SmallXmlParser parser = new Mono.Xml.SmallXmlParser();
		Mono.Xml.AwardItemHandler handler = new Mono.Xml.AwardItemHandler();
		parser.Parse(new StringReader(bundle.asset.ToString()), handler);
		Item_Dictionary = handler.Item_Dictionary;
	}
}
