/*
 * Checks both directions of the language element. Show takes button labels from a TableMess child
 * of the element it is given. A newly made FormMessageBox writes its default labels into an empty
 * element.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Library;
using Xunit;

namespace Tests {
	public class LangManagerTests {
		[Fact]
		public void ShowTakesButtonLabelsFromTheElement() {
			var doc = new XmlDocument();
			doc.LoadXml("<Lang><TableMess><PushYes Text=\"Ja\" /><PushCancel Text=\"Abbrechen\" /></TableMess></Lang>");
			var result = MyMessageBoxTests.Drive(() => MyMessageBox.Show(null as Form, "x", "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.None, 1.0F, doc.DocumentElement), "PushYes", form => {
				// PushNo has no element under TableMess, so it keeps its default label.
				Assert.Equal(new[] {"PushYes=Ja", "PushNo=No", "PushCancel=Abbrechen"}, MyMessageBoxTests.Labels(form));
			});
			Assert.Equal(DialogResult.Yes, result);
		}

		[Fact]
		public void NewFormPushesItsLabelsIntoTheElement() {
			var doc = new XmlDocument();
			doc.LoadXml("<Lang />");
			using (new FormMessageBox(doc.DocumentElement)) {
			}
			// The elements are compared in their order under TableMess, so the order in which the
			// form writes them matters.
			var entries = doc.DocumentElement["TableMess"].ChildNodes.Cast<XmlElement>().Select(elm => elm.Name + "=" + elm.GetAttribute("Text"));
			Assert.Equal(new[] {"PushCancel=Cancel", "PushNo=No", "PushOK=OK", "PushRetry=Retry", "PushYes=Yes"}, entries);
		}
	}
}
