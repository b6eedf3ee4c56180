/*
 * Drives a runner game end to end through GameHarness and checks its state after each step. Each
 * test boots the game, acts through text commands passed to Do (swipe, tap, trigger, hit, send,
 * wait) or by stepping the engine frame by frame, then asserts on the static GameRunner and
 * GameUIManager state, the player data and UI label text. State is global, so tests that cover
 * several scenarios call Play again to start a fresh run before each one. Most tests end by
 * checking that Engine.Errors stayed empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameHarness;

public class RunTests
{
	static Transform Runner { get { return GameRunner.characterController.transform; } }
	static PlayerData Player { get { return PlayerData.GetMe(); } }

	/// <summary>Boots to the menu (a returning player past the tutorial unless asked) and plays until the intro has ended.</summary>
	static void Play(bool tutorial = false)
	{
		Boot();
		if (!tutorial)
		{
			PlayerData.isTutorial = 0;
			Player.SaveMe.SavePlayerData();
			Boot(false);
		}
		Do("send GameUIManager PlayButton");
		Do("wait 1.6");
	}

	/// <summary>
	/// Steps one frame at a time, so the runner stops at z or past it by at most one frame of
	/// travel.
	/// </summary>
	static void RunTo(float z)
	{
		while (Runner.position.z < z) Engine.Step();
	}

	/// <summary>
	/// The first step lets a jump that has only just been requested leave the ground. Without it, y
	/// would still be 0 and the loop would return at once.
	/// </summary>
	static void Land()
	{
		Engine.Step();
		while (Runner.position.y > 0) Engine.Step();
	}

	static string Label(string path) { return GameObject.Find(Scenes.UIRoot + "/Main/" + path).GetComponent<UILabel>().text; }

	static string Summary(string path) { return GameObject.Find(Scenes.UIRoot + "/Summary/Center/" + path).GetComponent<UILabel>().text; }

	/// <summary>
	/// Returns the active progress bar named after the item type, or null when no such bar is
	/// active. Tests use null to show that an item's bar has run out.
	/// </summary>
	static GameObject Bar(ItemType type) { return GameUIManager.progressList.FirstOrDefault(p => p.name == type.ToString() && p.activeSelf); }

	[Fact]
	public void PlayRunsAfterTheIntroWithTheMapAheadAndTheScoreOnTheHud()
	{
		// This repeats the steps of Play so the test can check the state both before and after the
		// intro wait.
		Boot();
		PlayerData.isTutorial = 0;
		Player.SaveMe.SavePlayerData();
		Boot(false);
		Do("send GameUIManager PlayButton");
		Assert.True(GameUIManager.mainPanel.activeSelf);
		Assert.False(GameUIManager.gameLoginPanel.activeSelf);
		Assert.False(GameAttribute.GetMe().isPlaying);
		Do("wait 1.6");
		Assert.True(GameAttribute.GetMe().isPlaying);
		Assert.Equal(GameRunner.PlayerState.run, GameRunner.playerState);
		Assert.True(GameRunner.animationManager.animation.IsPlaying("run"));

		RunTo(100);
		// The first segment's coin row lies in the middle lane; the segment behind was recycled ahead.
		int score = Player.Score;
		Assert.True(score >= 5);
		// One more frame lets the HUD show the score read above before the label is compared with
		// it.
		Engine.Step();
		Assert.Equal(score.ToString("#,##"), Label("TopRight/ScoreLabel"));
		Assert.Equal(Player.distance.ToString("#,##"), Label("TopRight/experienceLabel"));
		Assert.Equal("x1", Label("TopRight/multipleLabel"));
		// Segment origins in z order. The segments are 60 apart, and the one that started at 0 now
		// sits at 240, ahead of the others.
		float[] segments = GameObject.Find("GameMap").transform.Cast<Transform>().Select(t => t.position.z).OrderBy(z => z).ToArray();
		Assert.Equal(new float[] { 60, 120, 180, 240 }, segments);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SwipesChangeLaneJumpTwiceRollAndDropAndADoubleTapRidesABoard()
	{
		Play();
		Do("swipe left");
		Do("wait 0.5");
		Assert.Equal(GameRunner.PlayerPostionState.Left, GameRunner.playerPostionState);
		// The left lane is at x -2, and the camera follows the runner sideways.
		Assert.Equal(-2f, Runner.position.x);
		Assert.True(GameRunner.MainCamera.transform.position.x < -1);
		Do("swipe right");
		Do("wait 0.5");
		Assert.Equal(0f, Runner.position.x);

		Do("swipe up");
		Assert.Equal(GameRunner.PlayerState.jump, GameRunner.playerState);
		Do("wait 0.3");
		float first = Runner.position.y;
		// A second swipe up while still in the air starts the higher second jump.
		Do("swipe up");
		Assert.Equal(GameRunner.PlayerState.jumpSecond, GameRunner.playerState);
		Do("wait 0.3");
		Assert.True(Runner.position.y > first + 0.5f);
		Land();
		Assert.Equal(GameRunner.PlayerState.run, GameRunner.playerState);

		Do("swipe down");
		Assert.Equal(GameRunner.PlayerState.roll, GameRunner.playerState);
		Assert.Equal(GameAttribute.GetMe().characterController_height_roll, GameRunner.characterController.height);
		Do("wait 1");
		Assert.Equal(GameRunner.PlayerState.run, GameRunner.playerState);
		Assert.Equal(GameAttribute.GetMe().characterController_height, GameRunner.characterController.height);

		Do("swipe up");
		Do("wait 0.2");
		// A swipe down in the air drops straight to the ground and goes into a roll on landing.
		Do("swipe down");
		Assert.Equal(GameRunner.PlayerState.fastDown, GameRunner.playerState);
		Do("wait 0.1");
		Assert.Equal(GameRunner.PlayerState.fastDownRoll, GameRunner.playerState);
		Assert.Equal(0f, Runner.position.y);
		// Task group 1 counts jumps (102) and rolls (103).
		Assert.Equal(3, Player.GetPlayerDataTask("102").TaskCompliedNumber);
		Assert.Equal(2, Player.GetPlayerDataTask("103").TaskCompliedNumber);

		Do("wait 1");
		Do("tap");
		// Two taps ride a board, taking one from the inventory: 9 here against the 10 that the
		// free tutorial ride leaves.
		Do("tap");
		Assert.Equal(ItemType.MOTOR, Player.Item_Type);
		Assert.True(GameRunner.motor.activeSelf);
		Assert.Equal(9, Player.GetPlayerDataItem("6").count);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheTutorialShowsEachStepAndTakesBackACrash()
	{
		Play(tutorial: true);
		GameUIManager ui = GameUIManager.uiManager;
		Do("trigger Left");
		Assert.True(ui.TutorialLeft.activeSelf);
		Do("trigger Right");
		Assert.True(ui.TutorialRight.activeSelf);
		Assert.False(ui.TutorialLeft.activeSelf);
		// In the tutorial a head-on hit does not end the run. Instead the runner is tweened back
		// to turial_pos.
		Do("hit car 0 0 -1");
		Assert.True(GameAttribute.GetMe().isPlaying);
		Assert.Equal(GameAttribute.GetMe().turial_pos, GameRunner.gameRunner.tweenPoation.to);
		Do("wait 1");
		Assert.Equal(GameAttribute.GetMe().turial_pos.z, Runner.position.z, 0);
		Do("trigger face");
		Assert.True(GameAttribute.GetMe().isPlaying);
		Assert.NotEqual(GameRunner.PlayerState.die, GameRunner.playerState);

		// The other zones as the runner meets them along the road.
		foreach (Transform zone in GameObject.Find("Tutorial").transform.Cast<Transform>().Where(t => t.position.z > 16).OrderBy(t => t.position.z).ToArray())
		{
			Do("trigger " + zone.name);
			if (zone.name == "Up") Assert.True(ui.TutorialUp.activeSelf);
			if (zone.name == "Down") Assert.True(ui.TutorialDown.activeSelf);
			if (zone.name != "DoubleClick") continue;
			Assert.Equal("Tap twice to ride your board.", ui.Tutorial_Text.text);
			Do("tap");
			Do("tap");
			// The tutorial's board is free.
			Assert.Equal(ItemType.MOTOR, Player.Item_Type);
			Assert.Equal(10, Player.GetPlayerDataItem("6").count);
		}
		Assert.Equal(0, PlayerData.isTutorial);
		Assert.Equal("Well done! You are ready to run.", ui.Tutorial_Text.text);
		Assert.True(ui.Tutorial_Text.gameObject.activeSelf);
		// The closing text stays up for about three seconds.
		Do("wait 3.1");
		Assert.False(ui.Tutorial_Text.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheGunAndTheShoesDrawCoinsIn()
	{
		Play();
		// With the gun held, the coin row in the middle lane is drawn to a runner in the left
		// lane.
		Do("trigger gun");
		Do("swipe left");
		RunTo(20);
		// The first segment's row lies in the middle lane; the runner passes it in the left one.
		Assert.Equal(5, Player.Score);
		Assert.True(GameRunner.gun.activeSelf);

		Play();
		Do("trigger xie");
		RunTo(4);
		Do("swipe up");
		Do("wait 0.5");
		// The coin at z 8 passed under the shoes' jump, beyond the 1.4 a coin is picked from.
		Assert.True(Runner.position.y > 2);
		Assert.Equal(2, Player.Score);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PickupsTakeEffectUntilTheirBarsRunOut()
	{
		Play();
		int points = Player.TotleScore;
		Do("trigger x2");
		Do("trigger xie");
		Do("trigger baoxiang");
		Do("trigger longzhu");
		// Of these five, the last adds 100 to the total score, and the chest and the pearl each
		// add one of an item to the inventory.
		Do("trigger jinbi_big");
		Assert.Equal(2, Player.multiple);
		Assert.Equal(ItemType.XIE, Player.Item_Type);
		Assert.True(GameRunner.xie.activeSelf);
		Assert.NotNull(Bar(ItemType.X2));
		Assert.NotNull(Bar(ItemType.XIE));
		Assert.Equal(1, Player.GetPlayerDataItem("7").count);
		Assert.Equal(1, Player.GetPlayerDataItem("3").count);
		Assert.Equal(points + 100, Player.TotleScore);

		// After 10.5 s both the doubled multiplier and the shoes have run out, and the X2 bar is
		// gone.
		Do("wait 10.5");
		Assert.Equal(1, Player.multiple);
		Assert.Equal(ItemType.NONE, Player.Item_Type);
		Assert.False(GameRunner.xie.activeSelf);
		Assert.Null(Bar(ItemType.X2));

		Do("trigger random");
		// The random pickup is checked only for taking one of its effects: either an item or the
		// doubled multiplier.
		Assert.True(Player.Item_Type != ItemType.NONE || Player.multiple == 2);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheCloudTheSpringAndTheButtonsLiftAndScoreUntilTheyEnd()
	{
		Play();
		RunTo(18.7f);
		Do("trigger fly");
		Assert.Equal(GameRunner.PlayerState.fly, GameRunner.playerState);
		Assert.Contains(GameRunner.MainCamera.transform.Cast<Transform>(), t => t.name == "fly");
		// The cloud's flight spawns three sky coins under MapTemp. After landing, MapTemp is
		// emptied and the camera's fly child is removed.
		Assert.Equal(3, GameObject.Find("MapTemp/Fly_10_0").transform.childCount);
		Do("wait 8.2");
		// The three sky coins of the cloud's flight, then down to the road.
		Assert.Equal(8, Player.Score);
		Assert.Equal(0, GameObject.Find("MapTemp").transform.childCount);
		Assert.DoesNotContain(GameRunner.MainCamera.transform.Cast<Transform>(), t => t.name == "fly");
		Land();
		Assert.Equal(GameRunner.PlayerState.run, GameRunner.playerState);

		Play();
		// The spring item is in the right lane at this point of the first segment.
		Do("swipe right");
		RunTo(38.7f);
		Do("trigger spring");
		Assert.Equal(GameRunner.PlayerState.spring, GameRunner.playerState);
		Assert.True(GameObject.Find("GameMap/Map_0/1_item_1/spring_item/c1").activeSelf);
		while (GameRunner.playerState == GameRunner.PlayerState.spring) Engine.Step();
		Assert.Equal(GameRunner.PlayerState.flyDown, GameRunner.playerState);
		Land();
		Assert.Equal(4, Player.Score);

		// Each button spends an item, so one of each is added to the inventory first.
		Player.AddItemToPlayerData(ITEMID.ACCELERATE, 1);
		Player.AddItemToPlayerData(ITEMID.X5, 1);
		Do("send GameUIManager AddFiveScore");
		Do("send GameUIManager Accelerate");
		Assert.Equal(GameRunner.PlayerState.accelerate, GameRunner.playerState);
		Assert.Equal(5, Player.AddStar);
		// Worked value: AddStar 5 on top of the base 1 shows as x6.
		Assert.Equal("x6", Label("TopRight/multipleLabel"));
		Assert.Equal(0, Player.GetPlayerDataItem("11").count);
		Do("wait 10.2");
		// Both effects have ended after 10.2 s.
		Assert.Equal(0, Player.AddStar);
		Land();
		Assert.Equal(GameRunner.PlayerState.run, GameRunner.playerState);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BumpsPushAndSlowTheRunnerAndASecondBumpSoonAfterEndsTheRun()
	{
		Play();
		// This side hit pushes the runner over one lane, and the move to x -2 completes within 0.5
		// s.
		Do("hit car 1 0 0");
		Assert.Equal(GameRunner.PlayerPostionState.Left, GameRunner.playerPostionState);
		Do("wait 0.5");
		Assert.Equal(-2f, Runner.position.x);
		Do("trigger collisionRight");
		Assert.Equal(GameRunner.PlayerPostionState.Center, GameRunner.playerPostionState);
		// A bump briefly sets the speed negative, and a second later it is back at 10.
		Assert.True(GameRunner.player_speed < 0);
		Do("wait 1");
		Assert.Equal(10f, GameRunner.player_speed);
		// A second bump within a short time of the slowdown ends the run.
		Do("trigger mixLeg");
		Assert.True(GameRunner.player_speed < 10);
		Do("wait 0.4");
		Assert.Equal(GameRunner.PlayerState.die, GameRunner.playerState);
		Do("wait 2");
		Assert.True(GameUIManager.countDownPanel.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CrashesEndTheRunUnlessTheBoardRevivesIt()
	{
		Play();
		// The board is taken two seconds before the crash, so it is still being ridden when the
		// car hits.
		Do("tap");
		Do("tap");
		Do("wait 2");
		Do("hit car 0 0 -1");
		// The board is used up and the run goes on from the start.
		Assert.Equal(ItemType.NONE, Player.Item_Type);
		Do("wait 0.1");
		Assert.True(GameAttribute.GetMe().isPlaying);
		// The revive puts the runner back near the start of the road.
		Assert.True(Runner.position.z < 2);

		Do("trigger face");
		Assert.Equal(GameRunner.PlayerState.die, GameRunner.playerState);
		// After a plain death the countdown panel appears after more than 2 s and by 4 s.
		Do("wait 2");
		Assert.False(GameUIManager.countDownPanel.activeSelf);
		Do("wait 2");
		Assert.True(GameUIManager.countDownPanel.activeSelf);

		Play();
		Do("trigger die");
		Assert.Equal(GameRunner.PlayerState.die, GameRunner.playerState);
		// The die trigger brings the countdown panel up within 1.7 s.
		Do("wait 1.7");
		Assert.True(GameUIManager.countDownPanel.activeSelf);

		// Past the segment's parked car, a head-on hit meets its bus, a moving car: the flying death.
		Play();
		RunTo(40);
		Do("hit car 0 0 -1");
		// The flying death turns off the character controller, and its countdown panel comes up
		// between 1.5 and 2.5 s after the hit.
		Assert.False(GameRunner.characterController.enabled);
		Assert.True(GameRunner.animationManager.animation.IsPlaying("die_flying"));
		Do("wait 1.5");
		Assert.False(GameUIManager.countDownPanel.activeSelf);
		Do("wait 1");
		Assert.True(GameUIManager.countDownPanel.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PayingAtTheCountdownRunsOnAndItsEndShowsTheRecordTheTallyAndReplayOrHome()
	{
		Play();
		RunTo(20);
		Do("hit car 0 0 -1");
		Do("wait 1.7");
		// Paying at the countdown changes the total score to 205. The run then goes on with its
		// score of 5 kept.
		Do("send GameUIManager CountDownReturnButton");
		Assert.Equal(205, Player.TotleScore);
		Do("wait 0.2");
		Assert.True(GameAttribute.GetMe().isPlaying);
		Assert.Equal(5, Player.Score);

		Do("trigger die");
		Do("wait 5");
		// With the run's distance as a new record, the record panel shows it first, and the
		// character plays its gaoxing animation.
		Assert.True(GameUIManager.breakRecordPanel.activeSelf);
		Assert.Equal(Player.distance.ToString(), GameObject.Find(Scenes.UIRoot + "/BreakRecordPanel/Top/distance").GetComponent<UILabel>().text);
		Assert.True(GameObject.Find("CharacterInit/chacater/" + Player.Name + "(Clone)").GetComponent<Animation>().IsPlaying("gaoxing"));
		Do("send GameUIManager CloseBreakRecordPanel");
		Assert.True(GameUIManager.summaryPanel.activeSelf);
		Do("wait 1");
		// The tally has counted this run's points onto the total and its distance.
		Assert.Equal(Player.Score.ToString("#,###"), Summary("addscore"));
		Assert.Equal(Player.TotleScore.ToString("#,###"), Summary("gold/score"));
		Assert.Equal(Player.distance.ToString("#,###"), Summary("experienceLabel"));

		// Replay starts a new run from the road's start with the score reset to 0.
		Do("send GameUIManager SummaryReturnButton");
		Do("wait 1.7");
		Assert.True(GameAttribute.GetMe().isPlaying);
		Assert.Equal(0, Player.Score);
		Assert.True(Runner.position.z < 5);
		Do("trigger die");
		Do("wait 5");
		Assert.True(GameUIManager.summaryPanel.activeSelf);
		Do("send GameUIManager SummaryHomeButton");
		Assert.True(GameUIManager.gameLoginPanel.activeSelf);
		Assert.Equal(GameRunner.PlayerState.stand, GameRunner.playerState);

		// With a capsule in hand its panel opens instead.
		Play();
		// A capsule in the inventory at the end of the run opens its panel in place of the record
		// and summary panels.
		Player.AddItemToPlayerData(ITEMID.JIAONANG, 1);
		Do("trigger die");
		Do("wait 5");
		Assert.True(GameUIManager.openBoxPanel.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PauseFreezesTheRunAndResumesAfterThreeTwoOneOrGoesHome()
	{
		Play();
		Do("send GameUIManager Pause");
		float z = Runner.position.z;
		// Pause shows the task panel and freezes the runner's z.
		Assert.True(GameUIManager.gameTaskPanel.activeSelf);
		Do("wait 1");
		Assert.Equal(z, Runner.position.z);
		Do("send GameUIManager GamePauseReturnButton");
		// Worked timing: the countdown starts at "3" and shows "2" after 50 steps. The runner
		// stays frozen through step 148 and moves by step 150, three labels of 50 steps each.
		Assert.Equal("3", Label("Center/CountDown"));
		Engine.Step(50);
		Assert.Equal("2", Label("Center/CountDown"));
		Engine.Step(98);
		Assert.Equal(z, Runner.position.z);
		Engine.Step(2);
		Assert.True(Runner.position.z > z);

		Do("send GameUIManager Pause");
		// Going home passes through the exit panel and restores a time scale of 1, the runner at z
		// 0 and a zero score.
		Do("send GameUIManager PaseHome");
		Assert.True(GameUIManager.gameExitPanel.activeSelf);
		Do("send GameUIManager gameExitButton");
		Assert.True(GameUIManager.gameLoginPanel.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, Runner.position.z);
		Assert.Equal(GameRunner.PlayerState.stand, GameRunner.playerState);
		Assert.Equal(0, Player.Score);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChildTasksCompleteDuringTheRunAndAFinishedGroupGivesACapsuleAndTheNextLevel()
	{
		Play();
		// Filling every other child task leaves the jump task (102) as the only unfinished task in
		// the group.
		foreach (string id in new[] { "101", "103", "104", "105", "106" })
			Player.GetPlayerDataTask(id).TaskCompliedNumber = 1000;
		Do("swipe up");
		Land();
		Do("swipe up");
		Land();
		Assert.Equal(TASKSTATE.UNCOMPLETED, Player.GetPlayerDataTask("102").TaskState);
		Do("swipe up");
		// The third jump finishes the last child task and with it the group.
		Assert.Equal("Jump 3 times.", GameObject.Find(Scenes.UIRoot + "/TaskPanel/TopPanel/Task_Complied/TaskContentText").GetComponent<UILabel>().text);
		// Finishing the group adds one item 7, raises the level to 2 and makes 201 the first task.
		Assert.Equal(1, Player.GetPlayerDataItem("7").count);
		Assert.Equal(2, Player.level);
		Assert.Equal("201", Player.task_list[0].TaskId);
		// The panel shows the finished child task first, and the group message replaces it within
		// 6 s.
		Do("wait 6");
		Assert.Equal("Task group complete! A capsule is yours.", GameObject.Find(Scenes.UIRoot + "/TaskPanel/TopPanel/Task_Complied/TaskContentText").GetComponent<UILabel>().text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LanesStopAtBothEdges()
	{
		Play();
		foreach (string way in new[] { "left", "right" })
		{
			// The first swipe reaches the edge lane, and the extra swipes leave x at ±2. The
			// second pass starts from x -2, so its three swipes right cross both lanes to +2.
			Do("swipe " + way);
			Do("swipe " + way);
			Do("swipe " + way);
			Do("wait 1");
			Assert.Equal(way == "left" ? -2f : 2f, Runner.position.x);
			Assert.True(GameRunner.isFinishMove);
		}
	}

	[Fact]
	public void TheSpeedGrowsEveryTenSegmentsUpToTwelve()
	{
		Play();
		// Worked values: segments are 60 long, so ten segments are 600 and z 601 raises the speed
		// to 11. z 1900 is past 1800, where a third step would fall, yet the speed stays 12.
		Assert.Equal(10, GameRunner.gameRunner.player_Speed_Out);
		RunTo(601);
		Assert.Equal(11, GameRunner.gameRunner.player_Speed_Out);
		RunTo(1900);
		Assert.Equal(12, GameRunner.gameRunner.player_Speed_Out);
		Assert.Equal(12f, GameRunner.player_speed);
	}

	[Fact]
	public void AnItemTakenAgainWhileHeldOnlyRestartsItsBar()
	{
		Play();
		Do("trigger x2");
		Do("trigger gun");
		// The items are taken again 5 s in, then checked 11 s after the first pickup, past the
		// 10.5 s in which a bar runs out in the pickup test.
		Do("wait 5");
		Do("trigger x2");
		Do("trigger gun");
		Assert.Equal(2, Player.multiple);
		Assert.Equal(ItemType.GUN, Player.Item_Type);
		Assert.Equal(1, GameUIManager.progressList.Count(p => p.activeSelf && p.name == "GUN"));
		// Taking x2 again refills its bar, so its slider is nearly full.
		Assert.True(Bar(ItemType.X2).transform.FindChild("Progress Bar").GetComponent<UISlider>().value > 0.9f);
		Do("wait 6");
		Assert.Equal(2, Player.multiple);
		Assert.Equal(ItemType.GUN, Player.Item_Type);

		// On the board alone a double tap takes no second board.
		Play();
		Do("tap");
		Do("tap");
		Do("tap");
		Do("tap");
		// Four taps spend only one board: 10 becomes 9.
		Assert.Equal(ItemType.MOTOR, Player.Item_Type);
		Assert.Equal(9, Player.GetPlayerDataItem("6").count);
		// Shoes taken again on the board keep both.
		Do("trigger xie");
		Do("trigger xie");
		Assert.Equal(ItemType.MOTORANDXIE, Player.Item_Type);
		Assert.Equal(1, GameUIManager.progressList.Count(p => p.activeSelf && p.name == "XIE"));

		// A random board with none in the inventory ends showing none left.
		Play();
		Player.item_list.Remove(Player.GetPlayerDataItem("6"));
		// Calling Motor(true) directly gives a board while the inventory holds no board item, so
		// its bar's count label reads "0".
		GameRunner.characterController.GetComponent<ColliderManager>().Motor(true);
		Do("wait 10.5");
		Assert.Equal("0", Bar(ItemType.MOTOR).transform.FindChild("MotorNumber/count").GetComponent<UILabel>().text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AReliveKeepsScoreAndDistanceAndANewRunStartsThemAndItsOwnTasksOver()
	{
		Play();
		// Marking the jump task as once-per-run makes its count reset when a new run starts, while
		// the roll task's count carries over.
		GameTaskManager.GetMe().GetFirstTask().ChildTask_List.First(c => c.ID == "102").IsOnceTime = "1";
		Do("swipe up");
		Do("swipe down");
		Do("tap");
		Do("tap");
		RunTo(20);
		int distance = Player.distance;
		Do("hit car 0 0 -1");
		Do("wait 0.1");
		// The board revives the run after the hit, so the score of 5 and the distance are kept.
		Assert.Equal(5, Player.Score);
		Assert.True(Player.distance >= distance);

		Do("send GameUIManager Pause");
		Do("send GameUIManager PaseHome");
		Do("send GameUIManager gameExitButton");
		Assert.Equal(0, Player.Score);
		Assert.Equal(0, Player.distance);
		// Only the jumps were asked for within one run.
		Do("wait 0.1");
		Assert.Equal(0, Player.GetPlayerDataTask("102").TaskCompliedNumber);
		Assert.Equal(1, Player.GetPlayerDataTask("103").TaskCompliedNumber);
		Assert.Equal(0f, Player.time);
	}

	[Fact]
	public void TheCharacterIsBuiltFromItsPartsAndRebuiltWhenOneChanges()
	{
		Boot();
		// Before any name is set, the character clone is named "(Clone)".
		GameObject character = GameObject.Find("CharacterInit/chacater/(Clone)");
		Assert.Equal(new[] { "1_body", "1_head", "1_shoes" }, character.transform.Cast<Transform>().Select(t => t.name).OrderBy(n => n).ToArray());
		Do("send CharacterControl OnSuitNextBtn");
		Do("send CharacterControl OnFacePreviousBtn");
		GameObject.Find("CharacterConfig").GetComponent<CharacterChange>().ChangeElement("niao", "1_niao-2");
		// One frame is stepped so the rebuild applies the three changes: next suit (2_body),
		// previous face (4_head) and the added niao part.
		Engine.Step();
		Assert.Equal(new[] { "1_niao-2", "1_shoes", "2_body", "4_head" }, character.transform.Cast<Transform>().Select(t => t.name).OrderBy(n => n).ToArray());

		// A random config gives a new character one part in each category.
		Do("send CharacterControl OnMaleButton");
		Assert.False(GameRunner.newCharacterRequested);
		// Assert.False on a UnityEngine.Object is true once the object is destroyed, so this shows
		// the old character was replaced.
		Assert.False(character);
		// Substring(2) drops the leading number and underscore of each part name, so only the
		// categories are compared.
		string[] parts = GameObject.Find("CharacterInit/chacater/(Clone)").transform.Cast<Transform>().Select(t => t.name.Substring(2)).OrderBy(n => n).ToArray();
		Assert.Equal(new[] { "body", "head", "shoes" }, parts);

		Player.Name = "2";
		GameRunner.usingLatestConfig = false;
		// With the latest config marked unused and a new character requested, the next frame
		// builds one from the name "2", with every part numbered 2.
		GameRunner.newCharacterRequested = true;
		Engine.Step();
		Assert.Equal(new[] { "2_body", "2_head", "2_shoes" }, GameObject.Find("CharacterInit/chacater/2(Clone)").transform.Cast<Transform>().Select(t => t.name).OrderBy(n => n).ToArray());
	}
}
