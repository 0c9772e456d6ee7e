/*
 * Parses an XML string in which each child element of the root becomes one entry, mapping the
 * element name to its Text attribute. The entries can then be read, replaced or listed by key.
 */
namespace Library {
	using System.Collections.Generic;
	using System.Xml;

	/// <summary>
	/// Strings keyed by name, read from &lt;StringTable&gt;&lt;Key Text="value" /&gt;...&lt;/StringTable&gt;.
	/// </summary>
	public class StringTable {
		private Dictionary<string, string> entries = new Dictionary<string, string>();

		public StringTable(string xml) {
			var doc = new XmlDocument();
			doc.LoadXml(xml);
			//子要素1つが1項目
			foreach (XmlNode node in doc.DocumentElement.ChildNodes) {
				var elm = node as XmlElement;
				if (elm != null) {
					// A repeated element name overwrites the earlier entry.
					entries[elm.Name] = elm.GetAttribute("Text");
				}
			}
		}

		public string this[string key] {
			// An unknown key throws KeyNotFoundException. The setter adds the key or replaces its
			// value.
			get { return entries[key]; }
			set { entries[key] = value; }
		}

		public IEnumerable<string> Keys {
			get { return entries.Keys; }
		}
	}
}
