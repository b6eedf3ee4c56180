/// <summary>
/// One row of the item table.
/// </summary>
public class Item
{
	public string ItemID;
	public string ItemType;
	public string ItemName;
	public string ItemDescription;
	public string ItemSprite;
	public int item_money;
	public int is_random_item;
	public float Item_tiem_count;
}
