/*
 * Restores saved player data from XML. Every text value is first run through
 * PlayerData.GetMe().Decrypt and then stored or parsed as an int. Scalar elements such as name,
 * level and score set public fields directly. Repeated groups (item, task, top_rank,
 * TopBangRank_Score, chacater_locked) follow the same pattern: the start tag creates an object,
 * child text fills scratch fields, and the closing tag copies those fields in and appends the
 * object to its list.
 */
using System.Xml;
using Mono.Xml;
using System.Collections.Generic;
namespace Mono.Xml
{
	internal class PlayerDataHandler : SmallXmlParser.IContentHandler
	{
		public string Name;
		public string Id;
		public int level;
		public int Score;
		public int TotleScore;
		public int TotleDistance;
		public int NoAd;
		public int isLongzhuAward;
		public int AwardDay;
		public PlayerDataItem item;
		public PlayerDataTask task;
		public TopRank topRank;
		public TopBangRank topBangRank;
		public ChacaterLocked chacaterLocked;
		public List<PlayerDataItem> item_list=new List<PlayerDataItem>();
		public List<PlayerDataTask> task_list = new List<PlayerDataTask  >();
		public List<ChacaterLocked> chacater_locked_list =new List<ChacaterLocked>();
		public List<TopRank> topRank_list = new List<TopRank>();
		public List<TopBangRank> topBangRank_list = new List<TopBangRank>();
		public string id;
		public string locked;

