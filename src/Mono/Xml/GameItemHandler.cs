/*
 * Loads item definitions from XML into a dictionary keyed by item id. The item start tag creates
 * an Item, and child text fills the scratch fields by tag name. The closing item tag copies id,
 * name, sprite, description and money into that Item before storing it.
 */
using UnityEngine;
using Mono.Xml;
using System.Collections.Generic;

namespace Mono.Xml
{
	internal class GameItemHandler : SmallXmlParser.IContentHandler {
		public string ItemName ;
		public string ItemID;
		public string ItemSprite;
		public string ItemDescription;
		
		public int item_money;
		public Item item;
		
		public Dictionary<string,Item>Item_Dictionary=new Dictionary<string, Item>();
		string tempName;
		public void OnStartParsing (SmallXmlParser parser)
		{
			
			
		}
		public void OnEndParsing (SmallXmlParser parser)
		{
			
		}
		
		public void OnStartElement(string name,SmallXmlParser.IAttrList attrs)
		{
			if(name=="item")
			{
				item=new Item();
			}
			tempName=name;
		}
		public  void OnEndElement(string name)
		{
			if(name=="item")
			{
				item.ItemID=ItemID;
				item.ItemName=ItemName;
				item.ItemSprite=ItemSprite;
				item.ItemDescription=ItemDescription;
				item.item_money=item_money;
			
				// The key is the parsed item_id. A duplicate id throws ArgumentException. If no
				// item_id text has been seen yet, ItemID is null and Add throws
				// ArgumentNullException.
				Item_Dictionary.Add(item.ItemID,item);
			}
		}
		public  void OnChars(string s)
		{
			if(tempName=="item_id")
			{
				ItemID =s;
			}
			if(tempName=="item_name")
			{
				ItemName=s;
			}
			if(tempName=="item_description")
			{
				ItemDescription=s;
			}
			if(tempName=="item_sprite")
			{
				ItemSprite=s;
			}
			if(tempName=="item_money")
			{
				// With text like "50", item_money becomes 50; with non-numeric text, it becomes 0.
				int.TryParse(s,out item_money);
			}
		}
		public  void OnIgnorableWhitespace(string s) {}
		public  void OnProcessingInstruction(string name, string text) {}
	}
}
