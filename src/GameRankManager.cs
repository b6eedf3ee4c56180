/*
 * Holds rank definitions read from the "Rank" XML text asset in the shared Xml bundle. The static
 * initializer creates the single instance. LoadFileToClass runs as a coroutine once the Xml bundle
 * is available and appends one Rank per rank element to GameRank_List. GetRank then searches that
 * list by ID.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class GameRankManager
{
    public string filePath;
    /// <summary>
    /// Kept in document order; duplicate IDs are not rejected.
    /// </summary>
    public List<Rank> GameRank_List;

    private GameRankManager()
    {
        _Me = this;
        GameRank_List = new List<Rank>();
        this.filePath = GameAttribute.GetMe().FilePath + "Rank.assetbundle";
        this.text_name = "Rank";
    }

    private static GameRankManager _Me = new GameRankManager();
    private string text_name;

    public static GameRankManager GetMe()
    {
        return _Me;
    }

    #region 文件转类

    public IEnumerator LoadFileToClass(string filePath)
    {
        XmlDocument doc = new XmlDocument();
        AssetBundleRequest bundle = DownLoadManager.wwwDic[AssetbundleManager.GetMe().GetName("Xml")].LoadAsync(text_name,typeof(TextAsset));
        yield return bundle;
        doc.LoadXml(bundle.asset.ToString());

        XmlNodeList listNode = doc.SelectNodes("//rank");
        foreach (XmlNode node in listNode)
        {
            Rank rank = new Rank();
            // Each field stays 0 when its text is not an integer, while a missing child element
            // makes SelectSingleNode return null and InnerText throw.
            int.TryParse(node.SelectSingleNode("rank_id").InnerText, out rank.rank_id);
            int.TryParse(node.SelectSingleNode("rank_best_begin").InnerText, out rank.rank_best_begin);
            int.TryParse(node.SelectSingleNode("rank_best_end").InnerText, out rank.rank_best_end);
            int.TryParse(node.SelectSingleNode("rank_person_count").InnerText, out rank.rank_person_count);
            int.TryParse(node.SelectSingleNode("rank_day_adjust_odds").InnerText, out rank.rank_day_adjust_odds);
            int.TryParse(node.SelectSingleNode("rank_day_adjust_count").InnerText, out rank.rank_day_adjust_count);
            int.TryParse(node.SelectSingleNode("rank_day_adjust_best").InnerText, out rank.rank_day_adjust_best);
            // Appends without clearing the list, so running the coroutine twice duplicates every
            // rank.
            GameRank_List.Add(rank);
        }
        yield return 0;
    }


    #endregion

    /// <summary>
    /// Linear scan that returns the first rank with a matching ID, or null when none matches, for
    /// example before loading has run.
    /// </summary>
    public Rank GetRank(int id)
    {
        foreach (Rank rank in GameRank_List)
        {
            if (rank.rank_id == id)
                return rank;
        }
        return null;
    }
}