		public void OnStartParsing (SmallXmlParser parser)
		{
			
			
		}
		public void OnEndParsing (SmallXmlParser parser)
		{

		}
		/// <summary>
		/// Stays 0 unless a Tutorial element is present. If its decrypted text does not parse,
		/// TryParse also leaves 0.
		/// </summary>
		public  int isTutorial = 0;
		public string item_id;
		public int item_level;
		public int item_count;
		public int rank_id;
		public int rank_best;
		public int TopBangRank_Score;
		public string task_id;
		public int task_state;
		public int taskCompliedNumber;
		public int dayCount;
		public string dateTime;
		string tempName;
		/// <summary>
		/// Each recognized start tag replaces the current object of its kind, so only the innermost
		/// open group receives values at its end.
		/// </summary>
		public void OnStartElement(string name,SmallXmlParser.IAttrList attrs)
		{
			if(name=="item")
			{
				item =new PlayerDataItem();
			}
			if(name=="task")
			{
				task =new PlayerDataTask();
			}
			if(name=="top_rank")
			{
				topRank=new TopRank();
			}
			// TopBangRank_Score is both the wrapper and the value element. One tag creates the
			// object, its own text sets the score, and its close stores it.
			if(name=="TopBangRank_Score")
			{
				topBangRank=new TopBangRank();
			}
			if(name=="chacater_locked")
			{
				chacaterLocked=new ChacaterLocked();
			}
			tempName=name;
		}
		public  void OnEndElement(string name)
		{
			if(name=="item")
			{
				item.ItemId=item_id;
				item.Level=item_level;
				item.count=item_count;
				item_list.Add(item);
			}
			if(name=="task")
			{
				task.TaskId=task_id;
				// The parsed int is cast straight to TASKSTATE. For example, 2 becomes whatever
				// member has value 2, and values with no member are kept as plain numbers.
				task.TaskState=(TASKSTATE)task_state;
				task.TaskCompliedNumber=taskCompliedNumber;
				task_list.Add(task);
			}

			if(name=="top_rank")
			{
				topRank.rank_id=rank_id;
				topRank.rank_best=rank_best;
				topRank_list.Add(topRank);
			}
			if(name=="TopBangRank_Score")
			{
				topBangRank.TopBangRank_Score=TopBangRank_Score;
				topBangRank_list.Add(topBangRank);
			}
			if(name=="chacater_locked")
			{
				// Takes the id and locked values parsed most recently, which are normally those
				// inside this chacater_locked element.
				chacaterLocked.player_id=id;
				chacaterLocked.player_locked=locked;
				chacater_locked_list.Add(chacaterLocked);
			}
			// Clearing the tag name stops text that follows a closing tag from being decrypted
			// into the last field.
			tempName=string.Empty;
		}
		public  void OnChars(string s)
		{
			if (tempName=="name")
			{
				// Decrypt runs before any parsing, so numeric fields are parsed from the decrypted
				// text, not the stored text.
				Name =PlayerData.GetMe().Decrypt(s);
			}
			if (tempName=="id")
			{
				// An id element also sets the lowercase id below. An id inside chacater_locked
				// therefore overwrites Id too, and the last id in the document wins.
				Id=PlayerData.GetMe().Decrypt(s);
			}
			if (tempName=="NoAd")
			{
				// Numeric fields become 0 when the decrypted text is not a valid int.
				int.TryParse( PlayerData.GetMe().Decrypt(s),out NoAd);
			}
			if (tempName=="level")
			{
				int.TryParse( PlayerData.GetMe().Decrypt(s),out level);
			}
			if (tempName=="score")
			{
				int.TryParse( PlayerData.GetMe().Decrypt(s),out Score);
			}
			if (tempName=="AwardDay")
			{
				int.TryParse( PlayerData.GetMe().Decrypt(s),out AwardDay);
			}
			if (tempName=="totle_score")
			{
				int.TryParse( PlayerData.GetMe().Decrypt(s),out TotleScore);
			}
			if (tempName=="totle_distance")
			{
				int.TryParse( PlayerData.GetMe().Decrypt(s),out TotleDistance);
			}
			if (tempName=="item_id")
			{
				item_id =PlayerData.GetMe().Decrypt(s);
			}
			if (tempName=="item_level")
			{
				int.TryParse(PlayerData.GetMe().Decrypt(s),out item_level);
			}
			if (tempName=="item_count")
			{
				int.TryParse( PlayerData.GetMe().Decrypt(s),out item_count);
			}
			if (tempName=="task_id")
			{
				task_id=PlayerData.GetMe().Decrypt(s);
			}
			if (tempName=="task_state")
			{
				int.TryParse(PlayerData.GetMe().Decrypt(s),out task_state);
			}
			if (tempName=="task_complied_number")
			{
				int.TryParse(PlayerData.GetMe().Decrypt(s),out taskCompliedNumber);
			}
			if (tempName=="day_count")
			{
				int.TryParse(PlayerData.GetMe().Decrypt(s),out dayCount);
			}
			if (tempName=="LongzhuAward")
			{
				int.TryParse(PlayerData.GetMe().Decrypt(s),out isLongzhuAward);
			}
			
			if (tempName=="day_time")
			{
				// Kept as the decrypted string; no date parsing happens here.
				dateTime=PlayerData.GetMe().Decrypt(s) ;
			}
			if (tempName=="rank_id")
			{
				int.TryParse(PlayerData.GetMe().Decrypt(s),out rank_id);
			}
			if (tempName=="rank_best")
			{
				int.TryParse(PlayerData.GetMe().Decrypt(s),out rank_best);
			}
			if (tempName=="TopBangRank_Score")
			{
				int.TryParse(PlayerData.GetMe().Decrypt(s),out TopBangRank_Score);
			}
			if(tempName=="id")
			{
				// Shares the tag name with Id above. This copy is the one read when a
				// chacater_locked element closes.
				id = PlayerData.GetMe().Decrypt(s);
			}
			if(tempName=="locked")
			{
				locked = PlayerData.GetMe().Decrypt(s);
			}
			if (tempName=="Tutorial")
			{
				int.TryParse(PlayerData.GetMe().Decrypt(s),out isTutorial);
			}
		}
		public  void OnIgnorableWhitespace(string s) {}
		public  void OnProcessingInstruction(string name, string text) {}
	}
}
