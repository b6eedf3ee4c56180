// Stand-in for Mono's Mono.Xml.SmallXmlParser, the small SAX-style parser: it reports a document's
// elements, text and whitespace to a content handler, handing the parsing itself to
// System.Xml.XmlReader.
using System.IO;
using System.Xml;

namespace Mono.Xml
{
	public class SmallXmlParser
	{
		public interface IContentHandler
		{
			void OnStartParsing(SmallXmlParser parser);
			void OnEndParsing(SmallXmlParser parser);
			void OnStartElement(string name, IAttrList attrs);
			void OnEndElement(string name);
			void OnProcessingInstruction(string name, string text);
			void OnChars(string text);
			void OnIgnorableWhitespace(string text);
		}

		public interface IAttrList { }

		class NoAttributes : IAttrList { }

		public void Parse(TextReader input, IContentHandler handler)
		{
			XmlReaderSettings settings = new XmlReaderSettings { IgnoreComments = true, DtdProcessing = DtdProcessing.Ignore };
			// Every element gets the same empty attribute list in this stub, unlike Mono's parser,
			// which hands each element's own attributes to OnStartElement.
			IAttrList attributes = new NoAttributes();
			handler.OnStartParsing(this);
			using (XmlReader reader = XmlReader.Create(input, settings))
				while (reader.Read())
					switch (reader.NodeType)
					{
						case XmlNodeType.Element:
							string name = reader.Name;
							bool empty = reader.IsEmptyElement;
							handler.OnStartElement(name, attributes);
							if (empty) handler.OnEndElement(name);
							break;
						case XmlNodeType.EndElement:
							handler.OnEndElement(reader.Name);
							break;
						case XmlNodeType.Text:
						case XmlNodeType.CDATA:
							handler.OnChars(reader.Value);
							break;
						case XmlNodeType.Whitespace:
						case XmlNodeType.SignificantWhitespace:
							handler.OnIgnorableWhitespace(reader.Value);
							break;
						case XmlNodeType.ProcessingInstruction:
						case XmlNodeType.XmlDeclaration:
							handler.OnProcessingInstruction(reader.Name, reader.Value);
							break;
					}
			handler.OnEndParsing(this);
		}
	}
}
