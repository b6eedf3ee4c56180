/// <summary>
/// Item ids of the item table (1..N, no gaps).
/// </summary>
public enum ITEMID
{
	CLOUD = 1,
	SPRING = 2,
	LONGZHU = 3,
	XIE = 4,
	GUN = 5,
	MOTOR = 6,
	JIAONANG = 7,
	BIG_JINBI = 8,
	X2 = 9,
	X5 = 10,
	ACCELERATE = 11,
	JINBI = 12,
	CORE_5 = 13,
	CORE_20 = 14,
	// Same item: the end of a run checks GIFTBOX, and the OpenBox it leads to uses up a JIAONANG.
	GIFTBOX = JIAONANG,
	// Same item: GameUIManager.AddFiveScore decrements ADDFIVESCORE, ColliderManager.AddFiveScore uses X5 (item 10).
	ADDFIVESCORE = X5,
}
