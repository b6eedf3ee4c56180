/*
 * Loads character definitions from XML into a dictionary keyed by player name. Each player start
 * tag creates a ChacaterItem. Text inside the child elements is routed by the last opened tag name
 * into the scratch fields. The closing player tag copies every scratch field into that object and
 * stores it, so the values only reach the object once its player element closes.
 */
using System.Xml;
using Mono.Xml;
using System.Collections.Generic;
namespace Mono.Xml
{
	internal class ChacaterConfigHandler : SmallXmlParser.IContentHandler {
		public string player_id;
		public int player_money;
		public string player_locked;
		public string player_name;
		public string player_body;
		public string player_cudges;
		public string player_hand;
		public string player_head;
		public string player_pants;
		public string player_shoes;
		public string player_tail;
		public ChacaterItem chacater;
		/// <summary>
		/// Keyed by player_name, not player_id. A second player with the same name makes Add throw
		/// ArgumentException.
		/// </summary>
		public Dictionary<string,ChacaterItem>Chacater_Dictionary=new Dictionary<string, ChacaterItem>();
		string tempName;
		public void OnStartParsing (SmallXmlParser parser)
		{
			
			
		}
		public void OnEndParsing (SmallXmlParser parser)
		{
			
		}
		
		public void OnStartElement(string name,SmallXmlParser.IAttrList attrs)
		{
			if(name=="player")
			{
				chacater=new ChacaterItem();
			}
			tempName=name;
		}
		public  void OnEndElement(string name)
		{
			// The scratch fields are not reset between players. A player with no player_hand
			// element, for example, takes the value left by the previous player.
			if(name=="player")
			{
				chacater.player_id=player_id;
				chacater.player_money=player_money;
				chacater.player_locked=player_locked;
				chacater.player_name=player_name;
				chacater.player_body=player_body;
				chacater.player_cudges=player_cudges;
				chacater.player_hand=player_hand;
				chacater.player_head=player_head;
				chacater.player_pants=player_pants;
				chacater.player_shoes=player_shoes;
				chacater.player_tail=player_tail;
				Chacater_Dictionary.Add(player_name,chacater);
			}
		}
		public  void OnChars(string s)
		{
			if(tempName=="player_id")
			{
				player_id =s;
			}
			if(tempName=="player_money")
			{
				// On non-numeric text, TryParse stores 0 rather than keeping the earlier value.
				int.TryParse(s,out player_money);
			}
			if(tempName=="player_locked")
			{
				player_locked=s;
			}
			if(tempName=="player_name")
			{
				player_name=s;
			}
			if(tempName=="player_body")
			{
				player_body=s;
			}
			if(tempName=="player_cudges")
			{
				player_cudges=s;
			}
			if(tempName=="player_hand")
			{
				player_hand=s;
			}
			if(tempName=="player_head")
			{
				player_head=s;
			}
			if(tempName=="player_pants")
			{
				player_pants=s;
			}
			if(tempName=="player_shoes")
			{
				player_shoes=s;
			}
			if(tempName=="player_tail")
			{
				player_tail=s;
			}
			
		}
		public  void OnIgnorableWhitespace(string s) {}
		public  void OnProcessingInstruction(string name, string text) {}
	}
}
