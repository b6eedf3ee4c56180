/*
 * Loads the task definitions for the device's system language from an XML text asset inside an
 * already downloaded bundle, and turns them into Task objects with their ChildTask entries in one
 * shared list. The single instance is built when the type is first used. Its constructor picks the
 * bundle path and asset name by language. The LoadFileToClass coroutine must finish before
 * GetFirstTask looks up the task for the player's current level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class GameTaskManager
{
    string text_name;//Text文件名
    public string filePath;//文件路径
    public List<Task> GameTask_List;//任务集合

    /// <summary>
    /// Reads GameAttribute.GetMe().FilePath during type initialization, so GameAttribute must be
    /// usable the first time this class is touched. Languages not listed here fall back to the
    /// English asset name.
    /// </summary>
    GameTaskManager()
    {
        _Me = this;
        GameTask_List = new List<Task>();
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            filePath = (GameAttribute.GetMe().FilePath + "GameTask.assetbundle");
            text_name = "GameTask";
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            filePath = (GameAttribute.GetMe().FilePath + "GameTask_JP.assetbundle");
            text_name = "GameTask_JP";
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            filePath = (GameAttribute.GetMe().FilePath + "GameTask_KR.assetbundle");
            text_name = "GameTask_KR";
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            filePath = (GameAttribute.GetMe().FilePath + "GameTask_GM.assetbundle");
            text_name = "GameTask_GM";
        }
        else if (Application.systemLanguage == SystemLanguage.Russian)
        {
            filePath = (GameAttribute.GetMe().FilePath + "GameTask_RS.assetbundle");
            text_name = "GameTask_RS";
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            filePath = (GameAttribute.GetMe().FilePath + "GameTask_FR.assetbundle");
            text_name = "GameTask_FR";
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            filePath = (GameAttribute.GetMe().FilePath + "GameTask_SP.assetbundle");
            text_name = "GameTask_SP";
        }
        else if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            filePath = (GameAttribute.GetMe().FilePath + "GameTask_VN.assetbundle");
            text_name = "GameTask_VN";
        }
        else if (Application.systemLanguage == SystemLanguage.Indonesian)
        {
            filePath = (GameAttribute.GetMe().FilePath + "GameTask_IN.assetbundle");
            text_name = "GameTask_IN";
        }
        else if (Application.systemLanguage == SystemLanguage.Thai)
        {
            filePath = (GameAttribute.GetMe().FilePath + "GameTask_TA.assetbundle");
            text_name = "GameTask_TA";
        }
        else if (Application.systemLanguage == SystemLanguage.Italian)
        {
            filePath = (GameAttribute.GetMe().FilePath + "GameTask_IT.assetbundle");
            text_name = "GameTask_IT";
        }
        else
        {
            filePath = (GameAttribute.GetMe().FilePath + "GameTask_EN.assetbundle");
            text_name = "GameTask_EN";
        }
    }

    /// <summary>
    /// The initializer runs the constructor, which already sets _Me to itself; the assignment here
    /// stores that same instance.
    /// </summary>
    private static GameTaskManager _Me = new GameTaskManager();
    /// <summary>
    /// 返回当前实例
    /// </summary>
    public static GameTaskManager GetMe()
    {
        return _Me;
    }

    /// <summary>
    /// 加载文件，生成类对象
    /// </summary>
    public IEnumerator LoadFileToClass(string filePath)
    {
        XmlDocument doc = new XmlDocument();
        AssetBundleRequest bundle = DownLoadManager.wwwDic[AssetbundleManager.GetMe().GetName("Xml")].LoadAsync(text_name, typeof(TextAsset));
        // Yielding the request suspends the coroutine until the asynchronous asset load completes,
        // so bundle.asset is usable on the next line.
        yield return bundle;
        doc.LoadXml(bundle.asset.ToString());
        // "//task" matches task elements at any depth, in document order, which is the order
        // GetFirstTask later searches.
        XmlNodeList listNode = doc.SelectNodes("//task");
        foreach (XmlNode node in listNode)
        {
            Task task = new Task();
            // Every listed child element must exist: SelectSingleNode returns null for a missing
            // one and reading InnerText then throws.
            task.TaskID = node.SelectSingleNode("task_id").InnerText;
            task.TaskName = node.SelectSingleNode("task_name").InnerText;
            task.TaskDescription = node.SelectSingleNode("task_description").InnerText;
            // TryParse leaves the number at 0 when the text is not an integer, so a bad level
            // silently becomes level 0.
            Int32.TryParse(node.SelectSingleNode("task_level").InnerText, out task.TaskLevel);
            task.item_id = node.SelectSingleNode("item_id").InnerText;
            Int32.TryParse(node.SelectSingleNode("item_number").InnerText, out task.item_number);

            foreach (XmlNode childnode in node.SelectNodes("child_task_info"))
            {
                ChildTask child_task = new ChildTask();
                child_task.ID = childnode.SelectSingleNode("child_task_id").InnerText;
                Int32.TryParse(childnode.SelectSingleNode("child_task_type").InnerText, out child_task.Type);
                child_task.IsOnceTime = childnode.SelectSingleNode("child_task_is_once_time").InnerText;
                child_task.IsTimeOver = childnode.SelectSingleNode("child_task_is_time_over").InnerText;
                child_task.UseItemId = childnode.SelectSingleNode("child_use_item_id").InnerText;
                child_task.Description = childnode.SelectSingleNode("child_task_description").InnerText;
                // Each "{id}" placeholder whose id is an item key is swapped for that item's name,
                // e.g. "Collect {7}" becomes "Collect Apple" if item 7 is named Apple.
                foreach (string id in GameItemManager.GetMe().Item_Dictionary.Keys)
                {
                    if (child_task.Description.Contains("{" + id + "}"))
                    {
                        child_task.Description = child_task.Description.Replace("{" + id + "}", GameItemManager.GetMe().Item_Dictionary[id].ItemName);
                    }
                }
                child_task.ItemID = childnode.SelectSingleNode("child_task_itemid").InnerText;
                Int32.TryParse(childnode.SelectSingleNode("child_task_item_number").InnerText, out child_task.ItemNumeble);
                task.ChildTask_List.Add(child_task);
            }

            GameTask_List.Add(task);
        }
        yield return 0;
    }

    /// <summary>
    /// 返回指定关卡的任务
    /// </summary>
    public Task GetFirstTask()
    {
        // Returns the earliest loaded task whose level equals the player's level, or null when
        // none matches or nothing has been loaded yet.
        foreach (Task task in GameTask_List)
        {
            if (task.TaskLevel == PlayerData.GetMe().level)
            {
                return task;
            }
        }
        return null;

    }
}
