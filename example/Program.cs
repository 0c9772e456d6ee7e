namespace Example {
	using System;
	using System.Globalization;
	using System.Windows.Forms;
	using System.Xml;
	using Library;

	/// <summary>
	/// Shows the box from the command line: text caption buttons icon [grow [language file]].
	/// </summary>
	public class Program {
		[STAThread]
		public static void Main(string[] args) {
			var buttons = (MessageBoxButtons)Enum.Parse(typeof(MessageBoxButtons), args[2]);
			var icon    = (MessageBoxIcon)Enum.Parse(typeof(MessageBoxIcon), args[3]);
			var grow    = args.Length > 4 ? float.Parse(args[4], CultureInfo.InvariantCulture) : 1.0F;
			//言語ファイルがあれば文書要素を渡す
			XmlElement e = null;
			if (args.Length > 5) {
				var doc = new XmlDocument();
				doc.Load(args[5]);
				e = doc.DocumentElement;
			}
			var result = MyMessageBox.Show((Form)null, args[0], args[1], buttons, icon, grow, e);
			Console.WriteLine(result);
		}
	}
}
