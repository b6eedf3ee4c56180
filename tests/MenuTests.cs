/*
 * Plays the menus through host events after each boot and reads the results back from the UI tree,
 * the profile and the log of Java calls. Small helpers turn UI paths, item ids and call names into
 * values. UI finds objects under the scene's UI root, and Count reads an item's owned count,
 * giving 0 when the profile lacks the item. Several tests boot again without deleting the profile
 * to check that the menus' changes were saved. Because Boot clears the engine's errors, each
 * test's final error check sees only errors raised by its own events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menus, from a fresh boot through the start's scenes, driven by host events.</summary>
public class MenuTests
{
	/// <summary>
	/// Looked up on every use, because a boot replaces the PlayerData instance and a cached one
	/// would go stale.
	/// </summary>
	static PlayerData Me { get { return PlayerData.GetMe(); } }

	static void Boot(bool newProfile = true)
	{
		GameHarness.Boot(newProfile);
		Engine.Errors.Clear();
	}

	static void Do(params string[] events)
	{
		foreach (string e in events) GameHarness.Do(e);
	}

	/// <summary>An object under the UI root, by its path there.</summary>
	static GameObject UI(string path) { return GameObject.Find(Scenes.UIRoot + "/" + path); }

	static bool Active(string path) { return UI(path).activeSelf; }

	static string Label(string path) { return UI(path).GetComponent<UILabel>().text; }

	/// <summary>
	/// Items are keyed by the enum's number as a string, so MOTOR is looked up by its int value.
	/// </summary>
	static Item ItemOf(ITEMID id) { return GameItemManager.GetMe().GetItemWithId(((int)id).ToString()); }

	static int Count(ITEMID id)
	{
		PlayerDataItem item = Me.GetPlayerDataItem(((int)id).ToString());
		return item == null ? 0 : item.count;
	}

	/// <summary>The prefab view an object was made from.</summary>
	static string View(Transform t) { return t.name.Replace("(Clone)", ""); }

	/// <summary>
	/// Each recorded call ends with ".Method(arguments)", so the suffix checks the method and its
	/// arguments together, as in "UnityMessage_ShowAD(9)".
	/// </summary>
	static bool Called(string call) { return AndroidJavaClass.Calls.Any(c => c.EndsWith("." + call)); }

	/// <summary>
	/// Rows under this table are named by number: 6 is the board (MOTOR), 7 the capsule, 9 x2 and
	/// 11 the rocket, as the tests below use them.
	/// </summary>
	const string Shop = "Shopping/Center/Buy/Scroll View/Table/";

	[Fact]
	public void TheMainMenuShowsPointsAndBadgesAndOpensTheSettings()
	{
		Boot();
		Assert.True(Active("GameLogin"));
		// A new profile shows 500 points and no longzhu.
		Assert.Equal("500", Label("GameLogin/TopLeftPanel/Score"));
		Assert.Equal("0", Label("GameLogin/TopLeftPanel/longzhu"));
		// A new day's reward waits; no new task level yet.
		Assert.True(Active("GameLogin/TopRightPanel/ChallengeMessage"));
		Assert.False(Active("GameLogin/TopRightPanel/TaskMessage"));

		// Four longzhu, today's reward claimed, and the task group done (the next level reached).
		Me.AddItemToPlayerData(ITEMID.LONGZHU, 4);
		// Today's reward counts as claimed when AwardDay equals the streak length.
		Me.AwardDay = Me.dayCount;
		CompleteTaskGroup();
		// The top labels and badges are read only after leaving the main menu for the leaderboard
		// and coming back.
		Do("send GameUIManager TopBangShow", "send GameUIManager TopBangCloseButton");
		Assert.Equal("4", Label("GameLogin/TopLeftPanel/longzhu"));
		Assert.False(Active("GameLogin/TopRightPanel/ChallengeMessage"));
		Assert.True(Active("GameLogin/TopRightPanel/TaskMessage"));

		Do("send GameUIManager GameLoginGameSettingButton");
		Assert.True(Active("GameSetting"));
		Assert.False(Active("GameLogin"));
		Do("send GameUIManager GameSettingCloseButton");
		Assert.False(Active("GameSetting"));
		Assert.True(Active("GameLogin"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheSoundButtonsMuteTheCameraAndEverySoundUnderIt()
	{
		Boot();
		AudioSource music = GameRunner.MainCamera.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		// A capsule opened plays its sound on a source under the main camera.
		Me.dayCount = 7;
		// With a seven-day streak, closing the challenge's claim dialog also gives a big capsule,
		// and opening it plays the capsule sound.
		Do("send GameUIManager GameLoginChallengeButton", "send Challenge GetScoreCloseButton", "send OpenBoxPanel OpenBox");
		AudioSource open = GameRunner.MainCamera.transform.FindChild("OpenJiaoNang").GetComponent<AudioSource>();
		Assert.True(open.isPlaying);

		// While muted, the sound-on button shows, so the visible button always offers the opposite
		// state.
		Do("send GameUIManager GameSettingSoundOffButton");
		Assert.True(GameAttribute.GetMe().isMute);
		Assert.True(music.mute);
		Assert.True(open.mute);
		Assert.True(Active("GameLogin/TopRightPanel/SoundOnButton"));
		Assert.False(Active("GameLogin/TopRightPanel/SoundOffButton"));
		// While muted nothing new is played.
		Me.AddItemToPlayerData(ITEMID.LONGZHU, 7);
		// Claims the big capsule for seven longzhu and opens it; the item panel appears, but the
		// muted source is not started.
		Do("send OpenBoxPanel Close", "wait 1.5", "send Challenge GetChallengeItem", "send OpenBoxPanel OpenBox");
		Assert.True(Active("OpenBoxPanel/OpenItemPanel"));
		Assert.False(open.isPlaying);

		Do("send GameUIManager GameSettingSoundOnButton");
		Assert.False(GameAttribute.GetMe().isMute);
		Assert.False(music.mute);
		Assert.False(open.mute);
		Assert.True(Active("GameLogin/TopRightPanel/SoundOffButton"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheTaskListShowsTheLevelsGroupWithEachTasksProgress()
	{
		Boot();
		Task group = GameTaskManager.GetMe().GetFirstTask();
		List<ChildTask> tasks = group.ChildTask_List;
		// The first task is marked complete and the second is left one short of its target; the
		// rows must show these counts.
		Me.GetPlayerDataTask(tasks[0].ID).TaskState = TASKSTATE.COMPLETE;
		Me.GetPlayerDataTask(tasks[1].ID).TaskCompliedNumber = tasks[1].ItemNumeble - 1;

		Do("send GameUIManager GameLoginTaskButton");
		Assert.True(Active("GameTask"));
		Assert.False(Active("GameLogin"));
		Assert.Equal(group.TaskLevel.ToString(), Label("GameTask/Center/TaskLeavelNumberText"));
		Assert.Equal(GameItemManager.GetMe().GetItemWithId(group.item_id).ItemName, Label("GameTask/Center/TaskItemNameText"));
		Transform grid = UI("GameTask/Center/Scroll View/Grid").transform;
		Assert.Equal(tasks.Count, grid.childCount);
		for (int i = 0; i < tasks.Count; i++)
		{
			Transform row = grid.GetChild(i);
			Assert.Equal((i + 1).ToString(), row.FindChild("TaskNumberText").GetComponent<UILabel>().text);
			Assert.Equal(tasks[i].Description, row.FindChild("TaskContentText").GetComponent<UILabel>().text);
			// The expected count is the full target for the completed task, the target minus one
			// for the second, and 0 for the rest.
			int done = i == 0 ? tasks[i].ItemNumeble : i == 1 ? tasks[i].ItemNumeble - 1 : 0;
			Assert.Equal(done + "/" + tasks[i].ItemNumeble, row.FindChild("TaskItemNumberText").GetComponent<UILabel>().text);
			Assert.Equal(i == 0, row.FindChild("CompledSprite").gameObject.activeSelf);
		}
		// Only completed tasks count, by integer division: with four tasks one done gives 25%, and
		// with three it gives 33% and a bar value of 0.33.
		int percent = 100 / tasks.Count;
		Assert.Equal(percent + "%", Label("GameTask/Center/Progress Bar/Text"));
		Assert.Equal(percent / 100f, UI("GameTask/Center/Progress Bar").GetComponent<UISlider>().value, 3);

		Do("send GameUIManager GameTaskCloseButton");
		Assert.True(Active("GameLogin"));

		// With the group done the list shows the next level's group.
		CompleteTaskGroup();
		// After a short wait, reopening the list shows the level-2 group at 0%.
		Do("wait 0.1", "send GameUIManager GameLoginTaskButton");
		Assert.Equal("2", Label("GameTask/Center/TaskLeavelNumberText"));
		Assert.Equal(GameTaskManager.GetMe().GetFirstTask().ChildTask_List[0].Description, UI("GameTask/Center/Scroll View/Grid").transform.GetChild(0).FindChild("TaskContentText").GetComponent<UILabel>().text);
		Assert.Equal("0%", Label("GameTask/Center/Progress Bar/Text"));
		Assert.Empty(Engine.Errors);

		// Beating the record counts what the run beats it by.
		Me.level = 3;
		// Level 3 with an empty task list is saved and rebooted, so task 301 of level 3's group
		// starts with nothing done.
		Me.task_list.Clear();
		Me.SaveMe.SavePlayerData();
		Boot(newProfile: false);
		// A record of 1000 beaten by a run of 1050 adds the margin, 50, to task 301.
		Me.TotleDistance = 1000;
		Me.distance = 1050;
		Me.AddTaskExperience(1, false);
		Assert.Equal(50, Me.GetPlayerDataTask("301").TaskCompliedNumber);
	}

	/// <summary>Every task of the current group counted done, as a run would count them.</summary>
	static void CompleteTaskGroup()
	{
		foreach (ChildTask t in GameTaskManager.GetMe().GetFirstTask().ChildTask_List)
			Me.GetPlayerDataTask(t.ID).TaskCompliedNumber = t.ItemNumeble;
	}

	[Fact]
	public void TheShopListsItemsSellsThemAndShowsTheirInfo()
	{
		Boot();
		Do("send GameUIManager GoShopping", "wait 0.1");
		Assert.True(Active("Shopping"));
		Assert.Equal("500", Label("Shopping/Center/Buy/gold/gold"));
		// The buy header and rows, the upgrade header and rows, then the owned type-4 items.
		IEnumerable<Item> items = GameItemManager.GetMe().Item_Dictionary.Values;
		// For example, if 8 items have a type other than 2 or 3, 3 have type 2, and 1 owned type-4
		// item has a count above 0, the table holds 2 + 8 + 3 + 1 = 14 rows.
		int rows = 2 + items.Count(i => i.ItemType != "2" && i.ItemType != "3") + items.Count(i => i.ItemType == "2")
			+ Me.item_list.Count(p => GameItemManager.GetMe().GetItemWithId(p.ItemId).ItemType == "4" && p.count > 0);
		Assert.Equal(rows, UI(Shop).transform.childCount);
		Item board = ItemOf(ITEMID.MOTOR), capsule = ItemOf(ITEMID.JIAONANG), rocket = ItemOf(ITEMID.ACCELERATE);
		Assert.Equal(board.ItemName, Label(Shop + "6/ItemName"));
		Assert.Equal(board.item_money.ToString(), Label(Shop + "6/salegold/gold"));
		// A new profile holds 10 boards and no rockets.
		Assert.Equal("10", Label(Shop + "6/ItemCount"));
		Assert.Equal("0", Label(Shop + "11/ItemCount"));

		// Quoted names reach a row by its path under the table. One board costs its price and
		// raises the row's count from 10 to 11.
		Do("send \"Table/6\" BuyItem");
		Assert.Equal(11, Count(ITEMID.MOTOR));
		Assert.Equal(500 - board.item_money, Me.TotleScore);
		Assert.Equal("11", Label(Shop + "6/ItemCount"));
		// The gold label uses the "#,##" format, so 1500 points shows as "1,500".
		Assert.Equal((500 - board.item_money).ToString("#,##"), Label("Shopping/Center/Buy/gold/gold"));
		Do("send \"Table/7\" BuyCapsule");
		Assert.Equal(500 - board.item_money - capsule.item_money, Me.TotleScore);
		Assert.Equal(1, Count(ITEMID.JIAONANG));
		Assert.Equal("1", Label(Shop + "7/ItemCount"));

		// The info panel depends on the item: a board or rocket fills the Custom panel with its
		// owned count, and the capsule shows JiaoNangInfo instead.
		Do("send \"Table/6\" ShowCastomItemInfo \"Table/6\"");
		Assert.True(Active("ItemInfoPanel/Center/Custom"));
		Assert.Equal(board.ItemDescription, Label("ItemInfoPanel/Center/Custom/ItemDes"));
		Assert.Equal("11", Label("ItemInfoPanel/Center/Custom/ItemNumber"));
		Do("send \"Table/11\" ShowCastomItemInfo \"Table/11\"");
		Assert.Equal(rocket.ItemName, Label("ItemInfoPanel/Center/Custom/ItemName"));
		Assert.Equal("0", Label("ItemInfoPanel/Center/Custom/ItemNumber"));
		Do("send \"Table/7\" ShowCastomItemInfo \"Table/7\"");
		Assert.False(Active("ItemInfoPanel/Center/Custom"));
		Assert.True(Active("ItemInfoPanel/Center/JiaoNangInfo"));
		Assert.Equal(capsule.ItemName, Label("ItemInfoPanel/Center/JiaoNangInfo/ItemName"));

		// The two tabs, and the buttons that toggle them.
		Do("send GameUIManager ShoppingUpgradeButton");
		Assert.False(Active("Shopping/Center/Buy"));
		Assert.True(Active("Shopping/Center/Upgread"));
		Do("send GameUIManager ShoppingBuyButton");
		Assert.True(Active("Shopping/Center/Buy"));
		Assert.False(Active("Shopping/Center/Upgread"));
		// Each item button switches only its own tab, judged from the state the steps above left.
		Do("send GameUIManager ShoppingBuyItemButton");
		Assert.False(Active("Shopping/Center/Buy"));
		Do("send GameUIManager ShoppingUpgradeItemButton");
		Assert.True(Active("Shopping/Center/Upgread"));
		Do("send GameUIManager ShoppingHomeButton");
		Assert.True(Active("GameLogin"));
		Assert.Empty(Engine.Errors);

		// The purchases are in the saved profile.
		Boot(newProfile: false);
		Assert.Equal(500 - board.item_money - capsule.item_money, Me.TotleScore);
		Assert.Equal(11, Count(ITEMID.MOTOR));
		Assert.Equal(1, Count(ITEMID.JIAONANG));
	}

	[Fact]
	public void AnUpgradeTakesItsStepsPriceAndItsLevelLengthensTheItemInARun()
	{
		Boot();
		PlayerData.isTutorial = 0;
		Me.TotleScore = 1000;
		Do("send GameUIManager GoShopping", "wait 0.1");
		// An upgrade row shows its next price and sells nothing.
		Assert.Equal("500", Label(Shop + "9/salegold/gold"));
		Do("send \"Table/9\" BuyItem");
		Assert.Equal(0, Count(ITEMID.X2));
		Assert.Equal(1000, Me.TotleScore);

		// The x2 row's info plus the big upgrade button pays 500 and sets its level to 2, after
		// which the row's next price reads "1,000".
		Do("send \"Table/9\" ShowCastomItemInfo \"Table/9\"", "send GameUIManager ShoppingItemUpgradeBigButton");
		Assert.Equal(500, Me.TotleScore);
		Assert.Equal(2, Me.GetItemLevel("9"));
		Assert.Equal("500", Label("Shopping/Center/Buy/gold/gold"));
		Assert.Equal("1,000", Label(Shop + "9/salegold/gold"));
		// Too few points for the next step: the message box, and nothing changes.
		Do("send GameUIManager ShoppingItemUpgradeBigButton");
		Assert.True(Active("MessageBox"));
		Assert.Equal(500, Me.TotleScore);
		Assert.Equal(2, Me.GetItemLevel("9"));
		Assert.Empty(Engine.Errors);

		// The level is saved, and the next x2 lasts its level-2 time, 12 s.
		Boot(newProfile: false);
		Assert.Equal(2, Me.GetItemLevel("9"));
		// The run has started by 1.6 s. The triggered x2 still doubles the score 11 s later and
		// has ended by 12.5 s, which brackets its 12-second level-2 time.
		Do("send GameUIManager PlayButton", "wait 1.6", "trigger x2", "wait 11");
		Assert.Equal(2, Me.multiple);
		Do("wait 1.5");
		Assert.Equal(1, Me.multiple);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheShopSellsOnlyWhatThePointsCover()
	{
		Boot();
		Item board = ItemOf(ITEMID.MOTOR), capsule = ItemOf(ITEMID.JIAONANG);
		// One point short of a board: the message box opens, and neither the count nor the points
		// change.
		Me.TotleScore = board.item_money - 1;
		Do("send GameUIManager GoShopping", "wait 0.1", "send \"Table/6\" BuyItem");
		Assert.True(Active("MessageBox"));
		Assert.Equal(10, Count(ITEMID.MOTOR));
		Assert.Equal(board.item_money - 1, Me.TotleScore);
		Do("send GameUIManager MessageBoxClose");
		Assert.False(Active("MessageBox"));

		Me.TotleScore = capsule.item_money - 1;
		Do("send \"Table/7\" BuyCapsule");
		Assert.True(Active("MessageBox"));
		Assert.Equal(capsule.item_money - 1, Me.TotleScore);
		Do("send GameUIManager MessageBoxClose");

		// An exact balance buys.
		Me.TotleScore = board.item_money;
		Do("send \"Table/6\" BuyItem");
		Assert.False(Active("MessageBox"));
		Assert.Equal(11, Count(ITEMID.MOTOR));
		Assert.Equal(0, Me.TotleScore);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheDailyRewardShowsTheWeekAndIsClaimedOnce()
	{
		Boot();
		Dictionary<string, ChallengeDayItem> days = GameChallengeManager.GetMe().directory_item;
		Do("send GameUIManager GameLoginChallengeButton", "wait 0.1");
		Assert.True(Active("Challenge"));
		for (int d = 1; d <= 7; d++)
		{
			// Each tile shows its day's reward. background3 marks the claimable day and background
			// marks a day still ahead.
			Assert.Equal(days[d.ToString()].day_item_number.ToString(), Label("Challenge/Center/0" + d + "/count"));
			// Day 1, today, is claimable; the others are still ahead.
			Assert.Equal(d == 1, Active("Challenge/Center/0" + d + "/background3"));
			Assert.Equal(d > 1, Active("Challenge/Center/0" + d + "/background"));
		}
		// The timer label parses as a TimeSpan and must be within 5 s of the time left until
		// midnight.
		TimeSpan left = TimeSpan.Parse(Label("Challenge/Center/time"));
		Assert.InRange((DateTime.Today.AddDays(1) - DateTime.Now - left).TotalSeconds, -5, 5);
		Assert.Equal("0/7", Label("Challenge/Center/Texture/count"));
		Assert.Equal("500", Label("Challenge/Center/ScoreSprite/Score_Label"));

		// Today's tile opens the claim dialog with its reward and the streak day. GetScoreButton
		// then pays it, sets AwardDay to 1, marks the tile claimed with background2 and shows a
		// return button.
		Do("send Challenge DayButton Challenge/Center/01");
		Assert.True(Active("Challenge/Center/complied"));
		Assert.Equal(days["1"].day_item_number.ToString(), Label("Challenge/Center/complied/Score"));
		Assert.Equal("1", Label("Challenge/Center/complied/date"));
		Do("send Challenge GetScoreButton");
		int claimed = 500 + days["1"].day_item_number;
		Assert.Equal(claimed, Me.TotleScore);
		Assert.Equal(1, Me.AwardDay);
		Assert.True(Active("Challenge/Center/01/background2"));
		Assert.True(Active("Challenge/Center/complied/ReturnButton"));
		Do("send Challenge GetScoreCloseButton");
		Assert.False(Active("Challenge/Center/complied"));
		// Closing the dialog after a button claim pays nothing more.
		Assert.Equal(claimed, Me.TotleScore);

		// From day 7 on, claiming by closing the dialog also gives a big capsule and opens it.
		Me.dayCount = 7;
		Do("send Challenge DayButton Challenge/Center/07", "send Challenge GetScoreCloseButton");
		Assert.Equal(claimed + days["7"].day_item_number, Me.TotleScore);
		// The capsule goes into the inventory, is marked big, and the open panel shows.
		Assert.Equal(1, Count(ITEMID.JIAONANG));
		Assert.True(GameAttribute.GetMe().isBigCapsule);
		Assert.True(Active("OpenBoxPanel/OpenPanel"));
		Do("send OpenBoxPanel Close");

		// Seven longzhu give the big capsule.
		Me.AddItemToPlayerData(ITEMID.LONGZHU, 7);
		Do("wait 0.1");
		// After a short wait the counter reads 7/7. The claim sets isLongzhuAward to 1, opens the
		// box panel and stops the icon's scale tween.
		Assert.Equal("7/7", Label("Challenge/Center/Texture/count"));
		Do("send Challenge GetChallengeItem");
		Assert.Equal(1, Me.isLongzhuAward);
		Assert.True(Active("OpenBoxPanel"));
		Assert.False(UI("Challenge/Center/Texture/challenge_item").GetComponent<TweenScale>().enabled);
		Assert.Empty(Engine.Errors);

		// The claims are in the saved profile.
		Boot(newProfile: false);
		// AwardDay keeps the last day claimed, here 7.
		Assert.Equal(7, Me.AwardDay);
		Assert.Equal(claimed + days["7"].day_item_number, Me.TotleScore);
	}

	[Fact]
	public void AClaimAlreadyMadeGivesNothingMore()
	{
		Boot();
		Dictionary<string, ChallengeDayItem> days = GameChallengeManager.GetMe().directory_item;
		// Past day 7 the day-7 reward is given, and tile 07 stands for today.
		Me.dayCount = 9;
		Do("send GameUIManager GameLoginChallengeButton", "wait 0.1");
		Assert.True(Active("Challenge/Center/07/background3"));
		Do("send Challenge DayButton Challenge/Center/07");
		Assert.Equal(days["7"].day_item_number.ToString(), Label("Challenge/Center/complied/Score"));
		// The dialog's date shows the streak length, 9, not the tile's day.
		Assert.Equal("9", Label("Challenge/Center/complied/date"));
		Do("send Challenge GetScoreButton");
		int score = 500 + days["7"].day_item_number;
		Assert.Equal(score, Me.TotleScore);
		Assert.True(Active("Challenge/Center/07/background2"));
		// Claimed with the button, the big capsule comes too.
		Assert.Equal(1, Count(ITEMID.JIAONANG));
		Assert.True(Active("OpenBoxPanel/OpenPanel"));
		Do("send OpenBoxPanel Close");

		// Claimed: the day's button opens nothing and neither claim pays again.
		Do("send Challenge GetScoreCloseButton", "send Challenge DayButton Challenge/Center/07");
		Assert.False(Active("Challenge/Center/complied"));
		Do("send Challenge GetScoreButton", "send Challenge GetScoreCloseButton");
		Assert.Equal(score, Me.TotleScore);
		Assert.Equal(1, Count(ITEMID.JIAONANG));
		Assert.False(Active("OpenBoxPanel"));

		// No longzhu at all, fewer than seven, or the big capsule already given: nothing.
		Do("send Challenge GetChallengeItem");
		Me.AddItemToPlayerData(ITEMID.LONGZHU, 6);
		Do("send Challenge GetChallengeItem");
		// Six longzhu are short of seven, so no award is marked.
		Assert.Equal(0, Me.isLongzhuAward);
		Me.AddItemToPlayerData(ITEMID.LONGZHU, 1);
		// With seven, the first claim opens the box. After closing, the second claim finds the
		// award already given and opens nothing.
		Do("send Challenge GetChallengeItem", "send OpenBoxPanel Close", "send Challenge GetChallengeItem");
		Assert.False(Active("OpenBoxPanel"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ACapsuleOpensATryAgainCostsItsPriceAndCloseHidesIt()
	{
		Boot();
		// With seven longzhu and one capsule in stock, the claim first shows the closed capsule
		// panel, not the item panel.
		Me.AddItemToPlayerData(ITEMID.LONGZHU, 7);
		Me.AddItemToPlayerData(ITEMID.JIAONANG, 1);
		Do("send GameUIManager GameLoginChallengeButton", "send Challenge GetChallengeItem");
		Assert.True(Active("OpenBoxPanel/OpenPanel"));
		Assert.False(Active("OpenBoxPanel/OpenItemPanel"));

		int score = Me.TotleScore;
		// Every item's owned count is taken before opening, so Granted can tell what the capsule
		// added.
		Dictionary<string, int> counts = GameItemManager.GetMe().Item_Dictionary.Keys.ToDictionary(id => id, id => Count((ITEMID)int.Parse(id)));
		Do("send OpenBoxPanel OpenBox");
		Assert.False(Active("OpenBoxPanel/OpenPanel"));
		Assert.True(Active("OpenBoxPanel/OpenItemPanel"));
		// A big capsule gives 3 to 5 of the item and uses none from the inventory.
		string label = Label("OpenBoxPanel/OpenItemPanel/ItemName");
		int n = Granted(label, score, counts);
		Assert.InRange(n, 3, 5);
		Assert.False(GameAttribute.GetMe().isBigCapsule);
		Assert.Equal(1, Count(ITEMID.JIAONANG));
		Assert.Equal(1, Me.OpenBoxIndex);

		// A try again with 10000 points must cost one capsule price and grant exactly one piece.
		Me.TotleScore = 10000;
		counts = GameItemManager.GetMe().Item_Dictionary.Keys.ToDictionary(id => id, id => Count((ITEMID)int.Parse(id)));
		Do("send OpenBoxPanel TryAgain");
		Assert.Equal(1, Granted(Label("OpenBoxPanel/OpenItemPanel/ItemName"), 10000 - ItemOf(ITEMID.JIAONANG).item_money, counts));

		Do("send OpenBoxPanel Close");
		Assert.False(Active("OpenBoxPanel"));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// What the capsule's label says was granted, checked against the profile: a point item adds
	/// its points (100 or 200 a piece), any other item its count to the inventory.
	/// </summary>
	static int Granted(string label, int scoreBefore, Dictionary<string, int> countsBefore)
	{
		// The label is the item name, an x, then the number. Splitting at the last x means
		// "Rocketx3" gives "Rocket" and 3.
		int x = label.LastIndexOf('x');
		string name = label.Substring(0, x);
		int n = int.Parse(label.Substring(x + 1));
		Item item = GameItemManager.GetMe().Item_Dictionary.Values.Single(i => i.ItemName == name);
		// Only items marked as random can come out of a capsule.
		Assert.Equal(1, item.is_random_item);
		// Point items add points, not stock: a CORE_20 piece is 100 points and a CORE_5 piece 200.
		// A CORE_20 label of 400 therefore means 4 pieces, and the score must rise by exactly 400.
		if (item.ItemID == ((int)ITEMID.CORE_20).ToString() || item.ItemID == ((int)ITEMID.CORE_5).ToString())
		{
			int each = item.ItemID == ((int)ITEMID.CORE_20).ToString() ? 100 : 200;
			Assert.Equal(0, n % each);
			Assert.Equal(scoreBefore + n, Me.TotleScore);
			return n / each;
		}
		// Any other item leaves the points alone and adds the label's number to its owned count.
		Assert.Equal(scoreBefore, Me.TotleScore);
		Assert.Equal(countsBefore[item.ItemID] + n, Count((ITEMID)int.Parse(item.ItemID)));
		return n;
	}

	[Fact]
	public void CapsuleRulesPointsOrItemsOneFromTheInventoryAndNoTryAgainWithoutPoints()
	{
		Boot();
		// Seeded so the 30 draws below repeat the same sequence on every run, a sequence that
		// includes both kinds.
		UnityEngine.Random.seed = 7;
		int price = ItemOf(ITEMID.JIAONANG).item_money;
		Me.AddItemToPlayerData(ITEMID.LONGZHU, 7);
		Do("send GameUIManager GameLoginChallengeButton", "send Challenge GetChallengeItem", "send OpenBoxPanel OpenBox");
		// Each draw is a random item: points for the two point items, the item itself otherwise.
		bool points = false, items = false;
		for (int i = 0; i < 30; i++)
		{
			Me.TotleScore = 10000;
			Dictionary<string, int> counts = GameItemManager.GetMe().Item_Dictionary.Keys.ToDictionary(id => id, id => Count((ITEMID)int.Parse(id)));
			Do("send OpenBoxPanel TryAgain");
			Assert.Equal(1, Granted(Label("OpenBoxPanel/OpenItemPanel/ItemName"), 10000 - price, counts));
			// Points were granted if the score differs from the balance left after paying.
			if (Me.TotleScore != 10000 - price) points = true; else items = true;
		}
		Assert.True(points && items);

		// One point short of the price: try again neither charges nor draws, and the label stays
		// as it was.
		Me.TotleScore = price - 1;
		string shown = Label("OpenBoxPanel/OpenItemPanel/ItemName");
		Do("send OpenBoxPanel TryAgain");
		Assert.Equal(price - 1, Me.TotleScore);
		Assert.Equal(shown, Label("OpenBoxPanel/OpenItemPanel/ItemName"));

		// A capsule left at the end of a run opens as a normal one and uses one from the inventory.
		Me.AddItemToPlayerData(ITEMID.JIAONANG, 2);
		// With two capsules held, the end-of-run countdown opens a normal capsule, and opening it
		// leaves one.
		Do("send GameUIManager ShowCountDownPanel", "wait 4");
		Assert.True(Active("OpenBoxPanel/OpenPanel"));
		Assert.False(GameAttribute.GetMe().isBigCapsule);
		Do("send OpenBoxPanel OpenBox");
		Assert.Equal(1, Count(ITEMID.JIAONANG));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheLeaderboardListsTiersRivalsAndMeAtMyRank()
	{
		Boot();
		// 9000 m and a streak begun nine days ago, which makes today day 10, fix the rank, week
		// and days-left labels checked below.
		Me.TotleDistance = 9000;
		DateTime start = DateTime.Today.AddDays(-9);
		Me.dateTime = start.Month + "/" + start.Day + "/" + start.Year + " 00:00:00";
		Do("send GameUIManager TopBangShow");
		Assert.True(Active("TopBangPanel"));
		Assert.False(Active("GameLogin"));

		// The rows are the Me row, one header per tier, one row per rival and one more for the
		// player's own entry among them.
		int tiers = Me.topRank_list.Count, rivals = Me.topBangRank_list.Count;
		Assert.Equal(GameRankManager.GetMe().GameRank_List.Count, tiers);
		Assert.True(rivals >= tiers - 1);
		Transform grid = UI("TopBangPanel/Center/Scroll View/UIGrid").transform;
		Transform[] rows = Enumerable.Range(0, grid.childCount).Select(grid.GetChild).ToArray();
		Assert.Equal(1 + tiers + rivals + 1, rows.Length);

		Transform me = rows[0];
		Assert.Equal("Top_Me", View(me));
		Assert.Equal("ME", me.FindChild("name").GetComponent<UILabel>().text);
		Assert.Equal("9,000", me.FindChild("number").GetComponent<UILabel>().text);
		// The player's rank is one plus the number of rivals scoring above 9000, so a tie does not
		// push the player down.
		int rank = 1 + Me.topBangRank_list.Count(r => r.TopBangRank_Score > 9000);
		Assert.Equal(rank.ToString(), me.FindChild("top").GetComponent<UILabel>().text);

		// Each tier's header, then its scores from the highest down; "Me" once among them.
		Transform[] headers = rows.Where(r => View(r) == "Top1").ToArray();
		Assert.Equal(Enumerable.Range(1, tiers).Select(j => j.ToString()), headers.Select(h => h.FindChild("number").GetComponent<UILabel>().text));
		// Tier 1's header shows rank 1's best score in "#,##" form.
		Assert.Equal(Me.GetTopRank(1).rank_best.ToString("#,##"), headers[0].FindChild("best").GetComponent<UILabel>().text);
		Transform[] scores = rows.Where(r => View(r) == "Top1_Item").ToArray();
		// Scores are parsed after dropping the thousands separators and must already be listed in
		// descending order.
		int[] listed = scores.Select(s => int.Parse(s.FindChild("number").GetComponent<UILabel>().text.Replace(",", ""))).ToArray();
		Assert.Equal(listed.OrderByDescending(s => s), listed);
		Assert.Single(scores, s => s.FindChild("label_47").GetComponent<UILabel>().text == "Me");

		// Day 10 of the streak: week 2, with 4 days of it left.
		Assert.Equal("2", Label("TopBangPanel/Center/week/number"));
		// Weeks are seven days long: day 10 falls in days 8 to 14, and 14 minus 10 leaves 4.
		Assert.Equal("4", Label("TopBangPanel/Center/week/day"));
		Do("send GameUIManager TopBangCloseButton");
		Assert.True(Active("GameLogin"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheCharacterScreenSwitchesUnlocksAndStepsThroughCharacters()
	{
		Boot();
		Do("send GameUIManager LoadCharacterCustom");
		// Opening the character screen turns the character camera on and hides the main menu.
		Assert.True(GameObject.Find("CharacterCamera").activeSelf);
		Assert.False(Active("GameLogin"));

		// Picking unlocked character 1 switches at once. Picking locked character 2 opens the
		// unlock panel with its price and keeps the current character.
		Do("send CharacterConfig ChacaterChange 1");
		Assert.Equal("1", Me.Name);
		Assert.Equal("1", ChacaterConfig.GetMe().chacaterName);
		int price = ChacaterConfig.GetMe().GetChacater("2").player_money;
		Do("send CharacterConfig ChacaterChange 2");
		Assert.True(Active("UnLockChacater"));
		Assert.Equal(price.ToString(), Label("UnLockChacater/Panel/chacaterNumber"));
		Assert.Equal("1", Me.Name);
		Do("send CharacterConfig UnLockPanelCloseButton");
		Assert.False(Active("UnLockChacater"));

		// With the price plus 5, buying unlocks 2 (player_locked becomes "0"), selects it and
		// leaves 5 points, which the main menu label shows at once.
		Me.TotleScore = price + 5;
		Do("send CharacterConfig ChacaterChange 2", "send CharacterConfig UnLockPanelBuyButton");
		Assert.False(Active("UnLockChacater"));
		Assert.Equal("2", Me.Name);
		Assert.Equal(5, Me.TotleScore);
		Assert.Equal("0", Me.chacater_locked_list.Single(l => l.player_id == "2").player_locked);
		Assert.Equal("5", Label("GameLogin/TopLeftPanel/Score"));

		// test() steps through the ids, wrapping after the last; a locked one opens the panel.
		Do("send CharacterConfig test");
		Assert.Equal("1", Me.Name);
		Do("send CharacterConfig test");
		Assert.Equal("2", Me.Name);
		Do("send CharacterConfig test");
		Assert.True(Active("UnLockChacater"));
		Assert.Equal(ChacaterConfig.GetMe().GetChacater("3").player_money.ToString(), Label("UnLockChacater/Panel/chacaterNumber"));
		Do("send CharacterConfig UnLockPanelCloseButton");
		// Steps through the remaining ids until the id wraps. With four characters, starting from
		// 3, two steps reach 4 and then wrap to 1.
		for (int i = 0; i < Me.chacater_locked_list.Count - 2; i++) Do("send CharacterConfig test");
		Assert.Equal(1, CharacterChange.ChacaterID);
		Assert.Equal("1", Me.Name);

		Do("send GameUIManager CharacterHomeButton");
		Assert.False(GameObject.Find("CharacterCamera").activeSelf);
		Assert.True(Active("GameLogin"));
		Assert.Empty(Engine.Errors);

		// The unlock is in the saved profile.
		Boot(newProfile: false);
		Assert.Equal("0", Me.chacater_locked_list.Single(l => l.player_id == "2").player_locked);
	}

	[Fact]
	public void TheCharacterScreensSuitButtonsStepTheBodyForwardAndBack()
	{
		Boot();
		ChacaterItem[] all = ChacaterConfig.GetMe().Chacater_Dictionary.Values.ToArray();
		// The shown body is read by name among the children of the cloned character's first child.
		Transform character = GameRunner.clone_chacater.transform.GetChild(0);
		Func<string[]> parts = () => character.Cast<Transform>().Select(t => t.name).ToArray();
		// The suit buttons follow the character table's order: next from the first shows the
		// second body, and two steps back wrap to the last.
		Assert.Contains(all[0].player_body, parts());
		Do("send GameUIManager LoadCharacterCustom", "send CharacterConfig OnSuitNextBtn");
		Assert.Contains(all[1].player_body, parts());
		Do("send CharacterConfig OnSuitPreviousBtn", "send CharacterConfig OnSuitPreviousBtn");
		Assert.Contains(all[all.Length - 1].player_body, parts());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALockedCharacterNeedsItsPriceAndAnUnlockedOneSwitchesAtOnce()
	{
		Boot();
		int price = ChacaterConfig.GetMe().GetChacater("3").player_money;
		Me.TotleScore = price - 1;
		// One point short: the message box opens over the still-open unlock panel, and the
		// character stays locked with the points unchanged.
		Do("send CharacterConfig ChacaterChange 3", "send CharacterConfig UnLockPanelBuyButton");
		Assert.True(Active("MessageBox"));
		Assert.True(Active("UnLockChacater"));
		Assert.Equal("1", Me.chacater_locked_list.Single(l => l.player_id == "3").player_locked);
		Assert.Equal(price - 1, Me.TotleScore);

		Me.TotleScore = price;
		// Closing the message and buying again with the exact price unlocks and selects 3, leaving
		// 0 points.
		Do("send GameUIManager MessageBoxClose", "send CharacterConfig UnLockPanelBuyButton");
		Assert.Equal("3", Me.Name);
		Assert.Equal(0, Me.TotleScore);
		// Unlocked now: picking it again, or another unlocked one, switches with no panel.
		Do("send CharacterConfig ChacaterChange 1", "send CharacterConfig ChacaterChange 3");
		Assert.False(Active("UnLockChacater"));
		Assert.Equal("3", Me.Name);
		Assert.Equal(0, Me.TotleScore);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheAndroidSideGatesButtonsOnAdsAndSendsItsCallbacks()
	{
		Boot();
		// Each gated button asks the Java side for its ad, which the stand-in shows and closes.
		Do("send GameUIManager GoShopping");
		// Each gated button has its own ad number: 9 for opening the shop, 11 for leaving it and
		// 10 for closing the challenge.
		Assert.True(Called("UnityMessage_ShowAD(9)"));
		Assert.True(Active("Shopping"));
		Do("send GameUIManager ShoppingHomeButton");
		Assert.True(Called("UnityMessage_ShowAD(11)"));
		Assert.True(Active("GameLogin"));
		Do("send GameUIManager GameLoginChallengeButton", "send GameUIManager ChallengeCloseButton");
		Assert.True(Called("UnityMessage_ShowAD(10)"));
		Assert.True(Active("GameLogin"));

		// The back key asks for an ad too.
		Do("key escape");
		// The back key asks for ad 7 and sets the flag for an ad on screen.
		Assert.True(Called("UnityMessage_ShowAD(7)"));
		Assert.True(AndroidMessage.isADShow);

		// Buying points is unpaid here: the call goes out and nothing is granted.
		Do("send GameUIManager BuyScore", "send AndroidMessage UnityMessage_BuyScore =1", "wait 1");
		Assert.True(Active("BuyCoinPanel"));
		Assert.True(Called("UnityMessage_BuyScore(1)"));
		Assert.Equal(500, Me.TotleScore);
		// The free video offer, and the points the Java side sends once it was watched.
		Do("send GameUIManager FreeButton BuyCoinPanel");
		// The free offer passes its point amount and the panel's name to Java; the AddScore
		// callback then adds that amount.
		Assert.True(Called("UnityMessage_Free(" + GameAttribute.GetMe().FreeScore + ", BuyCoinPanel)"));
		Do("send AndroidMessage AndroidMessageAddScore =" + GameAttribute.GetMe().FreeScore);
		Assert.Equal(500 + GameAttribute.GetMe().FreeScore, Me.TotleScore);

		// The game screen hides the Cb overlay and the menus show it again.
		Do("send GameUIManager PlayButton", "wait 0.1");
		Assert.True(Active("Main"));
		// Play asks for ad 5 and pause for ad 1. ShowCb takes 0 to hide the overlay and 1 to show
		// it.
		Assert.True(Called("UnityMessage_ShowAD(5)"));
		Assert.True(Called("UnityMessage_ShowCb(0)"));
		Do("send GameUIManager Pause");
		Assert.True(Called("UnityMessage_ShowAD(1)"));
		Assert.True(Called("UnityMessage_ShowCb(1)"));
		Assert.Empty(Engine.Errors);

		// Once the ads are bought away the buttons open without asking.
		Boot(newProfile: false);
		Assert.Equal(500 + GameAttribute.GetMe().FreeScore, Me.TotleScore);
		// The reboot cleared the Java call log, so the missing ShowAD(9) shows the shop opened
		// without asking once the NoAd callback set NoAd to 1; the next boot shows the flag was
		// saved.
		Do("send AndroidMessage AndroidMessageNoAd =1", "send GameUIManager GoShopping");
		Assert.Equal(1, Me.NoAd);
		Assert.True(Active("Shopping"));
		Assert.False(Called("UnityMessage_ShowAD(9)"));
		Boot(newProfile: false);
		Assert.Equal(1, Me.NoAd);
	}
}
