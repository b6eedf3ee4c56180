/*
 * Builds a list of login award entries from XML. Each item start tag creates a LoginAwardItem, and
 * the item_id and item_count text fill the scratch fields. The closing tag copies those fields
 * into the object and appends it, so Item_Dictionary is a list kept in document order.
 */
using System.Xml;
using Mono.Xml;
using System.Collections.Generic;
namespace Mono.Xml
{
	internal class AwardItemHandler : SmallXmlParser.IContentHandler {
		public string ItemID;
		public int count;
		public LoginAwardItem item;
		public List<LoginAwardItem> Item_Dictionary=new List<LoginAwardItem >();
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
				item=new LoginAwardItem();
			}
			tempName=name;
		}
		public  void OnEndElement(string name)
		{
			if(name=="item")
			{
				item.ItemId=ItemID;
				item.ItemCount=count;
				Item_Dictionary.Add(item);
			}
		}
		public  void OnChars(string s)
		{
			if(tempName=="item_id")
			{
				ItemID =s;
			}
			if(tempName=="item_count")
			{
				// TryParse writes 0 when it fails, so a count text such as "x" gives the item a
				// count of 0.
				int.TryParse(s,out count);
			}
			
		}
		public  void OnIgnorableWhitespace(string s) {}
		public  void OnProcessingInstruction(string name, string text) {}
	}
}
