/*
 * Loads per-item upgrade values for six levels from XML, keyed by item id. An item start tag
 * creates an ItemUpgread, text under item_level_1 through item_level_6 is parsed into the Level
 * fields, and the closing item tag copies them in and stores the entry.
 */
using System.Xml;
using Mono.Xml;
using System.Collections.Generic;
namespace Mono.Xml
{
	internal class ItemUpgreadHandler : SmallXmlParser.IContentHandler {
		public string ItemId;
		/// <summary>
		/// The six level values are not cleared between items. A level missing from one item keeps
		/// the number parsed for the previous item.
		/// </summary>
		public int Level_1;
		public int Level_2;
		public int Level_3;
		public int Level_4;
		public int Level_5;
		public int Level_6;
		public  ItemUpgread item;
		public  Dictionary<string,ItemUpgread> Item_Dictionary=new Dictionary<string, ItemUpgread>();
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
				item=new ItemUpgread();
			}
			tempName=name;
		}
		public  void OnEndElement(string name)
		{
			if(name=="item")
			{
				item.ItemId=ItemId;
				item.Level_1=Level_1;
				item.Level_2=Level_2;
				item.Level_3=Level_3;
				item.Level_4=Level_4;
				item.Level_5=Level_5;
				item.Level_6=Level_6;
				// A duplicate item_id throws ArgumentException. No item_id text at all gives a
				// null key, which also throws.
				Item_Dictionary.Add(item.ItemId,item);
				
			}
		}
		public  void OnChars(string s)
		{
			
			if(tempName=="item_id")
			{
				ItemId =s;
			}
			if(tempName=="item_level_1")
			{
				// With text like "120", Level_1 becomes 120; with text that does not parse, it
				// becomes 0.
				int.TryParse(s,out Level_1);
			}
			if(tempName=="item_level_2")
			{
				int.TryParse(s,out Level_2);
			}
			if(tempName=="item_level_3")
			{
				int.TryParse(s,out Level_3);
			}
			if(tempName=="item_level_4")
			{
				int.TryParse(s,out Level_4);
			}
			if(tempName=="item_level_5")
			{
				int.TryParse(s,out Level_5);
			}
			if(tempName=="item_level_6")
			{
				int.TryParse(s,out Level_6);
			}
		}
		public  void OnIgnorableWhitespace(string s) {}
		public  void OnProcessingInstruction(string name, string text) {}
	}
}
