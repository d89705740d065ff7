/*
 * Builds XML element trees: each call creates an element of the given name in doc, appends it
 * under parent and returns the new node, optionally with its text set.
 */
using System.Xml;

namespace BRIRIBEX.Trac.Forms
{
	public static class XmlHelper
	{
		//--------------------------------------------------------------
		public static XmlNode AppendChild( XmlDocument doc, XmlNode parent, string name )
		{
			return parent.AppendChild( doc.CreateElement( name ) );
		}
		//--------------------------------------------------------------
		public static XmlNode AppendChild( XmlDocument doc, XmlNode parent, string name, string value )
		{
			var node = AppendChild( doc, parent, name );
			node.InnerText = value;
			return node;
		}
	}
}
