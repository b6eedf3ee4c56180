/// <summary>
/// Pairs an integer rank id with an integer best value.
/// </summary>
public class TopRank
{
	public int rank_id;
	public int rank_best;
}
