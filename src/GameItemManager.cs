/*
 * Builds one shared table of item definitions from an XML text asset chosen by system language.
 * The private constructor runs once from the static initializer and picks the asset name.
 * LoadFileToClass runs as a coroutine: it reads that asset from the already-downloaded Xml bundle
 * and fills Item_Dictionary, keyed by item ID. GetItemWithId then serves lookups, which only
 * succeed after the coroutine has finished.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class GameItemManager
{
    /// <summary>
    /// Name of the TextAsset inside the Xml bundle that LoadFileToClass reads; the constructor sets
    /// it together with filePath.
    /// </summary>
    private string text_name;

    private GameItemManager()
    {
        // The static field initializer assigns the same instance again once the constructor
        // returns.
        _Me = this;

        // Each listed language maps to a suffixed asset. For example, Japanese gives filePath
        // FilePath + "Item_JP.assetbundle" and text_name "Item_JP"; Chinese uses the unsuffixed
        // "Item".
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            this.filePath = GameAttribute.GetMe().FilePath + "Item.assetbundle";
            this.text_name = "Item";
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            this.filePath = GameAttribute.GetMe().FilePath + "Item_JP.assetbundle";
            this.text_name = "Item_JP";
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            this.filePath = GameAttribute.GetMe().FilePath + "Item_KR.assetbundle";
            this.text_name = "Item_KR";
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            this.filePath = GameAttribute.GetMe().FilePath + "Item_GM.assetbundle";
            this.text_name = "Item_GM";
        }
        else if (Application.systemLanguage == SystemLanguage.Russian)
        {
            this.filePath = GameAttribute.GetMe().FilePath + "Item_RS.assetbundle";
            this.text_name = "Item_RS";
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            this.filePath = GameAttribute.GetMe().FilePath + "Item_FR.assetbundle";
            this.text_name = "Item_FR";
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            this.filePath = GameAttribute.GetMe().FilePath + "Item_SP.assetbundle";
            this.text_name = "Item_SP";
        }
        else if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            this.filePath = GameAttribute.GetMe().FilePath + "Item_VN.assetbundle";
            this.text_name = "Item_VN";
        }
        else if (Application.systemLanguage == SystemLanguage.Indonesian)
        {
            this.filePath = GameAttribute.GetMe().FilePath + "Item_IN.assetbundle";
            this.text_name = "Item_IN";
        }
        else if (Application.systemLanguage == SystemLanguage.Thai)
        {
            this.filePath = GameAttribute.GetMe().FilePath + "Item_TA.assetbundle";
            this.text_name = "Item_TA";
        }
        else if (Application.systemLanguage == SystemLanguage.Italian)
        {
            this.filePath = GameAttribute.GetMe().FilePath + "Item_IT.assetbundle";
            this.text_name = "Item_IT";
        }
        else
        {
            // Any language not matched above falls back to the English asset.
            this.filePath = GameAttribute.GetMe().FilePath + "Item_EN.assetbundle";
            this.text_name = "Item_EN";
        }

        Debug.Log("filePath==" + filePath);
        // Starts empty here; only LoadFileToClass adds entries.
        Item_Dictionary = new Dictionary<string, Item>();
    }

    public string filePath;
    public Dictionary<string, Item> Item_Dictionary;
    /// <summary>
    /// Built during type initialization, so GameAttribute.GetMe() must already be usable the first
    /// time this class is touched.
    /// </summary>
    private static GameItemManager _Me = new GameItemManager();

    public static GameItemManager GetMe()
    {
        return _Me;
    }

    #region 文件转类

    public IEnumerator LoadFileToClass(string filePath)
    {
        XmlDocument doc = new XmlDocument();
        // Looks up the bundle stored under the name AssetbundleManager returns for "Xml". The
        // dictionary indexer throws if wwwDic has no such entry yet, which is why GameLogin runs
        // the asset bundle and download steps first.
        AssetBundleRequest bundle = DownLoadManager.wwwDic[AssetbundleManager.GetMe().GetName("Xml")].LoadAsync(text_name,typeof(TextAsset));
        yield return bundle;
        doc.LoadXml(bundle.asset.ToString());

        // Matches every item element anywhere in the document. Each needs all seven child
        // elements, because SelectSingleNode returns null for a missing one and InnerText then
        // throws.
        XmlNodeList listNode = doc.SelectNodes("//item");
        foreach (XmlNode node in listNode)
        {
            Item item = new Item();
            item.ItemID = node.SelectSingleNode("item_id").InnerText;
            item.ItemType = node.SelectSingleNode("item_type").InnerText;
            item.ItemName = node.SelectSingleNode("item_name").InnerText;
            item.ItemDescription = node.SelectSingleNode("item_description").InnerText;
            item.ItemSprite = node.SelectSingleNode("item_sprite").InnerText;
            // TryParse leaves the field at 0 when the text is not a valid integer, for example an
            // empty item_money.
            int.TryParse(node.SelectSingleNode("item_money").InnerText, out item.item_money);
            int.TryParse(node.SelectSingleNode("is_random_item").InnerText, out item.is_random_item);
            // Add throws on a repeated ItemID, including on a second run of this coroutine, since
            // the dictionary is never cleared.
            Item_Dictionary.Add(item.ItemID, item);
        }
        yield return 0;
    }

    #endregion

    #region 逻辑

    /// <summary>
    /// Throws KeyNotFoundException for an ID that was not loaded, rather than returning null.
    /// </summary>
    public Item GetItemWithId(string item_id)
    {
        return Item_Dictionary[item_id];
    }

    #endregion
}
