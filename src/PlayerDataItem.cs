/// <summary>
/// An item the player owns, as kept in PlayerData.item_list.
/// </summary>
public class PlayerDataItem
{
	public string ItemId;
	public int Level;
	public int count;
}
