// Stand-in for Mono.Xml.SecurityParser from Unity's Mono runtime: reads XML into a SecurityElement tree.
// On .NET, SecurityElement.FromString always answers null, so the XML is read with System.Xml.Linq instead.
using System.Security;
using System.Xml.Linq;

namespace Mono.Xml
{
	public class SecurityParser
	{
		SecurityElement root;

		public void LoadXml(string xml)
		{
			root = Convert(XElement.Parse(xml));
		}

		public SecurityElement ToXml()
		{
			return root;
		}

		/// <summary>SecurityElement keeps text and attribute values escaped; its Text and Attribute getters unescape them.</summary>
		static SecurityElement Convert(XElement x)
		{
			SecurityElement e = new SecurityElement(x.Name.LocalName, x.HasElements ? null : SecurityElement.Escape(x.Value));
			foreach (XAttribute a in x.Attributes())
				e.AddAttribute(a.Name.LocalName, SecurityElement.Escape(a.Value));
			foreach (XElement c in x.Elements())
				e.AddChild(Convert(c));
			return e;
		}
	}
}
