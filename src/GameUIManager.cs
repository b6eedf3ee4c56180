/*
 * Drives the game's 2D screens. Awake looks up each panel and widget by its path under the center
 * anchor and keeps them in static fields and AllPanelList. Start hides them, shows the loading
 * panel, refreshes leaderboard and task data, waits one second and opens the login screen. Button
 * handlers then move between screens through HideAllPanel, which records the last visible panel in
 * tempPanel so SetTempPanelActive can restore it; many handlers first call UnityMessage_ShowAD and
 * do nothing when it returns false. After a run, ShowCountDownPanel leads through CountDownDelay
 * to the gift box, the record panel or the summary, with state shared through PlayerData,
 * GameAttribute and GameRunner's static fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Awake points the static uiManager and panel fields at the current instance, so a second instance
/// in the scene would overwrite them.
/// </summary>
public class GameUIManager : MonoBehaviour
{
	/// <summary>
	/// Assigned as the last step of Awake, so it is still null for any code that reads it before
	/// this Awake has finished.
	/// </summary>
	public static GameUIManager uiManager;
	/// <summary>
	/// The panel fields are static and filled in Awake; they stay null until then.
	/// </summary>
	public static GameObject gameLoginPanel;  
	public static GameObject mainPanel;
	public static GameObject loadingPanel;
	public static GameObject gameTaskPanel;
	public static GameObject gameSetting;
	public static GameObject challengePanel;
	public static GameObject shoppingPanel;
	public static GameObject pasePanel;
	public static GameObject summaryPanel;
	public static GameObject countDownPanel;
	public static GameObject gameExitPanel;
	public static GameObject characterCustomizationPanel;
	public static GameObject TopBangPanel;
	public static GameObject TaskPanel;
	public static GameObject encouragementPanel;
	public static GameObject breakRecordPanel;
	public static GameObject itemInfoPanel;
	public static GameObject openBoxPanel;
	public static GameObject unLockPanel;
	public static GameObject messageBoxPanel;
	public static GameObject BuyCoinPanel;
	
	/// <summary>
	/// Parent of the panels; each panel is its direct child and is found by name under it.
	/// </summary>
	private GameObject anchorCenter;

	private bool isLoadGame =true;
	public static bool isLoadXml = false;
	/// <summary>
	/// Remembers the last value sent to UnityMessage_ShowCb, so Update calls it once per change of
	/// the main panel's visibility instead of every frame. Starting at true means nothing is sent
	/// until the main panel first appears.
	/// </summary>
	bool isShowCb = true;
	/// <summary>
	/// Each login and task pair is kept opposite: the On button shows while muted, the Off button
	/// while sound plays.
	/// </summary>
	private GameObject soundOffButton_gamelogin;//gamelogin的音乐关闭
	private GameObject soundOnButton_gamelogin;//gamelogin的音乐打开
	private GameObject soundOffButton_gametask; //gametask的音乐关闭
	private GameObject soundOnButton_gametask;//gametask的音乐打开
	
	public UIButton ShoppingReturnButton;
	
	/// <summary>
	/// Last panel HideAllPanel found active; it keeps its old value when HideAllPanel finds none
	/// active.
	/// </summary>
	private GameObject tempPanel;
	//Main
	private UILabel mainPanelCountDown;
	public static UIButton MainPauseButton;
	public static UIButton gameLoginStartButton;
	
	//gametask
	private UILabel taskLeavelNumberText;
	private UILabel taskItemNameText;
	private UISprite taskItemSprite;
	
	private GameObject GameTaskScrollView_Grid;
	private GameObject GamePaseScrollView_Grid;
	private GameObject SummaryScrollView_Grid;
	public GameObject CharacterCamera;
	
	//Panel
	private GameObject ShoppingItem_Buy;
	private GameObject ShoppingItem_UpGrade;
	
	
	//BreakRecordScore
	private GameObject QiGong;
	private GameObject KTBoo;
	
	//LoadScore
	private UISlider scrollBar;
	private UISlider gameTaskProgressBar;
	private UISlider pausePanelProgressBar;
	private UISlider SummaryPanelProgressBar;
	/// <summary>
	/// The panels HideAllPanel switches off. TaskPanel is not in it, so HideAllPanel leaves
	/// TaskPanel as it is.
	/// </summary>
	public List<GameObject> AllPanelList;
	
	//connom element
	private GameObject progress01;
	private GameObject progress02;
	private GameObject progress03;
	private GameObject progress04;
	/// <summary>
	/// The main panel's four progress widgets, in the order 01 to 04; Awake hides all of them.
	/// </summary>
	public static List<GameObject> progressList;
	
	public GameObject line;
	public GameObject fulisa_die;
	
	public UILabel Tutorial_Text;
	public GameObject TutorialDown;
	public GameObject TutorialLeft;
	public GameObject TutorialRight;
	public GameObject TutorialUp;
	public GameObject TutorialDoubleClick_1;
	public GameObject TutorialDoubleClick_2;
	private GameRunner gameRunner;
	/// <summary>
	/// Scaled time of the previous single-finger tap; Awake seeds it and OnfingerTap overwrites it
	/// on each such tap.
	/// </summary>
	public float lastTapTime = 0;
	public static float tapTime = 0;
	public static Vector2 lastTapPosition=new Vector2(10000f,100000f);
	// Use this for initialization
	void Awake()
	{

		
		
		
		// GameObject.Find returns null when no object has the name, and the chained GetComponent
		// call would then throw, so Awake needs the names and hierarchy paths below to exist in
		// the scene.
		gameRunner = GameObject.Find ("GameRunner").GetComponent <GameRunner> ();
		
		
		AllPanelList = new List <GameObject > ();
		progressList = new List <GameObject> ();
		// A full path from the scene root; renaming any object along it makes every panel lookup
		// below fail.
		anchorCenter = GameObject.Find("GameUIManager/Game 2D UI/Anchor Center/CenterPanel");
		
		CharacterCamera = GameObject.Find("CharacterCamera");
		// The fireworks effect under the character camera stays hidden until BreakRecordPanelShow
		// and is hidden again by CloseBreakRecordPanel.
		line = CharacterCamera.transform.FindChild ("FX Fireworks 2").gameObject;

		line.SetActive (false);
		
		// FindChild resolves a name or slash-separated path relative to this transform, so each
		// name must match a child object under CenterPanel.
		gameLoginPanel = anchorCenter.transform.FindChild("GameLogin").gameObject;
		mainPanel = anchorCenter.transform.FindChild ("Main").gameObject;
		loadingPanel = anchorCenter.transform.FindChild ("Loading").gameObject;
		gameTaskPanel = anchorCenter.transform.FindChild ("GameTask").gameObject;
		gameSetting = anchorCenter.transform.FindChild ("GameSetting").gameObject;
		challengePanel = anchorCenter.transform.FindChild ("Challenge").gameObject;
		shoppingPanel = anchorCenter.transform.FindChild ("Shopping").gameObject;
		TopBangPanel = anchorCenter.transform.FindChild ("TopBangPanel").gameObject;
		summaryPanel = anchorCenter.transform.FindChild ("Summary").gameObject;
		countDownPanel = anchorCenter.transform.FindChild ("CountDown").gameObject;
		gameExitPanel = anchorCenter.transform.FindChild ("GameExit").gameObject;
		TaskPanel = anchorCenter.transform.FindChild ("TaskPanel").gameObject;
		breakRecordPanel = anchorCenter.transform.FindChild ("BreakRecordPanel").gameObject;
		itemInfoPanel = anchorCenter.transform.FindChild ("ItemInfoPanel").gameObject;
		openBoxPanel = anchorCenter.transform.FindChild ("OpenBoxPanel").gameObject;
		unLockPanel = anchorCenter.transform.FindChild ("UnLockChacater").gameObject;
		messageBoxPanel = anchorCenter.transform.FindChild ("MessageBox").gameObject;
		BuyCoinPanel = anchorCenter.transform.FindChild ("BuyCoinPanel").gameObject;
		// The tutorial label and arrows start hidden below; nothing in this class shows them
		// again.
		Tutorial_Text = mainPanel.transform.FindChild("Center/Tutorial_Text").GetComponent<UILabel>();
		TutorialDown = mainPanel.transform.FindChild("Center/TutorialDown").gameObject;
		TutorialLeft = mainPanel.transform.FindChild("Center/TutorialLeft").gameObject;
		TutorialRight = mainPanel.transform.FindChild("Center/TutorialRight").gameObject;
		TutorialUp = mainPanel.transform.FindChild("Center/TutorialUp").gameObject;
		TutorialDoubleClick_1 = mainPanel.transform.FindChild ("Center/TutorialDoubleClick_1").gameObject;
		TutorialDoubleClick_2 = mainPanel.transform.FindChild ("Center/TutorialDoubleClick_2").gameObject;

		// Tutorial_Text holds a UILabel, so its GameObject is switched off rather than the
		// component.
		Tutorial_Text.gameObject.SetActive (false);
		TutorialDown.gameObject.SetActive (false);
		TutorialLeft.gameObject.SetActive (false);
		TutorialRight.gameObject.SetActive (false);
		TutorialUp.gameObject.SetActive (false);
		TutorialDoubleClick_1.SetActive(false);
		TutorialDoubleClick_2.SetActive (false);
		gameLoginStartButton = gameLoginPanel.transform.FindChild ("TopRightPanel/Start").gameObject.GetComponent<UIButton>();
		
		
		//connom element
		progress01 = GameObject.Find("GameUIManager/Game 2D UI/Anchor Center/CenterPanel/Main/BottomLeft/progress01").gameObject;
		// Like progress01, these are found by absolute path, two under BottomLeft and two under
		// BottomRight.
		progress02 = GameObject.Find ("GameUIManager/Game 2D UI/Anchor Center/CenterPanel/Main/BottomRight/progress02").gameObject;
		progress03 = GameObject.Find("GameUIManager/Game 2D UI/Anchor Center/CenterPanel/Main/BottomLeft/progress03").gameObject;
		progress04 = GameObject.Find ("GameUIManager/Game 2D UI/Anchor Center/CenterPanel/Main/BottomRight/progress04").gameObject;
		
		progressList.Add (progress01);
		progressList.Add (progress02);
		progressList.Add (progress03);
		progressList.Add (progress04);
		
		progress01.SetActive(false);
		progress02.SetActive(false);
		progress03.SetActive(false);
		progress04.SetActive(false);
		//Add all elements
		AllPanelList.Add(gameLoginPanel);
		AllPanelList.Add(mainPanel);
		AllPanelList.Add(loadingPanel);
		AllPanelList.Add(gameTaskPanel);
		AllPanelList.Add(gameSetting);
		AllPanelList.Add(challengePanel);
		AllPanelList.Add(shoppingPanel);
		AllPanelList.Add(summaryPanel);
		AllPanelList.Add(countDownPanel);
		AllPanelList.Add(gameExitPanel);
		AllPanelList.Add(TopBangPanel);
		AllPanelList.Add(openBoxPanel);
		AllPanelList.Add(unLockPanel);
		AllPanelList.Add (breakRecordPanel);
		AllPanelList.Add (itemInfoPanel);
		AllPanelList.Add (messageBoxPanel);
		AllPanelList.Add (BuyCoinPanel);
		//LoadScore
		scrollBar = loadingPanel.transform.FindChild("Center/Progress Bar").GetComponent<UISlider>();
		// The task panel's slider, which UpDataGameTaskItem sets to the completed share; scrollBar
		// is the loading bar Start zeroes.
		gameTaskProgressBar = gameTaskPanel.transform.FindChild ("Center/Progress Bar").GetComponent<UISlider> ();
		
		soundOffButton_gamelogin = gameLoginPanel.transform.FindChild ("TopRightPanel/SoundOffButton").gameObject;
		soundOnButton_gamelogin = gameLoginPanel.transform.FindChild ("TopRightPanel/SoundOnButton").gameObject;
		
		soundOffButton_gametask = gameTaskPanel.transform.FindChild ("BottomRight/SettingButton/SoundOffButton").gameObject;
		soundOnButton_gametask = gameTaskPanel.transform.FindChild ("BottomRight/SettingButton/SoundOnButton").gameObject;
		
		// TaskPanelGroup
		
		
		
		taskLeavelNumberText = gameTaskPanel.transform.FindChild ("Center/TaskLeavelNumberText").gameObject.GetComponent <UILabel >();
		// Header widgets of the task panel that UpDataGameTaskPanel fills from the first task.
		taskItemSprite = gameTaskPanel.transform.FindChild ("Center/TaskItemSprite").gameObject.GetComponent <UISprite >();
		taskItemNameText = gameTaskPanel.transform.FindChild ("Center/TaskItemNameText").gameObject.GetComponent <UILabel >();
		
		GameTaskScrollView_Grid = gameTaskPanel.transform.FindChild ("Center/Scroll View/Grid").gameObject ;
		
		SummaryScrollView_Grid = summaryPanel.transform.FindChild ("Center/Scroll View/Grid").gameObject;

		// The shop's two tabs, which ShoppingBuyItemButton and ShoppingUpgradeItemButton toggle.
		ShoppingItem_Buy = shoppingPanel.transform.FindChild ("Center/Buy").gameObject;
		ShoppingItem_UpGrade = shoppingPanel.transform.FindChild ("Center/Upgread").gameObject;
		
		// Label of the resume countdown that CountDown drives.
		mainPanelCountDown = mainPanel.transform.FindChild("Center/CountDown").GetComponent<UILabel>();
		
		// Code that reaches this instance through uiManager can only do so after this point.
		uiManager = this ;
		
		
		
		// Seeds the tap timer so the first tap's interval is measured from scene load.
		lastTapTime = GetTime ();


	}



	
	/// <summary>
	/// Seeds the saved task list from the first task: one UNCOMPLETED entry per child task with its
	/// ID and type, then a single save. An existing non-empty list is left as it is, so entries are
	/// created only when the saved list is empty.
	/// </summary>
	void LoadTaskToPlayerData()
	{
		// first parse the task to the player data

		Task task = GameTaskManager.GetMe ().GetFirstTask ();


		if (PlayerData.GetMe ().task_list.Count ==0) 
		{
			foreach(ChildTask childTask in task.ChildTask_List)
			{
				PlayerDataTask pDT = new PlayerDataTask ();
				
				pDT.TaskId = childTask.ID;
				
				pDT.TaskType = childTask.Type;
				
				pDT.TaskState = TASKSTATE.UNCOMPLETED;
				
				PlayerData.GetMe ().task_list.Add(pDT);
				
				
				
			}
			
			// save to the disk ;
			
			PlayerData.GetMe ().SaveMe.SavePlayerData();
		}
		
	}
	/// <summary>
	/// Returns scaled time, which stops advancing while Time.timeScale is 0 during a pause.
	/// </summary>
	public float GetTime()
	{
		
		return Time.time;
		
		
	}
	/// <summary>
	/// Treats two single-finger taps less than 0.5 s apart and within 6 px as a double tap that
	/// starts the motor. Time and position are updated on every tap, even the rejected ones.
	/// lastTapPosition starts far off screen so the first tap can never match. Multi-touch frames
	/// are ignored and do not reset the timer.
	/// </summary>
	void OnfingerTap()
	{
		
			
		// No touch this frame means nothing to measure.
		if (Input.touches.Length == 0) {
			return;
				}
		// Two or more fingers are not a tap; returning here leaves lastTapTime unchanged.
		if(Input.touches.Length>1)
	    	{
				return;
			}
		
			 Touch touch = Input.touches [0];
			 
			 Vector2 touchPosition=touch.position;
			
			
		// Stored in the static tapTime before lastTapTime is overwritten, so the interval is the
		// gap to the previous single-finger tap.
		tapTime = Time.time;
		
		float tapInterval= tapTime-lastTapTime;
		
		// Distance in screen pixels between the stored and current positions, measured in the z =
		// 0 plane.
		float tapDistance=Vector3.Distance(new Vector3(lastTapPosition.x,lastTapPosition.y,0),new Vector3(touchPosition.x,touchPosition.y,0));
		lastTapTime = GetTime ();
		
		Debug.Log ("tapInterval="+tapInterval);
		
		Debug.Log ("tapDistance="+tapDistance);
		
		// While flying, falling from flight, accelerating or on a spring the motor cannot start.
		// These returns come after lastTapTime is updated but before lastTapPosition is.
		if (GameRunner.playerState == GameRunner.PlayerState.fly || GameRunner.playerState == GameRunner.PlayerState.flyDown) {
			return ;
				}
		if (GameRunner.playerState == GameRunner.PlayerState.accelerate
			|| GameRunner.playerState == GameRunner.PlayerState.spring) {
			return ;
				}
		
		// With isTutorial at 1, double taps count only on the DOUBLECLICK tutorial step.
		if (PlayerData.isTutorial == 1 && GameAttribute.GetMe ().tutrial != TUTORIAL.DOUBLECLICK) {
			return ;
				}
		if (!GameAttribute.GetMe ().isEnableUseMotor) {
			
			
			return ;
		} 
		
		 // Example: taps at 4.10 s and 4.45 s, 3 px apart, give an interval of 0.35 and a distance
		 // of 3, so the motor starts, unless the current item is already MOTOR or no game is
		 // playing.
		 if (tapInterval<0.5f && PlayerData.GetMe().Item_Type!= ItemType.MOTOR && GameAttribute.GetMe ().isPlaying && tapDistance<6) {
		
		GameRunner.characterController.GetComponent<ColliderManager> ().Motor(false);
		
		
		
				
		}
		// Reached only by taps that passed the checks above; a tap that returned early leaves the
		// previous position stored.
		lastTapPosition = touch.position;
		
	}
	
	/// <summary>
	/// Runs after Awake, so every panel field is set. It hides each panel and the character camera
	/// before showing only the loading panel.
	/// </summary>
	IEnumerator Start()
	{
		
		
		mainPanel.gameObject.SetActive (false);
		mainPanelCountDown.gameObject.SetActive(false);
		gameLoginPanel.gameObject.SetActive (false);
		gameSetting.SetActive (false);
		gameTaskPanel.SetActive (false);
		challengePanel.SetActive (false);
		shoppingPanel.SetActive (false);
		summaryPanel.SetActive (false);
		countDownPanel.SetActive (false);
		gameExitPanel.SetActive (false);
		CharacterCamera.SetActive (false);
		TopBangPanel.SetActive (false);
		openBoxPanel.SetActive (false);
		breakRecordPanel.SetActive (false);
		itemInfoPanel.SetActive (false);
		unLockPanel.SetActive (false);
		messageBoxPanel.SetActive (false);
		BuyCoinPanel.SetActive (false);
		
		loadingPanel.SetActive (true);
		
		scrollBar.value = 0;
		
		
		//排行榜重随一次
		if (PlayerData.GetMe().IsAwardItem) 
		{
			// The leaderboard is rerolled on day 1 and on every seventh day; for example, dayCount
			// 14 rerolls and 15 does not.
			if(PlayerData.GetMe().dayCount==1 || PlayerData.GetMe().dayCount%7==0)
			{
				Debug.Log("RandomTopBang");
				PlayerData.GetMe().ReSetTopRank();
				PlayerData.GetMe().RandomTopBang();
			}
			
			
			
			
		}
		
		// Covers the remaining days for players who are not new: dayCount 9 with isNewPlayer false
		// updates the existing board. A new player on such a day gets neither a reroll nor an
		// update.
		if (PlayerData.GetMe().IsAwardItem &&! PlayerData.GetMe().isNewPlayer && PlayerData.GetMe().dayCount!=1 && PlayerData.GetMe().dayCount%7!=0 ) 
		{
			Debug.Log("UpdataTopBang");
			PlayerData.GetMe().UpdataTopBang();
		}

		// Task records are created before isLoadXml is raised and before RestTask runs.
		LoadTaskToPlayerData();
		
		isLoadXml = true;
		
		GameRunner.gameRunner.RestTask();

		// A fixed one-second pause with the loading panel on screen; scrollBar stays at the 0 set
		// above, as nothing here moves it.
		yield return 	new WaitForSeconds(1);

		loadingPanel.SetActive (false);
		

		showGameLogin ();

		GameRunner.gameRunner.bkSound.Play ();
		
	    // isNewPlayer is not cleared here, so the ten motor items are added on each launch while
	    // it stays true.
	    if(PlayerData.GetMe().isNewPlayer)
		{
			PlayerData.GetMe().AddItemToPlayerData(ITEMID.MOTOR, 10);
		}
		

	}

	
	/// <summary>
	/// Polls the main panel's visibility every frame and forwards only changes: becoming visible
	/// sends ShowCb(0), becoming hidden sends ShowCb(1).
	/// </summary>
	void Update()
	{
	
		if(mainPanel.activeSelf)
		{
			
			
			

			if(isShowCb)
			{
				
				GameAttribute.GetMe().GetAndroidMessage().UnityMessage_ShowCb(0);
				
				isShowCb = false;
			}

		}
		else{
			
			if(!isShowCb)
			{
				
				
				GameAttribute.GetMe().GetAndroidMessage().UnityMessage_ShowCb(1);
				
				isShowCb = true;
			}
		}
		
		
	}


	public void MessageBoxClose()
	{
		
		messageBoxPanel.SetActive (false);
		
	}

	public void GetScore()
	{
		
	}
	
	/// <summary>
	/// Over the summary screen, the character camera is switched off before the coin purchase panel
	/// opens.
	/// </summary>
	public void BuyScore()
	{
		
		if (summaryPanel.activeSelf) {
						CharacterCamera.SetActive (false);
				}
		BuyCoinPanel.SetActive (true);
		
	}

	public void Accelerate()
	{
		Debug.Log ("GameRunner.playerState=" + GameRunner.playerState);

		// The run state is the only state that allows the speed item, and one item is
		// taken per use. The count is not checked here before it is decremented.
		if (GameRunner.playerState == GameRunner.PlayerState.run) { 
			ColliderManager.colliderManager.Accelerate ();
			PlayerData.GetMe().GetPlayerDataItem(((int)ITEMID.ACCELERATE).ToString()).count --;
			}
	}

	public void AddFiveScore()
	{

		// At exactly five stars the item is neither used nor taken; any other value uses it and
		// takes one from the stored count.
		if (PlayerData.GetMe().AddStar == 5) {
						return;
				}
		ColliderManager.colliderManager.AddFiveScore ();
		PlayerData.GetMe().GetPlayerDataItem(((int)ITEMID.ADDFIVESCORE).ToString()).count --;
	}


	

	/// <summary>
	/// Fills the task header from the first task and the item with its item_id, then rebuilds the
	/// task rows and progress bar.
	/// </summary>
	public void UpDataGameTaskPanel(GameObject ScrollView_Grid)
	{
		Task task = GameTaskManager.GetMe ().GetFirstTask ();
		
		Item item = GameItemManager.GetMe ().GetItemWithId (task.item_id);
		
		// Format "#,##" groups thousands, so 1234 shows as "1,234"; a level of 0 would show as an
		// empty string, because every digit placeholder is optional.
		taskLeavelNumberText.text = task.TaskLevel.ToString ("#,##");
		
		taskItemSprite.spriteName = item.ItemSprite;
		
		taskItemNameText.text = item.ItemName;
		
		UpDataGameTaskItem (ScrollView_Grid,gameTaskProgressBar);
		
		
	}

	/// <summary>
	/// Rebuilds the rows under ScrollView_Grid and sets slider to the share of completed child
	/// tasks.
	/// </summary>
	private void UpDataGameTaskItem(GameObject ScrollView_Grid,UISlider slider)
	{
		
		//get all child Task
		List < ChildTask > childlist = GameTaskManager.GetMe ().GetFirstTask ().ChildTask_List;
		
		
		// Destroy takes effect at the end of the frame, so the old rows are still children while
		// the new ones are added.
		foreach(Transform transform in ScrollView_Grid.transform)
		{
			
			GameObject.Destroy(transform.gameObject);
		}
		
		int baifenbi = 0;
		// SetChildTask increments this counter once per completed row. It must restart at zero on
		// each rebuild, or completions would add up across refreshes.
		GameTaskManager.GetMe ().GetFirstTask ().CompliedNumberTask = 0;
		for (int i = 0; i < childlist.Count; i++) {
			ChildTask childTask = childlist[i];

			// Rows are 110 units apart, starting at y = 50: row 0 at 50, row 1 at -60, row 2 at
			// -170.
			GameObject taskItem =  GameRunner.gameRunner.LoadPrefab (ScrollView_Grid.transform,new Vector3 (0, (- i) * 110 + 50, 0), new Vector3(0, 0, 0),"TaskItem", ResourcePath.ui);
			
			
			taskItem.transform.localScale = new Vector3 (1, 1, 1);
			
			SetChildTask (taskItem, childTask, i + 1);
			
		}
		
		if (childlist.Count > 0) {
			
			// Integer percentage: 2 of 3 completed gives 200 / 3 = 66. An empty child list skips
			// this and shows 0.
			baifenbi = GameTaskManager.GetMe ().GetFirstTask ().CompliedNumberTask * 100 / childlist.Count;
		}
		// A value of 66 becomes 0.66 on the slider and "66%" on its Text label.
		slider.value = baifenbi / 100f;
		
		slider.gameObject.transform.FindChild ("Text").GetComponent<UILabel> ().text = baifenbi + "%";
		
		
		
		
	}
	
	/// <summary>
	/// rowNumber is 1-based. Each row's three labels and completion sprite are found by child name
	/// in the TaskItem prefab.
	/// </summary>
	private void SetChildTask(GameObject obj,ChildTask childTask ,int rowNumber)
	{
		UILabel TaskNumberText =obj.transform.FindChild("TaskNumberText").GetComponent<UILabel>();
		UILabel TaskItemNumberText =obj.transform.FindChild("TaskItemNumberText").GetComponent<UILabel>();
		UILabel TaskContentText =obj.transform.FindChild("TaskContentText").GetComponent<UILabel>();
		
		UISprite CompledSprite=obj.transform.FindChild("CompledSprite").GetComponent<UISprite>();
		

		TaskNumberText.text = rowNumber.ToString();
		
		TaskContentText.text = childTask.Description;
		
		// Uses the saved record that LoadTaskToPlayerData created for this child's ID; the state
		// and progress shown come from it, not from the task definition.
		PlayerDataTask task = PlayerData.GetMe().GetPlayerDataTask(childTask.ID);
		
		// A completed task shows its target as both numbers (for 5 items, "5/5") and counts toward
		// the first task's CompliedNumberTask. Otherwise the row shows saved progress, such as
		// "2/5".
		if(task.TaskState==TASKSTATE.COMPLETE)
		{
			TaskItemNumberText.text =childTask.ItemNumeble+"/"+childTask.ItemNumeble;
			
			GameTaskManager.GetMe ().GetFirstTask ().CompliedNumberTask++;
			
			CompledSprite.gameObject.SetActive(true);
			
			
		}
		else{
			
			TaskItemNumberText.text =task.TaskCompliedNumber.ToString()+"/"+childTask.ItemNumeble;
			
				 CompledSprite.gameObject.SetActive(false);
			
			
		}
		
		
	}
	

	/// <summary>
	/// Plays the completion sound and slides TaskPanel's top bar in. BeginTween sets from.y to -40,
	/// so once it has run, later calls return at this check while from.y stays -40.
	/// </summary>
	public void SetTaskPanelTween()
	{
		
		TweenPosition tween = TaskPanel.transform.FindChild ("TopPanel").GetComponent<TweenPosition> ();

		if(tween.from.y ==-40)
		{
			return ;
		}
		
		SoundManager.GetMe ().PlayEatCore ("TaskComplied",false);

		StartCoroutine (BeginTween ());
	}
	/// <summary>
	/// Waits two seconds of scaled time, so it does not advance while the game is paused, then
	/// replays the tween from y -40 to 140.
	/// </summary>
	public IEnumerator BeginTween()
	{
		yield return new WaitForSeconds (2);
		
		
		TweenPosition tween = TaskPanel.transform.FindChild ("TopPanel").GetComponent<TweenPosition> ();
		tween.to.y = 140;
		tween.from.y = -40;
		
		
		tween.ResetToBeginning ();
		tween.enabled = true;
	}

	private void ShoppingBuyItemButton()
	{
		
		ShoppingItem_Buy.SetActive(!ShoppingItem_Buy.activeSelf);
	}

	private void ShoppingUpgradeItemButton()
	{

		ShoppingItem_UpGrade.SetActive(!ShoppingItem_UpGrade.activeSelf);
	}

	/// <summary>
	/// Shows the buy tab and hides the upgrade tab, found by the same paths as ShoppingItem_Buy and
	/// ShoppingItem_UpGrade.
	/// </summary>
	private void ShoppingBuyButton()
	{
		GameObject BuyPanel = shoppingPanel.transform.FindChild ("Center/Buy").gameObject;
		
		GameObject UpgreadPanel = shoppingPanel.transform.FindChild ("Center/Upgread").gameObject;
		
		BuyPanel.SetActive (true);
		UpgreadPanel.SetActive (false);
	}

	private void ShoppingUpgradeButton()
	{
		GameObject BuyPanel = shoppingPanel.transform.FindChild ("Center/Buy").gameObject;

		GameObject UpgreadPanel = shoppingPanel.transform.FindChild ("Center/Upgread").gameObject;
		
		BuyPanel.SetActive (false);
		UpgreadPanel.SetActive (true);

		// The list is rebuilt so its rows match the current balance and levels.
		InitShoppingPanel ();
	}

	public void PlayButton()
	{
		// Nothing happens when the ad call returns false.
		if(GameAttribute.GetMe().GetAndroidMessage().UnityMessage_ShowAD("5")==false)
		{
			return ;
		}
		
		StartCoroutine (Play ());
		
	}

	public IEnumerator Play()
	{
		// Polls once per frame until GameRunner.newCharacterRequested is false; the panels stay as
		// they are until then.
		while (GameRunner.newCharacterRequested) {
		
			yield return 0;		
		}

		HideAllPanel ();
		FllowChacater.fllowChacater.Dapao ();
		GameBegin ();

	}
	/// <summary>
	/// Clears isDied before the main view opens.
	/// </summary>
	public void GameBegin() {
		GameAttribute.GetMe ().isDied = false;
		GameStart ();//main game begin;
	}
	
	public void GameStart()
	{
		gameRunner.TweenMainCamera ();

		// Tilts the character 20 degrees about x, marks the game started, shows the main panel and
		// hides the login panel.
		GameRunner.characterController.transform.localRotation = Quaternion.Euler(20,0,0);

		GameAttribute.GetMe().gameComplied = true;
		
		mainPanel.gameObject.SetActive (true);
		
		gameLoginPanel.SetActive (false);

	}
	
	/// <summary>
	/// Turns off every panel in AllPanelList. tempPanel ends as the last active panel in list
	/// order: if the task panel and the shop are both on, it ends as the shop, which comes later in
	/// the list.
	/// </summary>
	public void HideAllPanel()
	{
		
		foreach (GameObject obj in AllPanelList) {
			
			if(obj.activeSelf){
				
				tempPanel = obj;
			}
			
			obj.SetActive(false);
		}
		
	}

	
	public void Pause()
	{
		if(!GameAttribute.GetMe().GetAndroidMessage().UnityMessage_ShowAD("1"))
		{
			return ;
		}
		// Time.timeScale 0 freezes scaled time, which is why the resume countdown counts frames
		// rather than seconds.
		Time.timeScale = 0;
		
		GameAttribute.GetMe().isPlaying=false;
		
		HideAllPanel ();
		
		GameTaskPanelShow (true,true);
	
		
		UpDataGameTaskPanel (GameTaskScrollView_Grid);
		
		
		
	}

	/// <summary>
	/// isPause true shows the home, continue and settings buttons and hides close; false shows only
	/// close, as when opened from the login screen.
	/// </summary>
	public void GameTaskPanelShow(bool isShow,bool isPause)
	{
		gameTaskPanel.SetActive (isShow);
		gameTaskPanel.transform.FindChild ("BottomLeft/HomeButton").gameObject.SetActive (isPause);
		gameTaskPanel.transform.FindChild ("BottomRight/ContinuButton").gameObject.SetActive (isPause);
		gameTaskPanel.transform.FindChild ("BottomRight/SettingButton").gameObject.SetActive (isPause);
		gameTaskPanel.transform.FindChild ("Bottom/CloseButton").gameObject.SetActive (!isPause);
		
		// Format "#,###" prints 12345 as "12,345" and 0 as an empty string.
		gameTaskPanel.transform.FindChild("Center/ScoreSprite/Score_Label").GetComponent<UILabel>().text = PlayerData.GetMe().TotleScore.ToString("#,###");
		
		
		// Sound buttons are synced only in pause mode, where the settings button holding them is
		// visible.
		if(isPause)
		{
			
			if(GameAttribute.GetMe().isMute)
			{
				
				soundOffButton_gametask.SetActive(false);
				soundOnButton_gametask.SetActive (true);
			}
			else{
				
				soundOffButton_gametask.SetActive(true);
				soundOnButton_gametask.SetActive (false);
				
			}
		}
	}

	//Login button Task
	public void GameLoginTaskButton()
	{
		// Copying level into temp_level turns off the task badge, which SetMessageSpriteShow shows
		// while the two differ.
		PlayerData.GetMe ().temp_level = PlayerData.GetMe ().level;
		
		HideAllPanel ();
		
		GameTaskPanelShow (true,false);
		
		UpDataGameTaskPanel (GameTaskScrollView_Grid);
		
		
		
		
	}
	//GameLogin - GameSettingButton
	public void GameLoginGameSettingButton()
	{
		// HideAllPanel records the login panel in tempPanel, so GameSettingCloseButton returns to
		// it.
		HideAllPanel ();
		
		gameSetting.SetActive (true);
	}
	//GameLogin - ChallengeButton
	public void GameLoginChallengeButton()
	{
		
		HideAllPanel ();
		challengePanel.SetActive (true);	
		
	}
	//GameLogin - shoppingButton
	public void GoShopping()
	{
		if(GameAttribute.GetMe().GetAndroidMessage().UnityMessage_ShowAD("9")==false)
		{
			return ;
		}
		// Tells HomeButton that this shop visit started from the login screen, so going home only
		// reopens that screen.
		GameAttribute.GetMe().isGoShopping=true;
		
		HideAllPanel ();
		shoppingPanel.SetActive(true);
		
		
		shoppingPanel.transform.FindChild ("Center/Buy/gold/gold").GetComponent<UILabel>().text =PlayerData.GetMe().TotleScore.ToString ("#,###");
		
		UISlider scroll_bar=shoppingPanel.transform.FindChild("Center/Buy/Scroll Bar").GetComponent<UISlider>();
		scroll_bar.value = 0f;
		
		InitShoppingPanel ();
	}
	public void GameLoginShopping ()
	{
		// The same character restore as in HomeButton and SummaryReturnButton: swap the element
		// back, clear isSaniao, re-enable the clone, controller and Fulisa, and reset the scale to
		// 1.
		if(GameAttribute.GetMe().isSaniao)
		{
			GameObject.Find("CharacterConfig").GetComponent<CharacterChange>().ChangeElement("niao",PlayerData.GetMe().Name+"_niao-2");
			GameAttribute.GetMe().isSaniao=false;
			GameRunner.clone_chacater.SetActive(true);
			GameRunner.characterController.enabled=true;
			GameRunner.characterController.transform.localScale=new Vector3(1,1,1);
			GameRunner.Fulisa.SetActive(true);
		}

		CharacterCamera.SetActive (false);
		HideAllPanel ();
		shoppingPanel.SetActive(true);
		
		
		shoppingPanel.transform.FindChild ("Center/Buy/gold/gold").GetComponent<UILabel>().text =PlayerData.GetMe().TotleScore.ToString ("#,###");
		
		UISlider scroll_bar=shoppingPanel.transform.FindChild("Center/Buy/Scroll Bar").GetComponent<UISlider>();
		scroll_bar.value = 0f;
		
		
		InitShoppingPanel ();
	}
	
	/// <summary>
	/// Rebuilds the shop list from scratch, with rows 140 units apart at y = -count * 140 - 10. It
	/// adds the Buy header at -10, then a BuyItem for each item whose type is neither "2" nor "3",
	/// the Update header, an UpgreadItem for each type "2" item, and an UpgreadItem for each owned
	/// type "4" item with a count above 0.
	/// </summary>
	public void InitShoppingPanel()
	{
		GameObject BuyPanel=	shoppingPanel.transform.FindChild("Center/Buy").gameObject;
		
		GameObject BuyPanel_Grid=BuyPanel.transform.FindChild("Scroll View/Table").gameObject;
		
		foreach(Transform transform in BuyPanel_Grid.transform)
		{
			
			GameObject.Destroy(transform.gameObject);
		}
		
		int count = 0;
		
		// count is the row index; each created row adds one, so the second row lands at -150.
		GameObject backLabel=gameRunner.LoadPrefab (BuyPanel_Grid.transform, new Vector3 (5, (- count) * 140 -10, 0), new Vector3 (0, 0, 0), "Buy", ResourcePath.ui);

		backLabel.transform.localScale = new Vector3 (1, 1, 1);
		
		count++;
		
		foreach (Item item in GameItemManager.GetMe().Item_Dictionary.Values) 
		{
			
			// Items are listed in the enumeration order of Item_Dictionary.Values.
			if(item.ItemType!="2" && item.ItemType!="3")
			{
				
				GameObject buyPrefab = gameRunner.LoadPrefab (BuyPanel_Grid.transform, new Vector3 (5, (- count) * 140 -10, 0), new Vector3 (0, 0, 0), "BuyItem", ResourcePath.ui);
				
				
				// Each row is named by its item ID, the one value handed to the row prefab here.
				buyPrefab.name=item.ItemID.ToString();
				
				buyPrefab.transform.localScale = new Vector3 (1, 1, 1);
				
				count++;
			}
			
			
		}
		
		
		GameObject backLabel_up=gameRunner.LoadPrefab (BuyPanel_Grid.transform, new Vector3 (5, (- count) * 140 -10, 0), new Vector3 (0, 0, 0), "Update", ResourcePath.ui);
		
		backLabel_up.transform.localScale = new Vector3 (1, 1, 1);
		
		count++;
		foreach (Item item2 in GameItemManager.GetMe().Item_Dictionary.Values) 
		{
			
			if(item2.ItemType=="2")
			{

				GameObject buyPrefab = gameRunner.LoadPrefab (BuyPanel_Grid.transform, new Vector3 (5, (- count) * 140 -10, 0), new Vector3 (0, 0, 0), "UpgreadItem", ResourcePath.ui);
				
				buyPrefab.name=item2.ItemID.ToString();
				
				buyPrefab.transform.localScale = new Vector3 (1, 1, 1);
				
				count++;
				
			}
			
		}
		
		// Owned items are read from the save, so a type "4" item appears only while the player
		// holds at least one.
		for(int i=0;i<PlayerData.GetMe().item_list.Count;i++)
		{
			PlayerDataItem playerDataItem = PlayerData.GetMe().item_list[i]; 
			
			Item  item=GameItemManager.GetMe().GetItemWithId(playerDataItem.ItemId);
			
			if(item.ItemType=="4" && playerDataItem.count>0)
			{
				GameObject buyPrefab = gameRunner.LoadPrefab (BuyPanel_Grid.transform, new Vector3 (5, (- count) * 140 -10, 0), new Vector3 (0, 0, 0), "UpgreadItem", ResourcePath.ui);
				
				buyPrefab.name=playerDataItem.ItemId.ToString();
				
				buyPrefab.transform.localScale = new Vector3 (1, 1, 1);
				
				count++;
				
			}
			
			
		}
		
	}
	
	/// <summary>
	/// Builds a leaderboard into topGrid: the player's own row first, then one header row per rank
	/// tier from topRank_list, each followed by the sorted scores that fall in that tier. Rows are
	/// 65 units apart, and all but the first are shifted 10 units lower.
	/// </summary>
	public void UpdataTopBang(GameObject topGrid)
	{
		
		foreach(Transform transform in topGrid.transform)
		{
			
			GameObject.Destroy(transform.gameObject);
		}
		
		int count = 0 ;
		int distance = 65;
		
		bool isContain = false;
		
		//create a list int to save  all best and me score
		List<int> list = new List<int>();

		// add  me score
		list.Add(PlayerData.GetMe().TotleDistance);

		//add all best score
		foreach(TopBangRank  t in PlayerData.GetMe().topBangRank_list)
		{
			//insert list
			list.Add(t.TopBangRank_Score);
		}

		// Bubble sort into descending order; for the player's 500 and board scores 900 and 300,
		// the list becomes 900, 500, 300.
		for (int i = 0; i < list.Count; i++) {
						for (int j = 0; j < list.Count-1-i; j++) {
								if(list[j]<list[j+1])
								{
									int temp = list[j];

									list[j]=list[j+1];

									list[j+1]=temp;
								}
						}
				}

		// index is the 1-based place of the first entry equal to the player's distance, 2 in the
		// example; the player's value is always in the list, so a match exists.
		int index = 0;
		for (int i = 0; i < list.Count; i++) {

			if(PlayerData.GetMe().TotleDistance==list[i])
			{ 
			     index =i+1;
				break;
			}
				}

		///////////////// insert me
		GameObject TopItem_Me =gameRunner.LoadPrefab (topGrid.transform,new Vector3 (5,(- count) *  distance, 0), new Vector3 (0, 0, 0), "Top_Me", ResourcePath.ui);

		// With "#,##", a distance of 0 shows as an empty string.
		TopItem_Me.transform.FindChild ("number").GetComponent<UILabel> ().text = PlayerData.GetMe ().TotleDistance.ToString("#,##");

		TopItem_Me.transform.FindChild ("name").GetComponent<UILabel> ().text = "ME"  ;

		TopItem_Me.transform.FindChild ("top").GetComponent<UILabel> ().text = index.ToString ();
		count++;
		
		// Tier j takes GetTopRank(j).rank_best as its upper bound and GetTopRank(j + 1).rank_best
		// as its exclusive lower bound. The branches are tested in order, so tiers 1 to 4 always
		// take their own branches, and the zero-floor branch is reached only by a last tier above
		// 4.
		for (int j = 1; j <= PlayerData.GetMe().topRank_list.Count; j++) 
		{
			
			TopRank topRank = PlayerData.GetMe().GetTopRank(j);


			// Tier 1 has no upper bound: every score above tier 2's best goes here.
			if(j==1)

			{
				////Top1
				GameObject TopItem_1=gameRunner.LoadPrefab (topGrid.transform,new Vector3 (5,(- count) *  distance -10, 0), new Vector3 (0, 0, 0), "Top1", ResourcePath.ui);

				TopItem_1.transform.FindChild("number").GetComponent<UILabel>().text = j.ToString("#,##");

				TopItem_1.transform.FindChild("best").GetComponent<UILabel>().text =topRank.rank_best.ToString("#,##");
				
				count++;
				
			foreach(int number in list)
			{
					
					if(number> PlayerData.GetMe().GetTopRank(2).rank_best)
			{
					
						GameObject rankRow=gameRunner.LoadPrefab(topGrid.transform, new Vector3 (5,(- count) *  distance -10, 0), new Vector3 (0, 0, 0), "Top1_Item", ResourcePath.ui);
						
						
						// isContain makes the "Me" label appear once, even when a board score
						// equals the player's distance; a later equal score gets a plain row.
						if(number==PlayerData.GetMe().TotleDistance && isContain==false )
						{
						
							rankRow.transform.FindChild("number").GetComponent<UILabel>().text = number.ToString("#,##");

							rankRow.transform.FindChild("label_47").GetComponent<UILabel>().text = "Me";
						count++;

							isContain=true;
						
						}
						else{
							
							rankRow.transform.FindChild("number").GetComponent<UILabel>().text =number.ToString("#,##");
							
							count++;
							
							
							
						}
						
						
						
					}
					
					
				}
				
				
			}

			else if(j==2)
			{
			
			//Top2
				GameObject TopItem_2=gameRunner.LoadPrefab (topGrid.transform,new Vector3 (5,(- count) *  distance -10, 0), new Vector3 (0, 0, 0), "Top1", ResourcePath.ui);

				TopItem_2.transform.FindChild("number").GetComponent<UILabel>().text = j.ToString("#,##");

				TopItem_2.transform.FindChild("best").GetComponent<UILabel>().text =topRank.rank_best.ToString("#,##");


			count++;
				
				foreach(int number in list)
			{
				// With tier 2 best 600 and tier 3 best 200, a score of 500 lands here, because 500
				// > 200 and 500 <= 600. The tier 3, tier 4 and general branches repeat this code
				// for their own j.
				if(number>PlayerData.GetMe().GetTopRank(j+1).rank_best && number<=PlayerData.GetMe().GetTopRank(j).rank_best)
					{
						
						GameObject rankRow=gameRunner.LoadPrefab(topGrid.transform, new Vector3 (5,(- count) *  distance -10, 0), new Vector3 (0, 0, 0), "Top1_Item", ResourcePath.ui);
						if(number==PlayerData.GetMe().TotleDistance && isContain==false )
						{
							
							rankRow.transform.FindChild("number").GetComponent<UILabel>().text = number.ToString("#,##");
							
							rankRow.transform.FindChild("label_47").GetComponent<UILabel>().text = "Me";
							count++;
							
							isContain=true;
							
						}
						else{
							
							rankRow.transform.FindChild("number").GetComponent<UILabel>().text =number.ToString("#,##");
							
							count++;
							
							
							
						}
						
						
						
						
					}
					
					
					
				}
			
			
			}

			else if(j==3)
			{
			//Top3
				GameObject TopItem_Top3=gameRunner.LoadPrefab (topGrid.transform,new Vector3 (5,(- count) *  distance -10, 0), new Vector3 (0, 0, 0), "Top1", ResourcePath.ui);

				TopItem_Top3.transform.FindChild("number").GetComponent<UILabel>().text = j.ToString("#,##");

				TopItem_Top3.transform.FindChild("best").GetComponent<UILabel>().text =topRank.rank_best.ToString("#,##");


			count++;

			foreach(int number in list)
				
			{
				if(number>PlayerData.GetMe().GetTopRank(j+1).rank_best && number<=PlayerData.GetMe().GetTopRank(j).rank_best)
				{
					
					GameObject rankRow=gameRunner.LoadPrefab(topGrid.transform, new Vector3 (5,(- count) *  distance -10, 0), new Vector3 (0, 0, 0), "Top1_Item", ResourcePath.ui);
					
					
					if(number==PlayerData.GetMe().TotleDistance && isContain==false )
					{
						
						rankRow.transform.FindChild("number").GetComponent<UILabel>().text = number.ToString("#,##");
						
						rankRow.transform.FindChild("label_47").GetComponent<UILabel>().text = "Me";

					count++;
						
						isContain=true;
						
					}
					else{
						
						rankRow.transform.FindChild("number").GetComponent<UILabel>().text =number.ToString("#,##");
						
						count++;
						
						
						
					}
					
					
					
				}
			}
			
			}
			else if(j==4)
			{
			//Top4
				GameObject TopItem_Top4=gameRunner.LoadPrefab (topGrid.transform,new Vector3 (5,(- count) *  distance -10, 0), new Vector3 (0, 0, 0), "Top1", ResourcePath.ui);

				TopItem_Top4.transform.FindChild("number").GetComponent<UILabel>().text = j.ToString("#,##");

				TopItem_Top4.transform.FindChild("best").GetComponent<UILabel>().text =topRank.rank_best.ToString("#,##");

			count++;
			
			foreach(int number in list)
				
			{
				if(number>PlayerData.GetMe().GetTopRank(j+1).rank_best && number<=PlayerData.GetMe().GetTopRank(j).rank_best)
				{
					
					GameObject rankRow=gameRunner.LoadPrefab(topGrid.transform, new Vector3 (5,(- count) *  distance -10, 0), new Vector3 (0, 0, 0), "Top1_Item", ResourcePath.ui);
					
					
					if(number==PlayerData.GetMe().TotleDistance && isContain==false )
					{
						
						
						rankRow.transform.FindChild("number").GetComponent<UILabel>().text = number.ToString("#,##");
						
						rankRow.transform.FindChild("label_47").GetComponent<UILabel>().text = "Me";

					count++;
						
						isContain=true;
						
					}
					else{
						
						rankRow.transform.FindChild("number").GetComponent<UILabel>().text =number.ToString("#,##");
						
						count++;
						
						
						
					}
					
					
					
				}
			}
			
			}

			else if(j==PlayerData.GetMe().topRank_list.Count)
			{
			//MaxTop
				GameObject TopItem_MAX=gameRunner.LoadPrefab (topGrid.transform,new Vector3 (5,(- count) *  distance -10, 0), new Vector3 (0, 0, 0), "Top1", ResourcePath.ui);
				
				// Unlike the other headers, this one prints j without the "#,##" format.
				TopItem_MAX.transform.FindChild("number").GetComponent<UILabel>().text =(j).ToString();

				TopItem_MAX.transform.FindChild("best").GetComponent<UILabel>().text =topRank.rank_best.ToString("#,##");

			count++;
				
				foreach(int number in list)
				{
					
					// The last tier takes everything from 0 up to its best, so it reads no next
					// tier.
					if(number>=0 && number<=PlayerData.GetMe().GetTopRank(j).rank_best)
					{
						
						GameObject rankRow=gameRunner.LoadPrefab(topGrid.transform, new Vector3 (5,(- count) *  distance -10, 0), new Vector3 (0, 0, 0), "Top1_Item", ResourcePath.ui);
						
						
						if(number==PlayerData.GetMe().TotleDistance && isContain==false )
						{
							
							rankRow.transform.FindChild("number").GetComponent<UILabel>().text = number.ToString("#,##");
							
							rankRow.transform.FindChild("label_47").GetComponent<UILabel>().text = "Me";

						count++;
							
							isContain=true;
							
						}
						else{
							
							rankRow.transform.FindChild("number").GetComponent<UILabel>().text =number.ToString("#,##");
							
							count++;
							
							
							
						}
						
						
						
					}
					
					
				}
				
			}
			else{
				
				
				// Same as the tier 2 branch, for tiers from 5 up to the one before the last.
				GameObject TopItem=gameRunner.LoadPrefab (topGrid.transform,new Vector3 (5,(- count) *  distance -10, 0), new Vector3 (0, 0, 0), "Top1", ResourcePath.ui);
				
				TopItem.transform.FindChild("number").GetComponent<UILabel>().text =j.ToString("#,##");

				TopItem.transform.FindChild("best").GetComponent<UILabel>().text =topRank.rank_best.ToString("#,##");

			count++;
				
				foreach(int number in list)
				{
					if(number>PlayerData.GetMe().GetTopRank(j+1).rank_best && number<=PlayerData.GetMe().GetTopRank(j).rank_best)
					{
						
						GameObject rankRow=gameRunner.LoadPrefab(topGrid.transform, new Vector3 (5,(- count) *  distance -10, 0), new Vector3 (0, 0, 0), "Top1_Item", ResourcePath.ui);
						
						
						if(number==PlayerData.GetMe().TotleDistance && isContain==false )
						{
							
							rankRow.transform.FindChild("number").GetComponent<UILabel>().text = number.ToString("#,##");
							
							rankRow.transform.FindChild("label_47").GetComponent<UILabel>().text = "Me";

						count++;
							
							isContain=true;
							
						}
						else{
							
							rankRow.transform.FindChild("number").GetComponent<UILabel>().text =number.ToString("#,##");
							
							count++;
							
							
							
						}
						
						
						
					}
					
					
				}
			}
			
			
			
			
			
		}
		
	}
	
	/// <summary>
	/// Opens the leaderboard and shows which week of play it is and how many days remain in it,
	/// counted from the saved dateTime.
	/// </summary>
	public void TopBangShow()
	{
		
		HideAllPanel();
		
		TopBangPanel.SetActive (true);
		
		GameObject grid = TopBangPanel.transform.FindChild ("Center/Scroll View/UIGrid").gameObject;
		
		UISlider scroll_bar=TopBangPanel.transform.FindChild("Center/Scroll Bar").GetComponent<UISlider>();
		
		scroll_bar.value = 0f;
		
		UpdataTopBang (grid);
		
		// DateTime.Parse throws FormatException if dateTime does not parse under the invariant
		// culture.
		DateTime startDate=DateTime.Parse (PlayerData.GetMe ().dateTime, System.Globalization.CultureInfo.InvariantCulture);
		
		DateTime curretDate= DateTime.Now;
		
		// Days counts whole days only; adding one makes the start day day 1.
		int count=(curretDate-startDate).Days+1;
		
		// Example: starting ten days ago gives count 11, week 11 / 7 + 1 = 2 and 2 * 7 - 11 = 3
		// days left. On day 7 the week is already 2, with 7 days left.
		int week=count/7+1;
		
		int newPlayerDay= week*7-count;
		
		TopBangPanel.transform.FindChild("Center/week/number").GetComponent<UILabel>().text=week.ToString();
		
		TopBangPanel.transform.FindChild("Center/week/day").GetComponent<UILabel>().text=newPlayerDay.ToString();
		
		
	}

	public void TopBangCloseButton()
	{
		
		showGameLogin ();
		
		TopBangPanel.SetActive (false);
		
		
	}

	/// <summary>
	/// Shows the login screen with fresh badges, sound buttons, score and item "3" count, then
	/// saves player data, so every return to this screen writes the save.
	/// </summary>
	public void showGameLogin()
	{
		
		SetMessageSpriteShow ();
			
		gameLoginPanel.SetActive (true);

			if(GameAttribute.GetMe().isMute)
		{
			
			soundOffButton_gamelogin.SetActive(false);
			soundOnButton_gamelogin.SetActive (true);
		}
		else{
			
			soundOffButton_gamelogin.SetActive (true);
			soundOnButton_gamelogin.SetActive(false);
			
		}

		gameLoginPanel.transform.FindChild ("TopLeftPanel/Score").GetComponent<UILabel> ().text = PlayerData.GetMe().TotleScore.ToString("#,###");
		
		PlayerDataItem item=PlayerData.GetMe ().GetPlayerDataItem ("3");
		
		// Without a record for item "3", the label shows 0.
		if (item != null) {
					gameLoginPanel.transform.FindChild ("TopLeftPanel/longzhu").GetComponent<UILabel> ().text = item.count.ToString();
				} else {
						gameLoginPanel.transform.FindChild ("TopLeftPanel/longzhu").GetComponent<UILabel> ().text = "0";
				}	

		
		PlayerData.GetMe ().SaveMe.SavePlayerData ();
	}
	//EncouragementPanel
	public void EncouragementPanelCloseButton()
	{
	}
	//GameTask
	public void GameTaskCloseButton()
	{
		showGameLogin ();
		
		gameTaskPanel.SetActive (false);
	}
	//GameSetting
	public void GameSettingCloseButton()
	{
		SetTempPanelActive ();
		
		gameSetting.SetActive (false);
	}
	public void SetTempPanelActive()
	{
		
		// Unity's bool conversion is false for null and for destroyed objects, so this does
		// nothing before the first HideAllPanel.
		if(tempPanel)
		{
			
			tempPanel.SetActive(true);
		}
	}
	
	//Challenge
	public void ChallengeCloseButton()
	{
		if(GameAttribute.GetMe().GetAndroidMessage().UnityMessage_ShowAD("10")==false)
		{
			return ;
		}
		showGameLogin ();
		
		challengePanel.SetActive (false);
	}
	
	////Shopping
	public void ShoppingCloseButton()
	{
		// Only hides the shop; this handler shows no other panel.
		shoppingPanel.SetActive (false);
	}
	
	//SoundOnButton
	public void GameSettingSoundOnButton() {
		// Unmutes the camera's own AudioSource and any direct child that has one; foreach over a
		// Transform visits direct children only. Both button pairs then flip to their unmuted
		// state.
		GameAttribute.GetMe ().isMute = false;
		GameRunner.MainCamera.GetComponent<AudioSource>().mute = false;
		foreach (Transform transform in GameRunner.MainCamera.transform) {
			
		if(transform.GetComponent<AudioSource>()!=null)
		{
					transform.GetComponent<AudioSource>().mute = false;
				}
   				}
		
		soundOnButton_gamelogin.SetActive(false);
		soundOnButton_gametask.SetActive(false);
		
		soundOffButton_gamelogin.SetActive(true);
		soundOffButton_gametask.SetActive(true);
		
	}
	
	//SountOffButton
	public void GameSettingSoundOffButton() {
		// Mutes the same sources the On handler unmutes, children first, then flips both button
		// pairs.
		GameAttribute.GetMe ().isMute = true;
		foreach (Transform transform in GameRunner.MainCamera.transform) {
			
			if(transform.GetComponent<AudioSource>()!=null)
			{
				transform.GetComponent<AudioSource>().mute = true;
			}
		}
		GameRunner.MainCamera.GetComponent<AudioSource>().mute = true;
		soundOnButton_gamelogin.SetActive(true);
		soundOnButton_gametask.SetActive(true);
		
		soundOffButton_gamelogin.SetActive(false);
		soundOffButton_gametask.SetActive(false);
	}
	
	//FreeButton
	public void FreeButton(GameObject obj)
	{
		// Hands the free-score amount and the pressed object's name to UnityMessage_Free_ad.
		GameAttribute.GetMe().GetAndroidMessage().UnityMessage_Free_ad(GameAttribute.GetMe().FreeScore,obj.name);
	}

	//PauseHomeButton
	private void SummaryHomeButton()
	{
		
		// If ad "8" is refused, the player stays on the summary.
		if(GameAttribute.GetMe().GetAndroidMessage().UnityMessage_ShowAD("8")==false)
		{
			return ;
		}
		HomeButton ();
	}
	private void HomeButton()
	{

		// A shop visit started by GoShopping only clears isGoShopping and shows the login screen.
		// Any other path also restores the character, unfreezes time, stops the runner, hides all
		// panels and starts ReplayGame.
		if(GameAttribute.GetMe().isGoShopping)
		{
			
			GameAttribute.GetMe().isGoShopping=false;
			
			showGameLogin();
			
			return;
			
		}
		if(GameAttribute.GetMe().isSaniao)
		{
			GameObject.Find("CharacterConfig").GetComponent<CharacterChange>().ChangeElement("niao",PlayerData.GetMe().Name+"_niao-2");
			GameAttribute.GetMe().isSaniao=false;
			GameRunner.clone_chacater.SetActive(true);
			GameRunner.characterController.enabled=true;
			GameRunner.characterController.transform.localScale=new Vector3(1,1,1);
			GameRunner.Fulisa.SetActive(true);
		}
		
		
		GameRunner.MainCamera.GetComponent<Animator>().enabled=false;
		
		CharacterCamera.SetActive (false);
		
		// Undoes the timeScale 0 that Pause sets, when home is chosen from the pause screen.
		Time.timeScale = 1.0F;
		
		GameRunner.player_speed=0f;
		
		GameAttribute.GetMe().isPlaying=false;
		
		HideAllPanel ();
		
		GameAttribute.GetMe().isReplayGame =false;
		
		// ReplayGame starts with isReplayGame false, the opposite of the revive path in
		// CountDownReturnButton.
		RePlay ();
		
		GameRunner.animationManager.animationState =
			new AnimationManager.AnimationHandle(GameRunner.animationManager.Stand);
		
		GameRunner.playerState = GameRunner.PlayerState.stand;
		
		
		showGameLogin();
		
		float time=UnityEngine.Random.Range(0.5f ,1.5f);
		
		// Collider back to its standing shape, with the same values the revive path uses.
		GameRunner.characterController.center=new Vector3(0f, 0.58f, 0f);      
		GameRunner.characterController.radius=0.35f;   
		GameRunner.characterController.height=1.14f; 
		

	}
	
	public void gameExitCancelButton()
	{
		
		// Cancelling exit returns to the task panel in pause mode, which PaseHome hid.
		GameTaskPanelShow (true, true);
		
		gameExitPanel.SetActive (false);
	}
	
	public void gameExitButton()
	{
		HomeButton ();
		
	}


	
	//GamePasePanel
	private void PaseHome()
	{
		// Hides the pause screen and asks for exit confirmation; gameExitButton then goes home and
		// gameExitCancelButton comes back.
		if(GameAttribute.GetMe().GetAndroidMessage().UnityMessage_ShowAD("2")==false)
		{
			return ;
		}
		gameTaskPanel.SetActive (false);
		gameExitPanel.SetActive (true);
		
	}
	//ShoppingPanel
	private void ShoppingHomeButton()
	{
		if(GameAttribute.GetMe().GetAndroidMessage().UnityMessage_ShowAD("11")==false)
		{
			return ;
		}
		// HomeButton skips its own HideAllPanel when isGoShopping is set, so the shop is hidden
		// here first.
		HideAllPanel ();

		HomeButton ();
		
	}

	/// <summary>
	/// Upgrades the item the info panel shows by one level at its ItemUpgread price for that step,
	/// up to level 6. An item with no record gets one at level 1 first. Too few points open the
	/// message box, as BuyItem does.
	/// </summary>
	private void ShoppingItemUpgradeBigButton()
	{
		Item item = InternalBuyItem.Temp_Item;
		int level = PlayerData.GetMe ().GetItemLevel (item.ItemID);
		int money = ItemUpgreadManager.GetMe ().GetUpgreadMoney (item.ItemID, level);
		// A price of 0 ends the method with nothing changed.
		if (money == 0) {
			return;
		}
		if (PlayerData.GetMe ().TotleScore < money) {
			messageBoxPanel.SetActive (true);
			return;
		}
		PlayerData.GetMe ().AddItemToPlayerData ((ITEMID)int.Parse (item.ItemID), 0);
		// Math.Max treats a stored level 0 as 1: level 0 becomes 2, level 3 becomes 4.
		PlayerData.GetMe ().GetPlayerDataItem (item.ItemID).Level = System.Math.Max (level, 1) + 1;
		PlayerData.GetMe ().TotleScore -= money;
		// Both the score field and ConsumCore are updated, as in the revive path.
		PlayerData.GetMe ().ConsumCore (money);
		PlayerData.GetMe ().SaveMe.SavePlayerData ();
		// The rows show the new balance and the next prices.
		InitShoppingPanel ();
	}
	
	//BreakRecordPanel
	public void BreakRecordPanelShow()
	{
		// Shows the record screen with the character rendered by CharacterCamera into the
		// rectangle between the panel's TopLeft and BottomRight markers.
		SoundManager.GetMe ().PlayEatCore ("BreakRecord",false);
		
		breakRecordPanel.SetActive (true);
		
		line.SetActive(true);
		CharacterCamera.SetActive(true);
		CharacterCamera.transform.localPosition=new Vector3(0,0.8f,-3);
		CharacterCamera.GetComponent<UIViewport>().topLeft = breakRecordPanel.transform.FindChild("Center/background/TopLeft").transform;
		CharacterCamera.GetComponent<UIViewport>().bottomRight = breakRecordPanel.transform.FindChild("Center/background/BottomRight").transform;
		
		breakRecordPanel.transform.FindChild ("Top/distance").GetComponent<UILabel> ().text = PlayerData.GetMe ().distance.ToString ();
		
		
		// Unity names instantiated copies with a "(Clone)" suffix, so the model is found by the
		// player's Name plus that suffix; Find returns null if no such object exists.
		GameObject go=GameObject.Find ("CharacterInit/chacater/" + PlayerData.GetMe ().Name + "(Clone)");
		go.transform.localRotation=Quaternion.Euler(7,-150,0);
		go.transform.localPosition=new Vector3(0,-0.5f,0.5f);
		Animation anim = go.GetComponent<Animation>();
		
		anim.Play("gaoxing");
		anim["gaoxing"].wrapMode = WrapMode.Loop;
		anim["gaoxing"].speed = 1f;



		
		
		
	} 

	public void CloseBreakRecordPanel()
	{
		line.SetActive (false);
		CharacterCamera.SetActive (false);
		breakRecordPanel.SetActive (false);

		
		// Closing the record screen always goes on to the summary.
		SummaryShow ();
	}
	
	public void PlaySummaryAnimation()
	{
		
		// Clears HitCar and isSaniao, turns the character to 100 degrees yaw and loops its stand
		// animation.
		GameAttribute.GetMe().HitCar=false;
		GameAttribute.GetMe().isSaniao=false;

		
		
		GameObject go=GameObject.Find ("CharacterInit/chacater/" + PlayerData.GetMe ().Name + "(Clone)");
		Debug.Log("PlayerData.GetMe().Name="+PlayerData.GetMe().Name);
		
		go.transform.localRotation=Quaternion.Euler(0,100,0);
		Animation anim = go.GetComponent<Animation>();
		
		anim.Play("stand");
		anim["stand"].wrapMode = WrapMode.Loop;
		
	} 
	
	public void SummaryShow()
	{

		// With ad "3" refused, the summary does not open.
		if(GameAttribute.GetMe().GetAndroidMessage().UnityMessage_ShowAD("3")==false)
		{
			return ;
		}
		
		CharacterCamera.SetActive (true);
		
		GameObject appraisalGrid = summaryPanel.transform.FindChild ("Center/Scroll View/Grid").gameObject;
		
		UpdataTopBang (appraisalGrid);
		
		PlaySummaryAnimation ();
		
		float time = UnityEngine.Random.Range(0.5f ,1.0f);
		
		summaryPanel.SetActive (true);

		CharacterCamera.transform.localPosition=new Vector3(0,0.56f,-2);
		CharacterCamera.GetComponent<UIViewport>().topLeft = summaryPanel.transform.FindChild("Center/background/TopLeft").transform;
		CharacterCamera.GetComponent<UIViewport>().bottomRight = summaryPanel.transform.FindChild("Center/background/BottomRight").transform;
		
		// The labels start at the values from before this run: TotleScore minus Score, and
		// distance minus Score * 8, which undoes the addition CountDownDelay makes. Example: Score
		// 40 and distance 1320 start the experience label at 1000.
		summaryPanel.transform.FindChild ("Center/gold/score").GetComponent<UILabel> ().text = (PlayerData.GetMe().TotleScore-PlayerData.GetMe().Score).ToString("#,###");
		summaryPanel.transform.FindChild ("Center/addscore").GetComponent<UILabel> ().text = "0";
		summaryPanel.transform.FindChild ("Center/experienceLabel").GetComponent<UILabel> ().text = (PlayerData.GetMe().distance-PlayerData.GetMe().Score*8 ).ToString("#,###");
		// AddExperience then counts the three labels up to their final values.
		StartCoroutine (AddExperience ());
	}
	
	/// <summary>
	/// Counts the summary labels up every 0.1 s of scaled time. Larger remainders move in bigger
	/// steps: above 500 by 100, above 50 by 50, above 30 by 10, above 20 by 3, above 10 by 2, and
	/// otherwise by 1.
	/// </summary>
	public IEnumerator AddExperience()
	{
		UILabel experience=summaryPanel.transform.FindChild("Center/experienceLabel").GetComponent<UILabel>();
		UILabel score=summaryPanel.transform.FindChild("Center/gold/score").GetComponent<UILabel>();
		UILabel addscore=summaryPanel.transform.FindChild("Center/addscore").GetComponent<UILabel>();
		
		int i=1;
		
		int tempScore=PlayerData.GetMe().Score;
		int tempExperience=PlayerData.GetMe().distance-PlayerData.GetMe().Score*8;
		
		int tempTotleScore=PlayerData.GetMe().TotleScore-PlayerData.GetMe().Score;
		
		
		// The shown count is Score - tempScore + 1. No step takes the remainder from above 1
		// straight to 0, so the last pass runs with tempScore 1 and shows exactly Score, with
		// experience at distance and gold at TotleScore. A Score of 0 skips the loop and leaves
		// SummaryShow's labels.
		while (tempScore>0) {
			
			
			yield return	new WaitForSeconds(0.1f);
			
			experience.text=(tempExperience+(i*8)).ToString("#,###");
			
			score.text=(tempTotleScore+i).ToString("#,###");
			
			addscore.text=i.ToString("#,###");
			
			
			// Example for Score 25: the added label shows 1, 4, 7, 9, 11, 13, 15, then 17 up to 25
			// by ones.
			if(tempScore>500)
			{
				tempScore=tempScore-100;
				
				i=i+100;
			}
			
			else if(tempScore>50)
			{
				tempScore=tempScore-50;
				
				i=i+50;
			}
			
			else if(tempScore>30)
			{
				tempScore=tempScore-10;
				
				i=i+10;
			}
			
			else if(tempScore>20)
			{
				tempScore=tempScore-3;
				
				i=i+3;
			}
			else if(tempScore>10)
			{
				tempScore=tempScore-2;
				
				i=i+2;
			}
			
			else if(tempScore>0)
			{
				tempScore=tempScore-1;
				
				i=i+1;
			}
			
			
		}
	}


	
	//GamePausePanel
	private void GamePauseReturnButton()
	{
		
		// Resume: hides the pause screen, shows the main panel and starts the countdown that
		// restores Time.timeScale.
		gameTaskPanel.SetActive (false);
		
		mainPanel.SetActive (true);
		
		StartCoroutine (CountDown (3));
	}
	//SummaryPanel
	private void SummaryReturnButton()
	{
		
		
		
		if(GameAttribute.GetMe().GetAndroidMessage().UnityMessage_ShowAD("4")==false)
		{

			return ;
		}
		if(CharacterCamera.gameObject.activeSelf)
		{
			CharacterCamera.SetActive(false);
		}
		if(GameAttribute.GetMe().isSaniao)
		{
			GameObject.Find("CharacterConfig").GetComponent<CharacterChange>().ChangeElement("niao",PlayerData.GetMe().Name+"_niao-2");
			GameAttribute.GetMe().isSaniao=false;
			GameRunner.clone_chacater.SetActive(true);
			GameRunner.characterController.enabled=true;
			GameRunner.characterController.transform.localScale=new Vector3(1,1,1);
			GameRunner.Fulisa.SetActive(true);
		}

		summaryPanel.SetActive (false);
		
		mainPanel.SetActive (true);
		GameAttribute.GetMe().isPlaying=false;
		// RePlayAndBegin starts GameRunner's coroutine; PlayButton then asks for ad "5", and if
		// that returns false, the Play coroutine never runs.
		RePlayAndBegin ();
		PlayButton ();
		
		
	}
	public void CountDownReturnButton()
	{
		// A revive costs 300: with 299 the message box opens and nothing else changes; with 300
		// the run resumes and the score drops to 0.
		if(PlayerData.GetMe().TotleScore<300){
			messageBoxPanel.SetActive(true);
		}else{
		// isRelive true makes CountDownDelay, still filling its ring, skip the end-of-run steps
		// when it finishes.
		GameAttribute.GetMe().isRelive=true;
		
		countDownPanel.SetActive (false);


		mainPanel.SetActive (true);
		
		// Unlike HomeButton, the revive resumes at speed 10 in the run state, with isReplayGame
		// true.
		GameRunner.player_speed=10f;
		
		GameAttribute.GetMe().isReplayGame =true;
		
		RePlay ();
		
		GameRunner.animationManager.animationState =
			new AnimationManager.AnimationHandle(GameRunner.animationManager.Run);
		
		GameRunner.playerState = GameRunner.PlayerState.run;
		GameRunner.characterController.center=new Vector3(0f, 0.58f, 0f);      
		GameRunner.characterController.radius=0.35f;   
		GameRunner.characterController.height=1.14f; 
		
		PlayerData.GetMe().TotleScore-=300;
		PlayerData.GetMe().ConsumCore(300);
			
		}
	}
	public void SetMessageSpriteShow()
	{
		
		PlayerDataItem item=PlayerData.GetMe().GetPlayerDataItem("3");
		// && binds tighter than ||, so the challenge badge shows when AwardDay differs from
		// dayCount, or when at least 7 of item "3" are held and isLongzhuAward is 0. A missing
		// record can only pass the first test.
		if(PlayerData.GetMe().AwardDay!=PlayerData.GetMe().dayCount || (item != null && item.count>=7) && PlayerData.GetMe().isLongzhuAward==0)
		{
			
			gameLoginPanel.transform.FindChild ("TopRightPanel/ChallengeMessage").gameObject.SetActive (true);
			
		}else{
			gameLoginPanel.transform.FindChild ("TopRightPanel/ChallengeMessage").gameObject.SetActive (false);
		}
		if (PlayerData.GetMe().temp_level!=PlayerData.GetMe ().level) {
			gameLoginPanel.transform.FindChild ("TopRightPanel/TaskMessage").gameObject.SetActive (true);
			
		}
		else{
			gameLoginPanel.transform.FindChild ("TopRightPanel/TaskMessage").gameObject.SetActive (false);
		}
		
	}

	public void ShowCountDownPanel()
	{
		// Clears isRelive before the ring starts, so only a revive pressed during this countdown
		// counts.
		GameAttribute.GetMe().isRelive = false;
		HideAllPanel();
		StartCoroutine(CountDownDelay(3));
	}
	public IEnumerator CountDownDelay(int count) {
		countDownPanel.SetActive (true);
		UISprite sprite = countDownPanel.transform.FindChild ("Center/roll").GetComponent<UISprite>();
		sprite.fillAmount = 0;
		// The ring fills by 0.01 per frame, so the player has around a hundred frames to revive.
		while(true)
		{
			if(sprite.fillAmount == 1)
				break;
			sprite.fillAmount += 0.01f;
			yield return 0;
		}
		if(!GameAttribute.GetMe().isRelive)
		{
			// Adds Score * 8 to distance and saves before the record check; a score of 40 adds
			// 320.
			PlayerData.GetMe().distance = PlayerData.GetMe().distance + PlayerData.GetMe().Score * 8;
			PlayerData.GetMe().SaveMe.SavePlayerData();
			
			PlayerDataItem item =  PlayerData.GetMe().GetPlayerDataItem(((int)ITEMID.GIFTBOX).ToString());
			if(item != null)
			{
				if(item.count>0)
				{
					//倒计时动画结束，让开宝箱主线阻止按钮终止，开完宝箱显示创建记录面板
					if(PlayerData.GetMe().level >= 31){
						// Levels 31 and up get the big capsule box.
						GameAttribute.GetMe().isBigCapsule = true;
					}
					GameAttribute.GetMe().isCountDown = true;
					openBoxPanel.SetActive(true);
					openBoxPanel.transform.FindChild("OpenPanel").gameObject.SetActive(true);
					openBoxPanel.transform.FindChild("OpenItemPanel").gameObject.SetActive(false);
				}
				else
				{
					// A tie counts as a record: TotleDistance 1200 and distance 1200 open the
					// record panel.
					if (PlayerData.GetMe().TotleDistance <= PlayerData.GetMe().distance) {
						BreakRecordPanelShow ();
					} else {
						SummaryShow ();
					}
				}
			}
			else
			{
				if (PlayerData.GetMe().TotleDistance <= PlayerData.GetMe().distance) {
					BreakRecordPanelShow ();
				} else {
					SummaryShow ();
				}
			}
			if(messageBoxPanel.activeSelf){
				messageBoxPanel.SetActive(false);
			}
			// The countdown panel is hidden here only on this path; a revive hides it itself.
			countDownPanel.SetActive (false);
		}
	}

	private void BackGround()
	{
		
	}
	
	/// <summary>
	/// Counts 3, 2, 1 on the main panel by frames, not seconds, because Time.timeScale is still 0
	/// from the pause. It then restores the time scale, speed 10 and isPlaying.
	/// </summary>
	public IEnumerator CountDown(int count) {
		mainPanelCountDown.gameObject.SetActive (true);
		
		float time=3;
		while (true) {
			if(time==3 || time==2 || time==1)
			{
				SoundManager.GetMe().PlayEatCore("CountDown",false);
				mainPanelCountDown.text = time.ToString();
			}
			
			// At 0.02 per frame, the count takes 150 frames from 3 to 0.
			time -= 0.02f;
			
			// Rounding through a two-decimal string removes float drift, so time hits exactly 2, 1
			// and 0. Without it, the equality tests could be missed and the loop, which ends only
			// at exactly 0, would keep running.
			time =float.Parse(time.ToString("0.00"));
			
			if (time == 0)
				break;
			
			yield return 0;
		}
		
		
		
		Time.timeScale=1f;
		
		mainPanelCountDown.gameObject.SetActive (false);
		
		GameRunner.player_speed=10f;
		
		GameAttribute.GetMe().isPlaying=true;
		
		GameAttribute.GetMe().gameComplied = true ;
	}
	
	private void RePlay()
	{
		// The coroutine is started on this component, so disabling this object stops it.
		StartCoroutine (UnityEngine.GameObject.Find ("GameRunner").GetComponent <GameRunner>().ReplayGame());
		
		
	}
	
	private void RePlayAndBegin()
	{
		
		StartCoroutine (UnityEngine.GameObject.Find ("GameRunner").GetComponent <GameRunner>().ReplayGameAndBegin());
		
	}
	
	//////////character
	public void LoadCharacterCustom()
	{
		
		// Hides all panels and shows the character camera; the fetched character is only logged.
		HideAllPanel ();
		
		CharacterCamera.SetActive (true);
		
		ChacaterItem chacater = ChacaterConfig.GetMe ().GetChacater ();

		Debug.Log("chacater.player_id="+chacater.player_id);

	}
	
	public void CharacterHomeButton()
	{
		float time=UnityEngine.Random.Range(0.5f ,1.5f);
		
	
		// Hides the panels and the character camera, then returns to the login screen.
		HideAllPanel ();
		
		CharacterCamera.SetActive (false);
		
		showGameLogin ();
	}
	
	//////////character
	
	
}
