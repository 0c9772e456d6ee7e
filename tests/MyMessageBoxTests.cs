/*
 * Tests MyMessageBox.Show through a real dialog. A Windows Forms timer polls for the open
 * FormMessageBox, runs assertions on it and clicks a named button so that Show can return. The
 * tests check the caption, the labels and order of the buttons, the accept and cancel buttons, and
 * layout sizes scaled by grow. They also check the room given to icons and the splitting of lines.
 * A failure inside the tick is captured and rethrown only after Show has returned.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Library;
using Xunit;

// Mono's Windows Forms wants one dialog at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
	public class MyMessageBoxTests {
		/// <summary>
		/// Starts a timer, then show; once the box is open, check reads it and the button named
		/// press is clicked. Returns what show returned.
		/// </summary>
		internal static DialogResult Drive(Func<DialogResult> show, string press, Action<FormMessageBox> check) {
			ExceptionDispatchInfo error = null;
			// A Windows Forms timer ticks on the UI thread while Show waits, so the handler can
			// use the form directly.
			var timer = new Timer { Interval = 50 };
			timer.Tick += (sender, args) => {
				var form = Application.OpenForms.OfType<FormMessageBox>().FirstOrDefault();
				// Ticks that come before the box is visible do nothing, and the timer keeps
				// polling every 50 ms.
				if (form == null || !form.Visible) {
					return;
				}
				// Stopping first keeps a slow check or the click from running this handler again.
				timer.Stop();
				try {
					check(form);
					((Button)form.Controls[press]).PerformClick();
				} catch (Exception ex) {
					// Capture keeps the original stack trace. Closing the form lets Show return,
					// so Drive can rethrow instead of waiting forever.
					error = ExceptionDispatchInfo.Capture(ex);
					form.Close();
				}
			};
			timer.Start();
			var result = show();
			timer.Dispose();
			if (error != null) {
				error.Throw();
			}
			return result;
		}

		internal static string[] Labels(Form form) {
			// Sorting by TabIndex gives the buttons in row order.
			return form.Controls.OfType<Button>().OrderBy(b => b.TabIndex).Select(b => b.Name + "=" + b.Text).ToArray();
		}

		[Fact]
		public void ShowReturnsTheResultOfThePressedButton() {
			var result = Drive(() => MyMessageBox.Show(null as Form, "one\r\ntwo", "Title", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question), "PushNo", form => {
				Assert.Equal("Title", form.Text);
				Assert.Equal(new[] {"PushYes=Yes", "PushNo=No", "PushCancel=Cancel"}, Labels(form));
				// With YesNoCancel, Yes answers Enter and Cancel answers Escape.
				Assert.Equal("PushYes", ((Button)form.AcceptButton).Name);
				Assert.Equal("PushCancel", ((Button)form.CancelButton).Name);
			});
			Assert.Equal(DialogResult.No, result);
		}

		[Fact]
		public void GrowScalesFontSizeAndButtons() {
			// Only indexes 1 and 2 are filled, one for each grow value.
			var font = new float[3];
			for (var g = 1; g <= 2; g++) {
				Drive(() => MyMessageBox.Show(null as Form, "x", "", MessageBoxButtons.OK, MessageBoxIcon.None, g), "PushOK", form => {
					font[g] = form.Font.SizeInPoints;
					// gaps of 12 above, between and below the line; a short line leaves the width to
					// the button and its gaps of 16
					Assert.Equal(new Size(107 * g, 36 * g + form.Font.Height + 23 * g), form.ClientSize);
					// With g = 2 the button is 150 by 46 at x = 32, and 70 above the bottom edge.
					// The client width is 214, which is 2 × (16 + 75 + 16).
					Assert.Equal(new Rectangle(16 * g, form.ClientSize.Height - 35 * g, 75 * g, 23 * g), form.Controls["PushOK"].Bounds);
				});
			}
			// The font size must double, to three decimal places.
			Assert.Equal(font[1] * 2, font[2], 3);
		}

		/// <summary>
		/// The last case expects AbortRetryIgnore to show a single OK button and no cancel button.
		/// </summary>
		[Theory]
		[InlineData(MessageBoxButtons.OKCancel, "PushOK=OK PushCancel=Cancel", "PushCancel", "PushCancel", DialogResult.Cancel)]
		[InlineData(MessageBoxButtons.YesNo, "PushYes=Yes PushNo=No", "PushNo", "PushYes", DialogResult.Yes)]
		[InlineData(MessageBoxButtons.RetryCancel, "PushRetry=Retry PushCancel=Cancel", "PushCancel", "PushRetry", DialogResult.Retry)]
		[InlineData(MessageBoxButtons.AbortRetryIgnore, "PushOK=OK", null, "PushOK", DialogResult.OK)]
		public void ButtonsFollowTheButtonSet(MessageBoxButtons buttons, string labels, string cancel, string press, DialogResult expected) {
			var result = Drive(() => MyMessageBox.Show(null as Form, "x", "", buttons, MessageBoxIcon.None), press, form => {
				var row = form.Controls.OfType<Button>().OrderBy(b => b.TabIndex).ToArray();
				Assert.Equal(labels, string.Join(" ", Labels(form)));
				// the first button is the accept button
				Assert.Same(row[0], form.AcceptButton);
				Assert.Equal(cancel, (form.CancelButton as Button)?.Name);
				// centered in a row, 75 wide with gaps of 16
				var left = (form.ClientSize.Width - (row.Length * 91 - 16)) / 2;
				Assert.Equal(row.Select((b, i) => left + i * 91), row.Select(b => b.Left));
				Assert.All(row, b => Assert.Equal(row[0].Top, b.Top));
			});
			Assert.Equal(expected, result);
		}

		[Theory]
		[InlineData(MessageBoxIcon.Hand, true)]
		[InlineData(MessageBoxIcon.Question, true)]
		[InlineData(MessageBoxIcon.Exclamation, true)]
		[InlineData(MessageBoxIcon.Asterisk, true)]
		[InlineData(MessageBoxIcon.None, false)]
		public void OnlyTheFourIconsTakeSpace(MessageBoxIcon icon, bool space) {
			Drive(() => MyMessageBox.Show(null as Form, "x", "", MessageBoxButtons.OK, icon), "PushOK", form => {
				// An icon reserves 32 in height. Without one, the block is one line of text high.
				// The height sums the gap of 12, the block, 12, the 23 button and 12.
				var block = space ? 32 : form.Font.Height;
				Assert.Equal(12 + block + 12 + 23 + 12, form.ClientSize.Height);
			});
		}

		/// <summary>
		/// The empty line between two CR LF pairs counts, so "a\r\n\r\nb" gives three lines.
		/// </summary>
		[Theory]
		[InlineData("a\nb", 2)]
		[InlineData("a\r\n\r\nb", 3)]
		public void CrLfAndLfSplitLines(string text, int lines) {
			Drive(() => MyMessageBox.Show(null as Form, text, "", MessageBoxButtons.OK, MessageBoxIcon.None), "PushOK", form => {
				Assert.Equal(12 + lines * form.Font.Height + 12 + 23 + 12, form.ClientSize.Height);
			});
		}

		[Fact]
		public void EmptyCaptionIsKeptAsASpace() {
			Drive(() => MyMessageBox.Show(null as Form, "x", "", MessageBoxButtons.OK, MessageBoxIcon.None), "PushOK", form => {
				// An empty caption is shown as a single space.
				Assert.Equal(" ", form.Text);
			});
		}
	}
}
