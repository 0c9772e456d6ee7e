namespace Library {
	using System.Windows.Forms;

	/// <summary>
	/// A hidden control that carries a StringTable on a form, so the strings travel with it.
	/// </summary>
	public class CtrlStringTable : Control {
		public StringTable Table { get; set; }
	}
}
