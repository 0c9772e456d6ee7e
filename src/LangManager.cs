namespace Library {
	using System.Windows.Forms;
	using System.Xml;

	/// <summary>
	/// Moves a control's strings to and from an XmlElement: its Text in the Text attribute, each
	/// named child control in the child element of that name, and a CtrlStringTable's entries in
	/// child elements &lt;Key Text="value" /&gt;.
	/// </summary>
	public static class LangManager {
		/// <summary>
		/// Writes the control's strings into e, the language template.
		/// </summary>
		public static void PushControl(XmlElement e, Control ctrl) {
			e.SetAttribute("Text", ctrl.Text);
			var table = ctrl as CtrlStringTable;
			if (table != null) {
				foreach (var key in table.Table.Keys) {
					Child(e, key).SetAttribute("Text", table.Table[key]);
				}
			}
			foreach (Control child in ctrl.Controls) {
				if (child.Name.Length > 0) {
					PushControl(Child(e, child.Name), child);
				}
			}
		}

		/// <summary>
		/// Reads the control's strings from e. What e lacks keeps its default.
		/// </summary>
		public static void PullControl(XmlElement e, Control ctrl) {
			if (e.HasAttribute("Text")) {
				ctrl.Text = e.GetAttribute("Text");
			}
			var table = ctrl as CtrlStringTable;
			if (table != null) {
				foreach (XmlNode node in e.ChildNodes) {
					var elm = node as XmlElement;
					if (elm != null && elm.HasAttribute("Text")) {
						table.Table[elm.Name] = elm.GetAttribute("Text");
					}
				}
			}
			foreach (Control child in ctrl.Controls) {
				if (child.Name.Length > 0 && e[child.Name] != null) {
					PullControl(e[child.Name], child);
				}
			}
		}

		//名前の子要素を返す、無ければ作る
		private static XmlElement Child(XmlElement e, string name) {
			var elm = e[name];
			if (elm == null) {
				elm = (XmlElement)e.AppendChild(e.OwnerDocument.CreateElement(name));
			}
			return elm;
		}
	}
}
