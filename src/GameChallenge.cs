/// <summary>
/// Plain challenge data: an item and its number, plus a reward item and number.
/// </summary>
public class GameChallenge
{
	public string ChallengeID;
	public string ChallengeName;
	public string ChallengeDescription;
	public string ChallengeItemId;
	public int item_number;
	public string RewardItemId;
	public int RewardItemNumber;
	public int CompliedNumberTask;
}
