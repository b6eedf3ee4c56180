/// <summary>
/// Plain data pairing a player_id with its player_locked text, both strings.
/// </summary>
public class ChacaterLocked
{
	public string player_id;
	public string player_locked;
}
