using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The texts the UI shows outside the tables (tutorial and task pop-ups), keyed by text_id.
/// </summary>
public class UITextManager
{
	private string text_name;
	public string filePath;
	public Dictionary<string,UIText> UIText_Dictionary = new Dictionary<string,UIText>();

	private UITextManager()
	{
		_Me = this;
		this.filePath = GameAttribute.GetMe().FilePath + "UIText.assetbundle";
		this.text_name = "UIText";
	}

	private static UITextManager _Me = new UITextManager();

	public static UITextManager GetMe()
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
		UIText_Dictionary = new Dictionary<string,UIText>();
		foreach (XmlNode node in doc.SelectNodes("//text"))
		{
			UIText text = new UIText();
			text.id = node.SelectSingleNode("text_id").InnerText;
			text.text_description = node.SelectSingleNode("text_description").InnerText;
			UIText_Dictionary.Add(text.id, text);
		}
	}

	public UIText GetUIText(string id)
	{
		return UIText_Dictionary[id];
	}
}
