/*
 * Drives the game's loading scene and profile code through the harness and checks the results
 * against the data files on disk. Rows counts elements straight from the source XML, so each table
 * a manager loaded can be compared with its file. Midnight writes a date the way the profile
 * stores its streak start. Most tests boot with a new profile. The save test and the streak test
 * write the profile and then read it back, either by booting again without deleting it or by
 * calling the loader directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class LoadingTests
{
	/// <summary>How many elements of this name the data source file holds.</summary>
	static int Rows(string file, string element)
	{
		// Walks up from the test output folder to the first ancestor that holds data/Xml, so the
		// source files are found wherever the tests are built.
		DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!Directory.Exists(Path.Combine(dir.FullName, "data", "Xml"))) dir = dir.Parent;
		// The bundle list lives under data/assets and every other table under data/Xml.
		string folder = file.EndsWith("BundleList.xml") ? "assets" : "Xml";
		return XDocument.Load(Path.Combine(dir.FullName, "data", folder, file)).Descendants(element).Count();
	}

	/// <summary>Midnight of a day some days back, written as the game writes its streak start.</summary>
	static string Midnight(int daysAgo)
	{
		// Month first with no zero padding, whatever the current culture: month 3, day 7 gives
		// "3/7/<year> 00:00:00".
		DateTime d = DateTime.Now.AddDays(-daysAgo);
		return d.Month + "/" + d.Day + "/" + d.Year + " 00:00:00";
	}

	[Fact]
	public void TheLoadingSceneLoadsEveryTableThenAsksForTheGameScene()
	{
		// Only statics are reset and scenes registered, with no host boot, so the Loading scene is
		// the first scene run.
		GameHarness.Fresh();
		Scenes.Register();
		Application.LoadLevel("Loading");
		// Runs at most 100 frames and stops as soon as the loader raises isDown; if it never does,
		// the assert below fails.
		for (int frame = 0; frame < 100 && !GameLogin.isDown; frame++) Engine.Step();

		Assert.True(GameLogin.isDown);
		Assert.Empty(Engine.Errors);
		Assert.Equal(1f, GameLogin.slider.value);
		Assert.Equal("Loading", Application.loadedLevelName);
		// LoadLevel takes effect at the end of a frame, so the level name only changes to Game
		// after one more step.
		Engine.Step();
		Assert.Equal("Game", Application.loadedLevelName);

		// Each manager must hold exactly as many entries as its source file has elements, so a row
		// lost while loading shows up here.
		Assert.Equal(Rows("BundleList.xml", "bundle"), AssetbundleManager.GetMe().BundleNameDic.Count);
		Assert.Equal(Rows("Item_EN.xml", "item"), GameItemManager.GetMe().Item_Dictionary.Count);
		Assert.Equal(Rows("GameTask_EN.xml", "task"), GameTaskManager.GetMe().GameTask_List.Count);
		// Child tasks are summed over every group and must equal the child_task_info elements in
		// the file.
		Assert.Equal(Rows("GameTask_EN.xml", "child_task_info"), GameTaskManager.GetMe().GameTask_List.Sum(t => t.ChildTask_List.Count));
		Assert.Equal(Rows("GameChallenge.xml", "day"), GameChallengeManager.GetMe().directory_item.Count);
		// The challenge table must yield a seven-day challenge.
		Assert.Equal(7, GameChallengeManager.GetMe().challenge.item_number);
		Assert.Equal(Rows("ItemUpgread.xml", "item"), ItemUpgreadManager.GetMe().Item_Dictionary.Count);
		Assert.Equal(Rows("ItemTime.xml", "item_time"), ItemTimeManager.GetMe().ItemTime_Dictionary.Count);
		Assert.Equal(Rows("LoginAward.xml", "item"), LoginAwardManager.GetMe().Item_Dictionary.Count);
		Assert.Equal(Rows("Rank.xml", "rank"), GameRankManager.GetMe().GameRank_List.Count);
		Assert.Equal(Rows("UIText.xml", "text"), UITextManager.GetMe().UIText_Dictionary.Count);
		Assert.Equal(Rows("Coin.xml", "coin"), CoinManager.GetMe().GameCoin_List.Count);
		Assert.Equal(Rows("ChacaterConfig.xml", "player"), ChacaterConfig.GetMe().Chacater_Dictionary.Count);
	}

	[Fact]
	public void TheProfileIsSavedEncryptedAndReadBackOnTheNextStart()
	{
		GameHarness.Boot();
		PlayerData player = PlayerData.GetMe();
		// A new profile starts with 500 points, a one-day streak and a streak start of today's
		// midnight.
		Assert.True(player.isNewPlayer);
		Assert.Equal(500, player.TotleScore);
		Assert.Equal(1, player.dayCount);
		Assert.Equal(Midnight(0), player.dateTime);

		player.TotleScore = 1234;
		player.TotleDistance = 5678;
		player.level = 2;
		player.AwardDay = 1;
		player.AddItemToPlayerData(ITEMID.MOTOR, 3);
		player.SaveMe.SavePlayerData();
		// The profile is snapshotted after the save, so the reboot below must reproduce exactly
		// these values.
		string saved = Profile(player);
		string file = File.ReadAllText(GameHarness.SaveFile);
		// None of these values may appear in the file as plain text; the short ones are wrapped in
		// > and < so they match only as whole element text.
		foreach (string plain in new[] { "1234", "5678", player.dateTime, ">2<", ">1<", ">0<" })
			Assert.DoesNotContain(plain, file);

		// Booting again without deleting the file builds a new PlayerData, and that object must
		// read back every field Profile collects.
		GameHarness.Boot(newProfile: false);
		Assert.NotSame(player, PlayerData.GetMe());
		Assert.False(PlayerData.GetMe().isNewPlayer);
		Assert.Equal(saved, Profile(PlayerData.GetMe()));
	}

	/// <summary>
	/// Flattens every saved field into one string, including the item, task, character, rank and
	/// rival lists, so two profiles compare in a single assert.
	/// </summary>
	static string Profile(PlayerData p)
	{
		return string.Join(";", p.Name, p.level, p.TotleScore, p.TotleDistance, p.NoAd, p.AwardDay, p.isLongzhuAward, p.dayCount, p.dateTime, PlayerData.isTutorial,
			string.Join(",", p.item_list.Select(i => i.ItemId + ":" + i.Level + ":" + i.count)),
			string.Join(",", p.task_list.Select(t => t.TaskId + ":" + t.TaskCompliedNumber + ":" + t.TaskState)),
			string.Join(",", p.chacater_locked_list.Select(c => c.player_id + ":" + c.player_locked)),
			string.Join(",", p.topRank_list.Select(r => r.rank_id + ":" + r.rank_best)),
			string.Join(",", p.topBangRank_list.Select(r => r.TopBangRank_Score)));
	}

	[Fact]
	public void AReturningPlayersStreakIsKeptGrownOrResetByTheDaysSinceItsStart()
	{
		GameHarness.Boot();
		PlayerData player = PlayerData.GetMe();

		// Sets the streak start and length, saves, then advances the loader coroutine one step;
		// the asserts below show that one step applies the streak rules.
		Func<int, int, PlayerData> returning = (daysAgo, dayCount) =>
		{
			player.dateTime = Midnight(daysAgo);
			player.dayCount = dayCount;
			player.IsAwardItem = false;
			player.SaveMe.SavePlayerData();
			player.LoadPlayerData().MoveNext();
			return player;
		};

		// Start today with a one-day streak: the streak stays at one and no award is flagged.
		returning(0, 1);
		Assert.Equal(1, player.dayCount);
		Assert.False(player.IsAwardItem);

		// Start two days back with a two-day streak: the streak grows to three, the start stays,
		// an award waits, and reading the file again shows 3 was saved.
		returning(2, 2);
		Assert.Equal(3, player.dayCount);
		Assert.Equal(Midnight(2), player.dateTime);
		Assert.True(player.IsAwardItem);
		player.LoadFileToClass(GameHarness.SaveFile);
		Assert.Equal(3, player.dayCount);

		// Start three days back with only a one-day streak: the streak resets to 1, the start
		// moves to today, and an award waits again.
		returning(3, 1);
		Assert.Equal(1, player.dayCount);
		Assert.Equal(Midnight(0), player.dateTime);
		Assert.True(player.IsAwardItem);

		// A day-first device reads the month/day/year start as written.
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// Under en-GB the start would read day first; the expected 2 shows it is parsed month
		// first, and the culture is restored even if the call throws.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
		try { returning(1, 1); } finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
		Assert.Equal(2, player.dayCount);
	}

	[Fact]
	public void AnItemLastsAsLongAsThePlayersLevelOfItAndUnownedCountsAsTheFirstLevel()
	{
		GameHarness.Boot();
		ItemTimeManager times = ItemTimeManager.GetMe();
		// The player owns no item 1 (level 0), yet it lasts 8 s, as at level 1. Its time then
		// rises with level: 12 s at level 3 and 18 s at level 6. Item 11 follows its own table, 10
		// s at level 6.
		Assert.Equal(0, PlayerData.GetMe().GetItemLevel("1"));
		Assert.Equal(8, times.GetItemTime("1", 0));
		Assert.Equal(8, times.GetItemTime("1", 1));
		Assert.Equal(12, times.GetItemTime("1", 3));
		Assert.Equal(18, times.GetItemTime("1", 6));
		Assert.Equal(10, times.GetItemTime("11", 6));
	}

	[Fact]
	public void TheCharacterScreenFindsCharactersByIdAndTheCurrentOneFallsBackToTheFirst()
	{
		GameHarness.Boot();
		ChacaterConfig config = ChacaterConfig.GetMe();
		// With nothing chosen, the current character is id 1. Lookups take an id, so a name gives
		// null.
		Assert.Equal("1", config.GetChacater().player_id);
		Assert.Null(config.GetChacater("Lily"));

		// A locked character's button opens the unlock panel with that character's price.
		GameHarness.Do("send CharacterConfig ChacaterChange 2");
		Assert.Equal("2000", GameUIManager.unLockPanel.transform.FindChild("Panel/chacaterNumber").GetComponent<UILabel>().text);

		// The current character follows the profile's Name, and setting chacaterName afterwards
		// changes it again.
		PlayerData.GetMe().Name = "3";
		Assert.Equal("Rex", config.GetChacater().player_name);
		config.chacaterName = "4";
		Assert.Equal("Zoe", config.GetChacater().player_name);
	}

	[Fact]
	public void ABundleListNamingAMissingFileStopsTheLoadOnTheLoadingScreen()
	{
		GameHarness.Fresh();
		Scenes.Register();
		// A copy of the bundle list in the profile folder names a file that does not exist for the
		// tables bundle, and the manager is pointed at that copy before the load starts.
		string list = Path.Combine(GameHarness.SaveFolder, "BundleList.xml");
		File.WriteAllText(list, File.ReadAllText(Path.Combine(Engine.DataPath, "assets", "BundleList.xml")).Replace("<bundle_file>tables<", "<bundle_file>missing<"));
		AssetbundleManager.GetMe().filePath = list;

		Application.LoadLevel("Loading");
		Engine.Wait(3);

		// Three seconds in, the load has stalled: isDown stays false, the scene is still Loading,
		// DownLoadManager has logged a NullReferenceException, and wwwDic holds no download.
		Assert.Equal("missing", AssetbundleManager.GetMe().GetName("Xml"));
		Assert.False(GameLogin.isDown);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Contains(Engine.Errors, e => e.Contains("DownLoadManager") && e.Contains("NullReferenceException"));
		Assert.Empty(DownLoadManager.wwwDic);
	}
}
