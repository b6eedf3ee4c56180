/// <summary>
/// One rank tier of the rank table.
/// </summary>
public class Rank
{
	public int rank_id;
	public int rank_best_begin;
	public int rank_best_end;
	public int rank_person_count;
	public int rank_day_adjust_odds;
	public int rank_day_adjust_count;
	public int rank_day_adjust_best;
}
