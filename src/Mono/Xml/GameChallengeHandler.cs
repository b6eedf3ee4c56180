/*
 * Reads one challenge definition and its per-day entries from XML. A challenge start tag creates a
 * GameChallenge and each day start tag creates a ChallengeDayItem. The text of the leaf elements
 * lands in scratch fields chosen by the current tag name. Closing tags copy those fields into the
 * matching object: the challenge stays in the challenge field, while each day is added to
 * directory_item.
 */
using System.Xml;
using Mono.Xml;
using System.Collections.Generic;
namespace Mono.Xml
{
	internal class GameChallengeHandler : SmallXmlParser.IContentHandler {
		public string ChallengeName ;
		public string ChallengeID;
		public string ChallengeDescription;
		public string ChallengeItemId;
		public int item_number;
		public int CompliedNumberTask;
		public string RewardItemId;
		public int RewardItemNumber;
		/// <summary>
		/// Only one challenge object is held at a time. A later challenge element replaces it, so
		/// after parsing it holds the last one.
		/// </summary>
		public GameChallenge challenge;
		/// <summary>
		/// Keyed by day_id. A repeated day_id makes Add throw ArgumentException, and a day with no
		/// day_id text before any other day makes it throw on a null key.
		/// </summary>
		public Dictionary<string,ChallengeDayItem> directory_item =new Dictionary<string, ChallengeDayItem>();
		ChallengeDayItem dayitem;
		public string day_id;
		public string day_itemid;
		public int day_item_number;
		string tempName;
		public void OnStartParsing (SmallXmlParser parser)
		{

			
		}
		public void OnEndParsing (SmallXmlParser parser)
		{

		}
		
		public void OnStartElement(string name,SmallXmlParser.IAttrList attrs)
		{
			if(name=="challenge")
			{
				challenge=new GameChallenge();
			}
			if(name=="day")
			{
				dayitem =new ChallengeDayItem();
			}
			tempName=name;
		}
		public  void OnEndElement(string name)
		{
			if(name=="challenge")
			{
				challenge.ChallengeName=ChallengeName;
				challenge.ChallengeID=ChallengeID;
				challenge.ChallengeDescription=ChallengeDescription;
				challenge.ChallengeItemId=ChallengeItemId;
				challenge.CompliedNumberTask=CompliedNumberTask;
				challenge.item_number=item_number;
				challenge.RewardItemId=RewardItemId;
				challenge.RewardItemNumber=RewardItemNumber;
			}
			if(name=="day")
			{
				dayitem.day_id=day_id;
				dayitem.day_itemid=day_itemid;
				dayitem.day_item_number=day_item_number;
				directory_item.Add(dayitem.day_id,dayitem);
			}
			// Clearing the tag name after every closing tag means text that follows a close tag
			// matches no branch in OnChars. That text is then dropped instead of overwriting the
			// last field.
			tempName=string.Empty;
		}
		public  void OnChars(string s)
		{
			if(tempName=="challenge_id")
			{
				ChallengeID =s;
			}
			if(tempName=="challenge_name")
			{
				ChallengeName=s;
			}
			if(tempName=="challenge_description")
			{
				ChallengeDescription=s;
			}
			// Inside a challenge, item_id feeds ChallengeItemId. Day entries use day_itemid
			// instead.
			if(tempName=="item_id")
			{
				ChallengeItemId=s;
			}
			
			if(tempName=="item_number")
			{
				int.TryParse(s,out item_number);
			}
			if(tempName=="reward_item_id")
			{
				RewardItemId=s;
			}
			if(tempName=="reward_item_number")
			{
				int.TryParse(s,out RewardItemNumber);
			}
			if(tempName=="day_id")
			{
				day_id=s;
			}
			if(tempName=="day_itemid")
			{
				day_itemid=s;
			}
			if(tempName=="day_item_number")
			{
				int.TryParse(s,out day_item_number);
			}
		}
		public  void OnIgnorableWhitespace(string s) {}
		public  void OnProcessingInstruction(string name, string text) {}
	}
}
