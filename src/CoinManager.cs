using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// The point packs sold for money, in file order.
/// </summary>
public class CoinManager
{
	private string text_name;
	public string filePath;
	public List<GameCoin> GameCoin_List = new List<GameCoin>();

	private CoinManager()
	{
		_Me = this;
		this.filePath = GameAttribute.GetMe().FilePath + "Coin.assetbundle";
		this.text_name = "Coin";
	}

	private static CoinManager _Me = new CoinManager();

	public static CoinManager GetMe()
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
		GameCoin_List = new List<GameCoin>();
		foreach (XmlNode node in doc.SelectNodes("//coin"))
		{
			GameCoin coin = new GameCoin();
			coin.id = node.SelectSingleNode("coin_id").InnerText;
			coin.coin = int.Parse(node.SelectSingleNode("coin_count").InnerText);
			coin.needMoney = float.Parse(node.SelectSingleNode("coin_need_money").InnerText, CultureInfo.InvariantCulture);
			GameCoin_List.Add(coin);
		}
	}
}
