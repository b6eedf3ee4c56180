/*
 * Loads the challenge definition from the "Xml" bundle that DownLoadManager has already loaded, so
 * DownLoadPrefab must finish first. It parses each challenge element and its day entries into
 * plain objects. Day entries from every challenge go into one dictionary keyed by day_id. When
 * several challenges exist, the last one parsed is the one GetChallenge returns.
 */
using System.Collections.Generic;
using System.Xml;

using UnityEngine;
using System.Collections;

public class GameChallengeManager
{
    /// <summary>
    /// filePath is stored here, but loading reads from DownLoadManager.wwwDic.
    /// </summary>
    private GameChallengeManager()
    {
        _Me = this;
        filePath = GameAttribute.GetMe().FilePath + "GameChallenge.assetbundle";
        text_name = "GameChallenge";
        directory_item = new Dictionary<string, ChallengeDayItem>();
    }
    /// <summary>
    /// Built when the class is first used.
    /// </summary>
    private static GameChallengeManager _Me = new GameChallengeManager();
    public static GameChallengeManager GetMe()
    {
        return _Me;
    }

    string text_name;
    public Dictionary<string, ChallengeDayItem> directory_item;
    public string filePath;
    public GameChallenge challenge;

    public IEnumerator LoadFileToClass(string filePath)
    {
        XmlDocument doc = new XmlDocument();

        AssetBundleRequest bundle = DownLoadManager.wwwDic[AssetbundleManager.GetMe().GetName ("Xml")].LoadAsync (text_name, typeof(TextAsset));
        yield return bundle;
        // The asset's ToString gives the TextAsset's text, which is parsed as XML.
        doc.LoadXml(bundle.asset.ToString());
        // "//challenge" matches challenge elements at any depth. A missing child element makes
        // SelectSingleNode return null, and reading its InnerText then throws.
        XmlNodeList listNode = doc.SelectNodes("//challenge");
        foreach (XmlNode node in listNode)
        {
            GameChallenge challenge = new GameChallenge();
            challenge.ChallengeID = node.SelectSingleNode("challenge_id").InnerText;
            challenge.ChallengeName = node.SelectSingleNode("challenge_name").InnerText;
            challenge.ChallengeDescription = node.SelectSingleNode("challenge_description").InnerText;
            challenge.ChallengeItemId = node.SelectSingleNode("item_id").InnerText;
            // A value that does not parse leaves the field 0.
            int.TryParse(node.SelectSingleNode("item_number").InnerText,out challenge.item_number);
            challenge.RewardItemId = node.SelectSingleNode("reward_item_id").InnerText;
            int.TryParse(node.SelectSingleNode("reward_item_number").InnerText, out challenge.RewardItemNumber);

            //获取天的具体信息
            foreach (XmlNode childnode in node.SelectNodes("day"))
            {
                ChallengeDayItem day_item = new ChallengeDayItem();
                day_item.day_id = childnode.SelectSingleNode("day_id").InnerText;
                day_item.day_itemid = childnode.SelectSingleNode("day_itemid").InnerText;
                int.TryParse(childnode.SelectSingleNode("day_item_number").InnerText, out day_item.day_item_number);
                // Add throws if two day entries share a day_id, even across challenges.
                directory_item.Add(day_item.day_id, day_item);
            }
            // Replaces the stored challenge with each one in turn, so the last one remains.
            this.challenge = challenge;
        }
        // Waits one frame before the coroutine ends.
        yield return 0;
    }
    public GameChallenge GetChallenge()
    {
        return challenge;
    }

}
