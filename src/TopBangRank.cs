/// <summary>
/// Holds a single public integer score and nothing else.
/// </summary>
public class TopBangRank
{
	public int TopBangRank_Score;
}
