/*
 * Drives one shop row and the shared item-info panel, using each row's GameObject name as its item
 * id. Start waits for the XML data flag, then fills the row's name, sprite, description, price and
 * owned count from GameItemManager and PlayerData. BuyItem and BuyCapsule check TotleScore against
 * the price, add the item, deduct and record the spend, rerun Start to refresh the row, save, and
 * update the shopping panel's gold total; too little score opens the message box instead.
 * ShowCastomItemInfo fills the item-info panel for a clicked row and leaves that item in the
 * static Temp_Item.
 */
using UnityEngine;
using System.Collections;

public class InternalBuyItem : MonoBehaviour
{
    private UILabel ItemDes_Obj;
    private UILabel ItemMoney_Obj;
    private UILabel ItemName;
    private UILabel ItemCount;
    private UISprite ItemSprite;


    private Item item;
    /// <summary>
    /// The player's owned record for this row's item, or null when none exists; it is looked up
    /// again each time Start runs.
    /// </summary>
    private PlayerDataItem p_item;

    /// <summary>
    /// Shared by every row: holds the item last shown by ShowCastomItemInfo and stays null until
    /// that method first runs.
    /// </summary>
    public static Item Temp_Item = null;


    void Awake()
    {
        // FindChild returns null for a path that doesn't exist, so a missing child throws here in
        // Awake.
        ItemName = transform.FindChild("ItemName").GetComponent<UILabel>();
        ItemSprite = transform.FindChild("ItemSprite").GetComponent<UISprite>();
        ItemDes_Obj = transform.FindChild("Tweenner/background02/ItemContent").GetComponent<UILabel>();
        ItemMoney_Obj = transform.FindChild("salegold/gold").GetComponent<UILabel>();
        ItemCount = transform.FindChild("ItemCount").GetComponent<UILabel>();

    }

    private IEnumerator Start()
    {
        // The item and upgrade tables must be loaded before any lookup below, so the coroutine
        // yields one frame at a time until the flag is set.
        while (!GameUIManager.isLoadXml)
        {
            yield return 0;
        }

        GameUIManager.shoppingPanel.transform.FindChild("Center/Buy/gold/gold").GetComponent<UILabel>().text = PlayerData.GetMe().TotleScore.ToString("#,##0");



        // The row's own GameObject name is the lookup key, so each row must be named after its
        // item id.
        item = GameItemManager.GetMe().GetItemWithId(this.transform.name);
        p_item = PlayerData.GetMe().GetPlayerDataItem(this.transform.name);

        ItemName.text = item.ItemName;
        ItemSprite.spriteName = item.ItemSprite;
        ItemDes_Obj.text = item.ItemDescription;
        // An upgrade row (a type-2 item) shows what its next upgrade costs, blank at the top level.
        ItemMoney_Obj.text = item.ItemType == "2" ? ItemUpgreadManager.GetMe().GetUpgreadMoney(item.ItemID, PlayerData.GetMe().GetItemLevel(item.ItemID)).ToString("#,##") : item.item_money.ToString();
        if (p_item == null)
        {
            ItemCount.text = "0";
        }
        else
        {
            // The #,## format groups thousands, so 1234 becomes 1,234, and it writes zero as an
            // empty string.
            ItemCount.text = p_item.count.ToString("#,##");
        }

    }

    private void BuyItem()
    {
        // An upgrade row sells nothing; the item info panel's upgrade button upgrades.
        if(item.ItemType=="2")
        {
            return;
        }
        // The price only has to be covered exactly: TotleScore 500 against item_money 500 buys the
        // item and leaves 0.
        if(PlayerData.GetMe().TotleScore>=item.item_money)
        {
            int id=0;
            int.TryParse(item.ItemID,out id);
            PlayerData.GetMe().AddItemToPlayerData((ITEMID)id,1);
            PlayerData.GetMe().TotleScore-=item.item_money;
            PlayerData.GetMe().TaskBuyItem(item.ItemID);
            PlayerData.GetMe().ConsumCore(item.item_money);
            // Once the data flag is set, the restarted Start never yields, so it runs to the end
            // inside StartCoroutine and refreshes the row before the save.
            this.StartCoroutine(this.Start());
            PlayerData.GetMe().SaveMe.SavePlayerData();

            // Reads the record again after the add so the count shown is the new one; this local
            // hides the p_item field.
            PlayerDataItem p_item=PlayerData.GetMe().GetPlayerDataItem(item.ItemID);
            ItemCount.text = p_item.count.ToString("#,##");
            GameUIManager.shoppingPanel.transform.FindChild("Center/Buy/gold/gold").GetComponent<UILabel>().text =
                PlayerData.GetMe().TotleScore.ToString("#,##0");
        }
        else
        {
            GameUIManager.messageBoxPanel.SetActive(true);
        }
       
    }

