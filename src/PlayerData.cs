/*
 * Holds the player's progress in one shared instance and stores it as an XML file in which each
 * value is encrypted and Base64-encoded. LoadPlayerData either reads the file into these fields
 * through a parser handler or sets first-run defaults, then compares the stored start date with
 * today to advance or restart the daily streak. SavePlayerData rebuilds the whole XML text and
 * rewrites the file. Between load and save, gameplay code calls the task methods, which take the
 * first task from GameTaskManager and add progress to the matching PlayerDataTask records, while
 * the rank methods seed and adjust random leaderboard scores from GameRankManager's bands.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System;
using UnityEngine;

public class PlayerData : MonoBehaviour {

	/// <summary>
	/// Shared instance, built once through the private constructor so all five lists start empty;
	/// GetMe hands it out and the task and item code below also reaches state through it.
	/// </summary>
	private static PlayerData playerData = new PlayerData();

	/// <summary>
	/// Assigned in Save.Awake; LoadPlayerData calls it on a day change, so that component must have
	/// woken before such a load.
	/// </summary>
	public Save SaveMe;

	/// <summary>
	/// Static, so it lives outside the instance; it is written as the Tutorial element and read
	/// back in LoadFileToClass.
	/// </summary>
	public static int isTutorial = 1;

	/// <summary>
	/// Save deletes and recreates this file, and LoadPlayerData uses whether it exists to tell a
	/// returning player from a new one.
	/// </summary>
	public string userDataFile = Application.persistentDataPath+"/PlayerData_JH_1.xml";

	public ItemType Item_Type;

	public string Id = string.Empty;

	public List<PlayerDataItem> item_list;
	public List<PlayerDataTask> task_list;
	public List<ChacaterLocked> chacater_locked_list;
	public List<TopRank> topRank_list;
	public List<TopBangRank> topBangRank_list;

	public bool isNewPlayer = false;

	public int OpenBoxIndex;
	public int RandomOpenBoxIndex;

	/// <summary>
	/// Rebuilt from scratch by SaveDataToXML on each save, then written out by Save.
	/// </summary>
	public StringBuilder xmlStr = null;

	public string Name = string.Empty;
	public string Sex;
	public int Score;
	public int ScoreMultiple;
	public int NoAd;
	public int level = 1;
	public int multiple = 1;
	public int AddStar = 0;
	public int experience = 0;
	public int distance = 0;
	public int SpeedDistance;
	public int temp_distance = 0;
	public int TotleDistance = 0;
	/// <summary>
	/// Seconds of play, summed from frame deltas in AddTaskExperience and reset to 0 on load;
	/// RUN_TIME tasks read it.
	/// </summary>
	public float time = 0;
	/// <summary>
	/// Length of the current daily streak; LoadPlayerData compares it with the days elapsed since
	/// dateTime.
	/// </summary>
	public int dayCount = 1;
	public int AwardDay;
	public int temp_level = 1;
	public int TotleScore = 0;
	/// <summary>
	/// Start of the streak as "M/D/YYYY 00:00:00"; it is parsed with the invariant culture, which
	/// reads month first, matching how it is written.
	/// </summary>
	public string dateTime = string.Empty;
	public bool IsAwardItem = false;
	public int isLongzhuAward = 0;

	private PlayerData(){
		item_list = new List<PlayerDataItem>();
		task_list = new List<PlayerDataTask>();
		chacater_locked_list = new List<ChacaterLocked>();
		topRank_list = new List<TopRank>();
		topBangRank_list = new List<TopBangRank>();
	}
	
	public static PlayerData GetMe()
	{	
		return playerData;
	}

	public int Longzhu_count{
		get{
			// Returns the count of the first item whose id equals LONGZHU's numeric enum value as
			// text, or 0 when the player has none.
			foreach(PlayerDataItem it in PlayerData.GetMe().item_list)
			{
				if(it.ItemId == ((int)ITEMID.LONGZHU).ToString())
				{
					return it.count;
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// 初始化排名
	/// </summary>
	public void ReSetTopRank(){
		// Rebuilds one TopRank per configured rank, from the highest id down to 1, each with a
		// best score drawn from that rank's begin..end range inclusive; the +1 is needed because
		// the integer Random.Range excludes its maximum. Example: begin 100, end 200 gives any
		// value from 100 to 200.
		topRank_list.Clear ();
		for(int i=GameRankManager.GetMe ().GameRank_List.Count;i>=1;i--){
			TopRank tempTR = new TopRank ();
			Rank tempR = GameRankManager.GetMe ().GetRank (i);
			tempTR.rank_id = i;
			tempTR.rank_best = UnityEngine.Random.Range (tempR.rank_best_begin, tempR.rank_best_end+1);
			topRank_list.Add (tempTR);
		}
	}

	/// <summary>
	/// 初始化人排名
	/// </summary>
	public void RandomTopBang(){
		// Walks rank ids from the last down to 1 and adds random leaderboard scores. The rank with
		// rank_id 1 gets no entries; others get 1..rank_person_count. The first rank walked draws
		// from 0 to its rank_best, later ones from the previous rank's best up to their own.
		// Example: ranks 3 and 2 with bests 100 and 300 give scores in 0..100, then 100..300.
		// ReSetTopRank must run first, as GetTopRank returns null for an unknown id.
		topBangRank_list.Clear ();
		int max_rg_best = 0;
		for(int i=topRank_list.Count;i>=1;i--){
			Rank tempR = GameRankManager.GetMe ().GetRank (i);
			TopRank tempTR = GetTopRank (i);
			int rand_count=0;
			if(tempR.rank_id==1){
				rand_count = 0;
			}else{
				rand_count = UnityEngine.Random.Range (1, tempR.rank_person_count + 1);
			}
			for(int j=0;j<rand_count;j++){
				TopBangRank tempRB = new TopBangRank ();
				if(max_rg_best==0){
					tempRB.TopBangRank_Score = UnityEngine.Random.Range (0,tempTR.rank_best+1);
				}else{
					tempRB.TopBangRank_Score = UnityEngine.Random.Range (max_rg_best,tempTR.rank_best+1);
				}
				topBangRank_list.Add (tempRB);
			}
			max_rg_best = tempTR.rank_best;
		}
	}

	/// <summary>
	/// 调整排名
	/// </summary>
	public void UpdataTopBang(){

		// For each leaderboard score and each rank id from 1 up, checks whether the score lies in
		// that rank's band: for id 1, above rank 2's best; for the last id, from 0 up to its own
		// best; otherwise from rank i+1's best up to rank i's best. Inside a band, a roll of
		// 1..100 below rank_day_adjust_odds raises the score. Odds 30 succeed on rolls 1 to 29.
		// GetTopRank(2) is used for id 1, so at least two ranks must exist.
		foreach(TopBangRank it in topBangRank_list){
			for(int i=1;i<=topRank_list.Count;i++){
				if(i==1){
					if (it.TopBangRank_Score > GetTopRank (2).rank_best) {
						int odds = UnityEngine.Random.Range (1, 101);
						if (odds < GameRankManager.GetMe ().GetRank (i).rank_day_adjust_odds) {
							// The raise is 1 up to, but not including, score times
							// rank_day_adjust_best over 100. Example: score 200 and adjust 10 give
							// a limit of 20, so the score gains 1 to 19.
							int away_score = UnityEngine.Random.Range (1, it.TopBangRank_Score * GameRankManager.GetMe ().GetRank (i).rank_day_adjust_best / 100);
							it.TopBangRank_Score += away_score;
						}
					}
				}else if(i==topRank_list.Count){
					if (it.TopBangRank_Score >= 0 && it.TopBangRank_Score < GetTopRank (topRank_list.Count).rank_best) {
						int odds = UnityEngine.Random.Range (1, 101);
						if (odds < GameRankManager.GetMe ().GetRank (i).rank_day_adjust_odds) {
							int away_score = UnityEngine.Random.Range (1, it.TopBangRank_Score * GameRankManager.GetMe ().GetRank (i).rank_day_adjust_best / 100);
							it.TopBangRank_Score += away_score;
						}
					}
				}else{
					if (it.TopBangRank_Score >= GetTopRank (i + 1).rank_best && it.TopBangRank_Score < GetTopRank (i).rank_best) {
						int odds = UnityEngine.Random.Range (1, 101);
						if (odds < GameRankManager.GetMe ().GetRank (i).rank_day_adjust_odds) {
							int away_score = UnityEngine.Random.Range (1, it.TopBangRank_Score * GameRankManager.GetMe ().GetRank (i).rank_day_adjust_best / 100);
							it.TopBangRank_Score += away_score;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// 得到玩家排名信息
	/// </summary>
	/// <returns>The top rank.</returns>
	/// <param name="id">Identifier.</param>
	public TopRank GetTopRank(int id){
		// Linear search by id; returns null when no rank has that id.
		foreach (TopRank it in topRank_list) {
			if(it.rank_id==id){
				return it;
			}
		}
		return null;
	}

	public IEnumerator LoadPlayerData()
	{
		// Runs as a coroutine but does all its work before its single yield at the end.
		FileInfo file = new FileInfo(userDataFile);
		Debug.Log (userDataFile);
		OpenBoxIndex = 0;
		// Integer Random.Range excludes the maximum, so this picks 2, 3, 4 or 5.
		RandomOpenBoxIndex = UnityEngine.Random.Range (2, 6);
		if (file.Exists)
		{
            Debug.Log("userDataFile=" + userDataFile);
            LoadFileToClass(userDataFile);
            System.DateTime d1 = System.DateTime.Parse(dateTime, System.Globalization.CultureInfo.InvariantCulture);
            System.DateTime d2 = System.DateTime.Now;
            // Whole days since the streak start, plus one, so a load on the start day itself gives
            // 1.
            int day = (d2 - d1).Days + 1;
            // Example: a start date three days ago gives day 4; with dayCount 3 this is the next
            // consecutive day, so the streak grows to 4, the daily award is re-armed and the
            // LONGZHU count and award flag reset. If day equals dayCount, nothing changes and
            // nothing is saved.
            if (day - dayCount == 1)
            {
                dayCount += 1;
                IsAwardItem = true;
                isLongzhuAward = 0;
                if (GetPlayerDataItem(((int)ITEMID.LONGZHU).ToString()) != null) {
                    GetPlayerDataItem(((int)ITEMID.LONGZHU).ToString()).count = 0;
                }
                // Save.SavePlayerData writes the file before it returns, so the resets above reach
                // the file now.
                SaveMe.SavePlayerData();
            }
            else if (day - dayCount > 1)
            {
                // A gap of more than one day restarts the streak from today's midnight with
                // dayCount 1 and applies the same daily resets as above.
                System.DateTime temp_date = System.DateTime.Now;
                dateTime = temp_date.Month.ToString() + "/" + temp_date.Day.ToString() + "/" + temp_date.Year.ToString() + " 00:00:00";
                dayCount = 1;
                IsAwardItem = true;
                isLongzhuAward = 0;
                if (GetPlayerDataItem(((int)ITEMID.LONGZHU).ToString()) != null) {
                    GetPlayerDataItem(((int)ITEMID.LONGZHU).ToString()).count = 0;
                }
                SaveMe.SavePlayerData();
            }
		}
		else
		{
			// New player: defaults are set in memory only; nothing is written until the next save.
			isNewPlayer = true;
			System.DateTime temp_date = System.DateTime.Now;
			dateTime = temp_date.Month.ToString () + "/" + temp_date.Day.ToString () + "/" + temp_date.Year.ToString () + " 00:00:00";
			IsAwardItem = true;
			level = 1;
			TotleScore = 500;
			NoAd = 0;
			temp_level = level;
			ScoreMultiple = 8;
			// Fills the character lock list from the character config, as no file exists to supply
			// it.
			InitChacaterList ();
			isLongzhuAward = 0;
			if (GetPlayerDataItem (((int)ITEMID.LONGZHU).ToString ()) != null) {
				GetPlayerDataItem (((int)ITEMID.LONGZHU).ToString ()).count = 0;
			}
		}
		yield return 0;
	}

	/// <summary>
	/// 初始化角色列表
	/// </summary>
	public void InitChacaterList(){
		// Appends one entry per configured character, copying its id and locked flag; the list is
		// not cleared first, so a second call adds duplicates.
		foreach (var item in ChacaterConfig.GetMe().Chacater_Dictionary.Values)
		{
			ChacaterLocked tempCA = new ChacaterLocked ();
			tempCA.player_id = item.player_id;
			tempCA.player_locked = item.player_locked;
			chacater_locked_list.Add (tempCA);
		}
	}

	public void SavePlayerData()
	{
		// Keeps TotleDistance as the best single-run distance before the file is rewritten.
		if (distance > TotleDistance) {
			TotleDistance = distance;
		}
		this.Save ();
	}

	private void Save()
	{
		// FileInfo.Delete does nothing when the file is absent, so the first save also works.
		FileInfo file = new FileInfo(userDataFile);
        file.Delete();
		SaveDataToXML();
		CreatXMLFile(file, xmlStr.ToString());
	}

	private void SaveDataToXML()    
	{
		// Each value goes through Encrypt, and Base64 uses only letters, digits, '+', '/' and '=',
		// so no XML escaping is needed.
		xmlStr = new StringBuilder();
		xmlStr.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n"); 
		xmlStr.Append("<player_info>\n");
		xmlStr.Append("<name>"+Encrypt(Name)+"</name>\n");
		xmlStr.Append("<id>"+Encrypt(Id)+"</id>\n");
		xmlStr.Append("<NoAd>"+Encrypt(NoAd.ToString())+"</NoAd>\n");  
		xmlStr.Append("<level>"+Encrypt(level.ToString())+"</level>\n");
		xmlStr.Append("<score>"+Encrypt(Score.ToString())+"</score>\n"); 
		xmlStr.Append("<AwardDay>"+Encrypt(AwardDay.ToString())+"</AwardDay>\n");
		xmlStr.Append("<totle_score>"+Encrypt(TotleScore.ToString())+"</totle_score>\n");
		xmlStr.Append("<totle_distance>"+Encrypt(TotleDistance.ToString())+"</totle_distance>\n");
		xmlStr.Append("<day_count>"+Encrypt(dayCount.ToString())+"</day_count>\n");
		xmlStr.Append("<day_time>"+Encrypt(dateTime.ToString())+"</day_time>\n");
		xmlStr.Append("<Tutorial>"+Encrypt(PlayerData.isTutorial.ToString())+"</Tutorial>\n");
		xmlStr.Append("<LongzhuAward>"+Encrypt(isLongzhuAward.ToString())+"</LongzhuAward>\n");
		foreach(ChacaterLocked chacaterLocked in chacater_locked_list){
			xmlStr.Append("<chacater_locked>\n");
			xmlStr.Append("<id>"+Encrypt(chacaterLocked.player_id.ToString())+"</id>\n");
			xmlStr.Append("<locked>"+Encrypt(chacaterLocked.player_locked.ToString())+"</locked>\n");
			xmlStr.Append("</chacater_locked>\n");
		}
		foreach(PlayerDataItem playDataItem in item_list){
			xmlStr.Append("<item>\n");
			xmlStr.Append("<item_id>"+Encrypt(playDataItem.ItemId.ToString())+"</item_id>\n");
			xmlStr.Append("<item_level>"+Encrypt(playDataItem.Level.ToString())+"</item_level>\n");
			xmlStr.Append("<item_count>"+Encrypt(playDataItem.count.ToString())+"</item_count>\n");
			xmlStr.Append("</item>\n");
		}
		foreach(PlayerDataTask playerDataTack in task_list){
			xmlStr.Append("<task>\n");
			xmlStr.Append("<task_id>"+Encrypt(playerDataTack.TaskId.ToString())+"</task_id>\n");
			xmlStr.Append("<task_complied_number>"+Encrypt(playerDataTack.TaskCompliedNumber.ToString())+"</task_complied_number>\n");
			// Task state is stored as its integer enum value.
			xmlStr.Append("<task_state>"+Encrypt(((int)playerDataTack.TaskState).ToString())+"</task_state>\n");
			xmlStr.Append("</task>\n");
		}

		foreach(TopRank tempTR in topRank_list){
			xmlStr.Append("<top_rank>\n");
			xmlStr.Append("<rank_id>"+Encrypt(tempTR.rank_id.ToString())+"</rank_id>\n");
			xmlStr.Append("<rank_best>"+Encrypt(tempTR.rank_best.ToString())+"</rank_best>\n");
			xmlStr.Append("</top_rank>\n");
		}
		// All leaderboard scores share one wrapper element, unlike the other lists, which wrap
		// each record.
		xmlStr.Append("<top_bang_rank>\n");
		foreach(TopBangRank tempRB in topBangRank_list){
			xmlStr.Append("<TopBangRank_Score>"+Encrypt(tempRB.TopBangRank_Score.ToString())+"</TopBangRank_Score>\n");
		}
		xmlStr.Append("</top_bang_rank>\n");
		xmlStr.Append("</player_info>"); 
	}
	
	private void CreatXMLFile(FileInfo file ,string s)
	{
		// CreateText creates a new file, or overwrites one, as UTF-8 text; Close flushes it.
		StreamWriter writer = file.CreateText();
		writer.Write(s);
		writer.Close();
	}
	
	public void LoadFileToClass(string filePath)
	{
		// SmallXmlParser feeds the file to PlayerDataHandler, and the fields below are then copied
		// from the handler.
		Mono.Xml.SmallXmlParser parser = new Mono.Xml.SmallXmlParser();
		TextReader textreader = File.OpenText(filePath);
		Mono.Xml.PlayerDataHandler handler = new Mono.Xml.PlayerDataHandler();
		parser.Parse(textreader, handler);
		textreader.Close();

		Name = handler.Name;
		Debug.Log (Name);
		Id = handler.Id;
		level = handler.level;
		// Per-run values restart regardless of the file: Score, AddStar, temp_distance and time at
		// 0 and ScoreMultiple at 8. Score is written on save but not read back here.
		Score = 0;
		PlayerData.isTutorial = handler.isTutorial;
		AddStar = 0;
		temp_distance = 0;
		ScoreMultiple = 8;
		temp_level = level;
		TotleScore = handler.TotleScore;
		TotleDistance = handler.TotleDistance;
		NoAd = handler.NoAd;
		time = 0;
		isLongzhuAward = handler.isLongzhuAward;
		AwardDay = handler.AwardDay;
		// Each list is replaced by the handler's list, not merged, so items added before the load
		// are dropped.
		item_list = handler.item_list;
		chacater_locked_list = handler.chacater_locked_list;
		task_list = handler.task_list;
		topRank_list = handler.topRank_list;
		topBangRank_list = handler.topBangRank_list;
		dayCount = handler.dayCount;
		dateTime = handler.dateTime;
	}

	/// <summary>
	/// 获得玩家当前道具的等级
	/// </summary>
	/// <returns>The item level.</returns>
	/// <param name="itemid">Itemid.</param>
	public int GetItemLevel(string itemid){
		// Returns 0 when the player does not own the item.
		foreach (PlayerDataItem it in item_list) {
			if(it.ItemId==itemid){
				return it.Level;
			}
		}
		return 0;
	}

	/// <summary>
	/// 获取或者增加玩家道具
	/// </summary>
	/// <param name="itemid">Itemid.</param>
	/// <param name="count">Count.</param>
	public void  AddItemToPlayerData(ITEMID itemid,int count){
		// Adds count to the existing record for this id; otherwise it creates a level-1 record
		// holding count. It works on the shared instance's list, and a negative count lowers the
		// total.
		bool isExsit = false;
		PlayerDataItem tempPDI = new PlayerDataItem ();
		foreach (PlayerDataItem it in PlayerData.GetMe().item_list) {
			if(it.ItemId==((int)itemid).ToString()){
				tempPDI = it;
				isExsit = true;
				break;
			}
		}
		if (isExsit) {
			tempPDI.count += count;
		} else {
			tempPDI.count += count;
			tempPDI.Level = 1;
			tempPDI.ItemId = ((int)itemid).ToString();
			PlayerData.GetMe().item_list.Add(tempPDI);
		}
	}

	/// <summary>
	/// 根据id获取玩家道具
	/// </summary>
	/// <returns>The player data item.</returns>
	/// <param name="id">Identifier.</param>
	public PlayerDataItem GetPlayerDataItem(string id){
		// Linear search by id string; returns null when the player has no such item.
		foreach (PlayerDataItem it in item_list) {
			if(it.ItemId==id){
				return it;
			}
		}
		return null;
	}

	/// <summary>
	/// 根据id玩家任务
	/// </summary>
	/// <returns>The player data task.</returns>
	/// <param name="id">Identifier.</param>
	public PlayerDataTask GetPlayerDataTask(string id){
		// Linear search by task id; returns null when no record matches.
		foreach (PlayerDataTask it in task_list) {
			if(it.TaskId == id){
				return it;
			}
		}
		return null;
	}
	
	/// <summary>
	/// 根据玩家动作，道具，改变玩家任务数量
	/// </summary>
	/// <param name="item_id">Item identifier.</param>
	/// <param name="isItemOver">Is item over.</param>
	public void SetPlayerTaskItemNumber(ITEMID item_id,string isItemOver){
		// Adds one to each child task of the current first task that this pickup or item use
		// fulfils. Every child task that reaches an increment needs a PlayerDataTask with its ID,
		// as the lookup result is used without a null check.
		Task task = GameTaskManager.GetMe ().GetFirstTask ();

		string itemid = ((int)item_id).ToString ();

		foreach (ChildTask childTask in task.ChildTask_List) {
			TASKTYPE type = (TASKTYPE)childTask.Type;
			PlayerDataTask playerDataTask = GetPlayerDataTask(childTask.ID);
			 if(type == TASKTYPE.COLLECT_CORE) {
				if(childTask.UseItemId!="0"){
					// Enum.Parse accepts either a numeric string or a member name for UseItemId.
					ITEMID useItem = (ITEMID)System.Enum.Parse(typeof(ITEMID),childTask.UseItemId);
					switch(useItem){
					case ITEMID.GUN:
						// Counts a GUN-conditioned pickup only while the active Item_Type includes
						// the gun.
						if(Item_Type== ItemType.CLOUDANDGUN ||Item_Type== ItemType.CLOUDANDGUNANDXIE ||Item_Type== ItemType.CLOUDANDMOTORANDGUN ||Item_Type== ItemType.CLOUDANDMOTORANDGUNANDXIE ||Item_Type== ItemType.GUN ||Item_Type== ItemType.GUNANDMOTOR ||Item_Type== ItemType.GUNANDMOTORANDXIE ||Item_Type== ItemType.GUNANDXIE){
							playerDataTask.TaskCompliedNumber ++;
						}
						break;
					case ITEMID.CLOUD:
						if(Item_Type== ItemType.CLOUDANDGUN ||Item_Type== ItemType.CLOUDANDGUNANDXIE ||Item_Type== ItemType.CLOUDANDMOTORANDGUN ||Item_Type== ItemType.CLOUDANDMOTORANDGUNANDXIE ||Item_Type== ItemType.CLOUDE ||Item_Type== ItemType.CLOUDEANDXIE ||Item_Type== ItemType.CLOUDANDMOTOR ||Item_Type== ItemType.CLOUDANDMOTORANDXIE){
							playerDataTask.TaskCompliedNumber ++;
						}
						break;
					case ITEMID.X2:
						// X2 counts while the multiplier is not 1, and X5 while AddStar is not 0.
						if(GetMe().multiple!=1){
							playerDataTask.TaskCompliedNumber ++;
						}
						break;
					case ITEMID.X5:
						if(GetMe().AddStar!=0){
							playerDataTask.TaskCompliedNumber ++;
						}
						break;
					}
				}else if(itemid == childTask.ItemID) {
					// With no use-item condition, the collected id must equal the task's ItemID.
					playerDataTask.TaskCompliedNumber ++;
				}
			} else if(type == TASKTYPE.COLLECT_CORE_CENTER) {
				// Counts only while the player is in the center position.
				if(GameRunner.playerPostionState==GameRunner.PlayerPostionState.Center){
					playerDataTask.TaskCompliedNumber ++;
					Debug.Log("type == TASKTYPE.COLLECT_CORE_CENTER");
				}
			} else if(type == TASKTYPE.COLLECT_ITEM) {
					// ItemID "0" means any of the listed pickups counts; otherwise the ids must
					// match.
					if(childTask.ItemID == "0"){
					if(item_id == ITEMID.GUN || item_id == ITEMID.XIE || item_id == ITEMID.X2 || item_id == ITEMID.BIG_JINBI || item_id == ITEMID.JIAONANG || item_id == ITEMID.ACCELERATE || item_id == ITEMID.CLOUD || item_id == ITEMID.LONGZHU || item_id == ITEMID.SPRING){
						playerDataTask.TaskCompliedNumber ++;
					}
					}else if(itemid == childTask.ItemID) {
						playerDataTask.TaskCompliedNumber ++;
				}
			} else if(type == TASKTYPE.USE_ITEM_NUMBER_ALL) {
				// Counts the use of any of the GUN, MOTOR or XIE items.
				if(item_id == ITEMID.GUN || item_id == ITEMID.MOTOR || item_id == ITEMID.XIE){
					playerDataTask.TaskCompliedNumber ++;
				}
			} else if(type == TASKTYPE.USE_ITEM) {
				// Needs both a matching item id and IsTimeOver equal to the isItemOver text.
				if(((int)item_id).ToString()==childTask.ItemID && childTask.IsTimeOver==isItemOver) {
					playerDataTask.TaskCompliedNumber ++;
				}
			}
		}
	}

	/// <summary>
	/// 改变玩家当前动作的数量
	/// </summary>
	/// <param name="state">State.</param>
	public void SetPlayerTaskItemNumber(PLAYERSTATE state){
		// Each action feeds only its own task type: ROLL, JUMP or COLLICTION.
		Task task = GameTaskManager.GetMe ().GetFirstTask ();
		foreach (ChildTask childTask in task.ChildTask_List) {
			TASKTYPE type = (TASKTYPE)childTask.Type;
			if(type == TASKTYPE.ROLL_NUMBER && state==PLAYERSTATE.ROLL) {
				PlayerDataTask playerDataTask = GetPlayerDataTask(childTask.ID);
				playerDataTask.TaskCompliedNumber ++;
			} else if(type == TASKTYPE.JUMP_NUMBER && state==PLAYERSTATE.JUMP) {
				PlayerDataTask playerDataTask = GetPlayerDataTask(childTask.ID);
				playerDataTask.TaskCompliedNumber ++;
			} else if(type == TASKTYPE.COLLICTION_NUMBER && state==PLAYERSTATE.COLLICTION) {
				PlayerDataTask playerDataTask = GetPlayerDataTask(childTask.ID);
				playerDataTask.TaskCompliedNumber ++;
			}
		}
	}

	/// <summary>
	/// 增加玩家任务进度
	/// </summary>
	/// <param name="number">Number.</param>
	public void AddTaskExperience(int number,bool isScore){
		// time grows on every call, even when number <= 0 and no progress is added.
		time += UnityEngine.Time.deltaTime;
		if(number<=0){
			return;
		}
		Task task = GameTaskManager.GetMe ().GetFirstTask ();
		foreach (ChildTask childTask in task.ChildTask_List) {
			TASKTYPE type = (TASKTYPE)childTask.Type;
			switch(type){
			case TASKTYPE.RUN_EXPERIENCE:
				PlayerDataTask playerDataTask = GetPlayerDataTask(childTask.ID);
				// With a UseItemId, progress counts only while that bonus is active: X2 when
				// multiple is not 1, X5 when AddStar is not 0.
				if(childTask.UseItemId!="0"){
					if(childTask.UseItemId==((int)ITEMID.X2).ToString() && GetMe().multiple!=1){
						Debug.Log("number="+number);
						playerDataTask.TaskCompliedNumber += number;
					}else if(childTask.UseItemId==((int)ITEMID.X5).ToString() && GetMe().AddStar!=0){
						playerDataTask.TaskCompliedNumber += number;
					}
				}else if(childTask.UseItemId == "0") {
					playerDataTask.TaskCompliedNumber += number;
				}
				break;
			case TASKTYPE.BREAK_RECORD_EXPERIENCE:
				PlayerDataTask playerDataTask1 = GetPlayerDataTask(childTask.ID);
				// The run value is distance plus Score times ScoreMultiple, and progress is what it
				// beats the record by. Example: record 1000, target 500, distance 800, Score 100 and
				// multiplier 8 give 1600. That is above 1500, so progress becomes 500; a run value
				// of 1200 gives 200.
				if(distance+Score*ScoreMultiple>TotleDistance+childTask.ItemNumeble){
                    playerDataTask1.TaskCompliedNumber = childTask.ItemNumeble;
                }else if(distance+Score*ScoreMultiple>TotleDistance){
					playerDataTask1.TaskCompliedNumber = distance+Score*ScoreMultiple-TotleDistance;
				}
				break;
			case TASKTYPE.RUN_TIME:
				PlayerDataTask playerDataTask2 = GetPlayerDataTask(childTask.ID);
				// Progress is whole seconds, capped at the target. Example: target 60 with 42.7
				// seconds gives 42.
				if(time>=childTask.ItemNumeble){
					playerDataTask2.TaskCompliedNumber = childTask.ItemNumeble;
				}else{
					playerDataTask2.TaskCompliedNumber = (int)time;
				}
				break;
			case TASKTYPE.COLLECT_EXPERIENCE_NOT_CORE:
				// Skipped when isScore is true, which is how coin pickups call this.
				if(!isScore){
					PlayerDataTask playerDataTask3 = GetPlayerDataTask(childTask.ID);
					playerDataTask3.TaskCompliedNumber += number;
				}
				break;
			case TASKTYPE.COLLECT_EXPERIENCE_NOT_ITEM:
				// Counts only while no item (NONE), multiplier or star bonus is active.
				if(Item_Type==ItemType.NONE && multiple==1 && AddStar==0){
					PlayerDataTask playerDataTask4 = GetPlayerDataTask(childTask.ID);
					playerDataTask4.TaskCompliedNumber += number;
				}
				break;
				
			}
		}
	}
	
	/// <summary>
	/// 玩家消耗金币，更新玩家的任务
	/// </summary>
	/// <param name="number">Number.</param>
	public void ConsumCore(int number){
		// Non-positive amounts add no progress; each CONSUME_CORE child task gains the amount
		// spent.
		if(number<=0){
			return;
		}
		Task task = GameTaskManager.GetMe ().GetFirstTask ();
		foreach (ChildTask childTask in task.ChildTask_List) {
			TASKTYPE type = (TASKTYPE)childTask.Type;
			switch(type){
			case TASKTYPE.CONSUME_CORE:
				PlayerDataTask playerDataTask = GetPlayerDataTask(childTask.ID);
				playerDataTask.TaskCompliedNumber += number;
				break;
			}
		}
	}

	/// <summary>
	/// 玩家购买道具
	/// </summary>
	/// <param name="item_id">Item identifier.</param>
	public void TaskBuyItem(string item_id){
		// Each BUY_ITEM child task whose ItemID equals the bought id gains one.
		Task task = GameTaskManager.GetMe ().GetFirstTask ();
		foreach (ChildTask childTask in task.ChildTask_List) {
			TASKTYPE type = (TASKTYPE)childTask.Type;
			switch(type){
			case TASKTYPE.BUY_ITEM:
				PlayerDataTask playerDataTask = GetPlayerDataTask(childTask.ID);
				if(childTask.ItemID==item_id){
					playerDataTask.TaskCompliedNumber ++;
				}
				break;
			}
		}
	}
	/*data file encryption*/
	public string Encrypt(string toE)
	{
		// Rijndael with its default 128-bit block, ECB mode and PKCS7 padding. A 5-byte value pads
		// to 16 bytes, which is 24 Base64 characters, and a 16-byte value pads to 32 bytes, which
		// is 44 characters. Decrypt builds the key from the same literal, so both must change
		// together or existing files stop reading.
		byte[] keyArray = System.Text.Encoding.UTF8.GetBytes("YOUR_32_BYTE_ENCRYPTION_KEY_HERE");
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		ICryptoTransform cTransform = rDel.CreateEncryptor();
		byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(toE);
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}
	
	public string Decrypt(string toD)
	{
		byte[] keyArray = System.Text.Encoding.UTF8.GetBytes("YOUR_32_BYTE_ENCRYPTION_KEY_HERE");
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		ICryptoTransform cTransform = rDel.CreateDecryptor();
		// Text that is not Base64, or that does not unpad under this key, makes these calls throw.
		byte[] toDecryptArray = Convert.FromBase64String(toD);
		byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
		return System.Text.Encoding.UTF8.GetString(resultArray);
	}
}
