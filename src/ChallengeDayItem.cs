/// <summary>
/// The reward for one day of the daily challenge.
/// </summary>
public class ChallengeDayItem
{
	public string day_id;
	public string day_itemid;
	public int day_item_number;
}
