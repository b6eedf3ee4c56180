/// <summary>
/// Upgrade values of one item, one per level.
/// </summary>
public class ItemUpgread
{
	public string ItemId;
	public int Level_1;
	public int Level_2;
	public int Level_3;
	public int Level_4;
	public int Level_5;
	public int Level_6;
}
