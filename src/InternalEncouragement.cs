/*
 * Fills the open-box panel with a randomly drawn reward and applies that reward to PlayerData.
 * OpenBox switches the panel from its unopened to its opened view, draws through RandomItem, uses
 * up one JIAONANG unless GameAttribute.isBigCapsule is set, saves, and then clears that flag;
 * TryAgain draws again for the JIAONANG price. Close hides the panel and, when a countdown flag is
 * set, goes on to the record or summary screen.
 */
using UnityEngine;

public class InternalEncouragement : MonoBehaviour {

    private UILabel ItemName;
    private UISprite ItemSprite;
     
    void Awake()
    {
        ItemName = transform.FindChild("OpenItemPanel/ItemName").GetComponent<UILabel>();
        ItemSprite = transform.FindChild("OpenItemPanel/ItemSprite").GetComponent<UISprite>();
    }

    //随机一个商品
    public void RandomItem()
    {
        int randomValue = GetNumber();

        Item item = GameItemManager.GetMe().Item_Dictionary[randomValue.ToString()];

        ItemSprite.spriteName = item.ItemSprite;

        int item_id=0;

        int.TryParse(item.ItemID,out item_id);

        int count=1;
        if(GameAttribute.GetMe().isBigCapsule)
        {
            // The int overload excludes its upper bound, so a big capsule gives 3, 4 or 5.
            count=Random.Range(3,6);
        }

        if (item_id == (int)ITEMID.CORE_20)
        {
            // Score items pay a fixed amount per unit instead of being stored: CORE_20 with count
            // 4 adds 400 and shows the name followed by x400.
            PlayerData.GetMe().TotleScore += 100*count;
            this.ItemName.text = item.ItemName + "x" + (100 * count).ToString();
        }
        else if (item_id == (int)ITEMID.CORE_5)
        {
            PlayerData.GetMe().TotleScore += 200 * count;
            this.ItemName.text = item.ItemName + "x" + (200 * count).ToString();
        }
        else
        {
            PlayerData.GetMe().AddItemToPlayerData((ITEMID)item_id, count);
            this.ItemName.text = item.ItemName + "x" + count.ToString();
        }
        
        
    }

    public void OpenBox() //打开宝箱
    {
        PlayerData.GetMe().OpenBoxIndex++;

        // OpenBoxIndex counts opens and wraps to 0 when it reaches RandomOpenBoxIndex.
        if(PlayerData.GetMe().OpenBoxIndex==PlayerData.GetMe().RandomOpenBoxIndex)
        {
            PlayerData.GetMe().OpenBoxIndex = 0;
        }
        SoundManager.GetMe().PlayEatCore("OpenJiaoNang", false);
        GameUIManager.openBoxPanel.transform.FindChild("OpenPanel").gameObject.SetActive(false);
        GameUIManager.openBoxPanel.transform.FindChild("OpenItemPanel").gameObject.SetActive(true);

        PlayerDataItem playeritem=PlayerData.GetMe().GetPlayerDataItem(((int)ITEMID.JIAONANG).ToString());

        GameUIManager.openBoxPanel.GetComponent<InternalEncouragement>().RandomItem();

        // A normal open needs an existing JIAONANG record, because its count is lowered here.
        if (!GameAttribute.GetMe().isBigCapsule)
        {
            playeritem.count--;
        }
        PlayerData.GetMe().SaveMe.SavePlayerData();

        // Cleared after one open, so a later TryAgain draws a single unit.
        GameAttribute.GetMe().isBigCapsule = false;
    }


    public int GetNumber()
    {
        int item_number = GameItemManager.GetMe().Item_Dictionary.Count;
        while(true)
        {
            // Draws from 1 to Count inclusive and retries until the item has is_random_item 1; the
            // loop ends only if at least one id in that range is flagged.
            int id = Random.Range(1, item_number + 1);

            if (GameItemManager.GetMe().GetItemWithId(id.ToString()).is_random_item == 1)
            {
                return id;
            }
        }
    }

    public void TryAgain() //再来一次
    {
        if (PlayerData.GetMe().TotleScore >= GameItemManager.GetMe().Item_Dictionary[((int)ITEMID.JIAONANG).ToString()].item_money)
        {
            RandomItem();
            PlayerData.GetMe().TotleScore -= GameItemManager.GetMe().Item_Dictionary[((int)ITEMID.JIAONANG).ToString()].item_money;
            PlayerData.GetMe().ConsumCore(GameItemManager.GetMe().Item_Dictionary[((int)ITEMID.JIAONANG).ToString()].item_money);
        }
    }

    public void Close()
    {
        GameUIManager.openBoxPanel.SetActive(false);
        // Only a set isCountDown leads further: it is cleared, then the record panel shows if this
        // run's distance reached TotleDistance, otherwise the summary shows.
        if (GameAttribute.GetMe().isCountDown)
        {
            GameAttribute.GetMe().isCountDown = false;
            if (PlayerData.GetMe().TotleDistance <= PlayerData.GetMe().distance)
            {
                GameUIManager.uiManager.BreakRecordPanelShow();
            }
            else
            {
                GameUIManager.uiManager.SummaryShow();
            }
        }
    }

}