    /// <summary>
    /// Buys one capsule and saves, as BuyItem does. The purchase is recorded as task progress and
    /// as points consumed.
    /// </summary>
    private void BuyCapsule() //买胶囊
    {
        if(PlayerData.GetMe().TotleScore>=item.item_money)
        {
            // JIAONANG is added whatever this row's item is; the row only supplies the price and
            // the id passed to the task counter.
            PlayerData.GetMe().AddItemToPlayerData(ITEMID.JIAONANG,1);
            PlayerData.GetMe().TotleScore-=item.item_money;
            PlayerData.GetMe().TaskBuyItem(item.ItemID);
            PlayerData.GetMe().ConsumCore(item.item_money);
            this.StartCoroutine(this.Start());
            PlayerData.GetMe().SaveMe.SavePlayerData();
            GameUIManager.shoppingPanel.transform.FindChild("Center/Buy/gold/gold").GetComponent<UILabel>().text =
              PlayerData.GetMe().TotleScore.ToString("#,##0");
        }
        else
        {
            GameUIManager.messageBoxPanel.SetActive(true);
        }
    }

    private void ShowCapsuleItemInfo()
    {
        
    }

    private void ShowCastomItemInfo(GameObject obj) //展现自定义商品的信息
    {
        // Opens the panel first, then shows one of its three child views; Center/JiaoNang is
        // hidden on both paths.
        GameUIManager.itemInfoPanel.SetActive(true);

        Item item=GameItemManager.GetMe().GetItemWithId(obj.name);

        InternalBuyItem.Temp_Item = item;

        PlayerDataItem p_item=PlayerData.GetMe().GetPlayerDataItem(item.ItemID);

        GameObject normalObj=GameUIManager.itemInfoPanel.transform.FindChild("Center/Custom").gameObject;
        GameObject juanObj=GameUIManager.itemInfoPanel.transform.FindChild("Center/JiaoNang").gameObject;
        GameObject juanInfoObj=GameUIManager.itemInfoPanel.transform.FindChild("Center/JiaoNangInfo").gameObject;

        // The JIAONANG entry gets the short view with only its name and sprite; every other item
        // gets the full view with description and owned count.
        if (obj.name == ((int)ITEMID.JIAONANG).ToString())
        {
            normalObj.SetActive(false);
            juanObj.SetActive(false);
            juanInfoObj.SetActive(true);

            UILabel jO_label = GameUIManager.itemInfoPanel.transform.FindChild("Center/JiaoNangInfo/ItemName").GetComponent<UILabel>();
            UISprite jO_sp = GameUIManager.itemInfoPanel.transform.FindChild("Center/JiaoNangInfo/ItemSprite").GetComponent<UISprite>();

            jO_label.text = item.ItemName;
            jO_sp.spriteName = item.ItemSprite;
        }
        else
        {
            normalObj.SetActive(true);
            juanObj.SetActive(false);
            juanInfoObj.SetActive(false);

            UILabel l_name = GameUIManager.itemInfoPanel.transform.FindChild("Center/Custom/ItemName").GetComponent<UILabel>();
            UILabel l_des = GameUIManager.itemInfoPanel.transform.FindChild("Center/Custom/ItemDes").GetComponent<UILabel>();
            UILabel l_num = GameUIManager.itemInfoPanel.transform.FindChild("Center/Custom/ItemNumber").GetComponent<UILabel>();
            UISprite s_sp = GameUIManager.itemInfoPanel.transform.FindChild("Center/Custom/ItemSprite").GetComponent<UISprite>();

            l_name.text = item.ItemName;
            l_des.text = item.ItemDescription;
            // As in the shop list, no player record means none owned.
            l_num.text = p_item == null ? "0" : p_item.count.ToString();
            s_sp.spriteName = item.ItemSprite;
        }





        

    }




}
