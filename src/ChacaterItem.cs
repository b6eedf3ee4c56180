/// <summary>
/// One row of the character config.
/// </summary>
public class ChacaterItem
{
	public string player_id;
	public int player_money;
	public string player_locked;
	public string player_name;
	public string player_body;
	public string player_cudges;
	public string player_hand;
	public string player_head;
	public string player_pants;
	public string player_shoes;
	public string player_tail;
}
