/*
 * Shows a Windows Forms dialog that works like the standard message box, sized from its text, icon
 * and button set, plus static Show entry points for WinForms and WPF callers. Show builds
 * FormMessageBox with a scale factor, can apply LangManager.PullControl, fills the four public
 * fields, then calls ShowDialog. On Load the form measures the text lines, computes its client
 * size from gaps scaled by GrowRate, centers itself and creates buttons whose captions come from
 * TableMess. Paint then draws the icon and the lines that Load stored in text, so the fields must
 * be set before the form is shown.
 */
namespace Library {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;

	//MessageBox.Showに由来する
	public class FormMessageBox : Form {
		/// <summary>
		/// Scale factor for the font, gaps, icon and buttons; only the float constructor assigns
		/// it.
		/// </summary>
		private float GrowRate;
		/// <summary>
		/// Load and Paint read these four fields, so callers assign them between construction and
		/// ShowDialog.
		/// </summary>
		public string TheText;
		public string TheCaption;
		public MessageBoxButtons TheButtons;
		public MessageBoxIcon TheIcon;
		/// <summary>
		/// Lines split from TheText by Load and drawn by Paint; while it is empty nothing is drawn.
		/// </summary>
		private string[] text;

		/// <summary>
		/// デザイナ用変数
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Hidden control whose Table maps a button Name to its caption; InitializeComponent gives
		/// default English captions and a language element may replace them.
		/// </summary>
		private Library.CtrlStringTable TableMess;

		/// <summary>
		/// Builds the designer controls, then passes the element and the form to
		/// LangManager.PushControl; it does not set GrowRate or the message fields.
		/// </summary>
		public FormMessageBox(XmlElement e) {
            // デザイナ必須
			InitializeComponent();
			//言語対応
			//フォント処理は纏めてやるので必要なし（アイコン、文字列）
			Library.LangManager.PushControl(e, this);
		}

		/// <summary>
		/// The font is scaled here so every later Font.Height already includes the factor, e.g. a 9
		/// pt font with grow 1.5 becomes 13.5 pt.
		/// </summary>
		public FormMessageBox(float grow_rate) {
            // デザイナ必須
			InitializeComponent();
			//拡大率
			GrowRate = grow_rate;
			//文字は最初の段階でサイズ調整しておいたほうがよい（VisibleChenge時でも構わないが）
			Font = new System.Drawing.Font(Font.Name, Font.SizeInPoints * GrowRate, Font.Style, GraphicsUnit.Point);
			//内部変数
			TheText = string.Empty;
			TheCaption = string.Empty;
			TheButtons = MessageBoxButtons.OK;
			TheIcon = MessageBoxIcon.None;
			// These defaults alone give a box with one OK button, no icon and no text.
			text = new string[] {};
		}

		/// <summary>
		/// Example at scale 1 with OKCancel, a Question icon and two 100 px lines of Font.Height
		/// 12: text height 24, button row 2*75+16 = 166, width 16+max(32+16+100, 166)+16 = 198,
		/// height 12+max(32,24)+12+23+12 = 91.
		/// </summary>
		private void FormMessageBox_Load(object sender, System.EventArgs e) {
			// An empty caption becomes a single space, so the title bar text is never empty.
			Text = TheCaption.Length == 0 ? " " : TheCaption;
			//gap_smallは隙間小（16）
			var gap_small = (int)(16.0F * GrowRate);
			//gap_largeは隙間大（12）
			var gap_large = (int)(12.0F * GrowRate);

			//テキスト処理
			text = new string[] {};
			// Widest line in pixels and total text height, both zero when there is no text, so the
			// layout then holds only the icon and buttons.
			var w_max_size    = 0;
			var h_text_height = 0;
			if (TheText.Length > 0) {
				// "\r\n" and a lone "\n" both split lines, as DrawString breaks on either.
				// StringSplitOptions.None keeps empty lines, and each one still adds a line of
				// height.
				text = TheText.Split(new string[] {"\r\n", "\n"}, StringSplitOptions.None);
				//大きさを算出する
				var img = new Bitmap(1, 1);
				// A 1x1 bitmap supplies a Graphics for MeasureString, since measuring happens
				// outside any Paint event.
				var g   = Graphics.FromImage(img);
				foreach (var elm in text) {
					//横幅の取得
					var size   = g.MeasureString(elm, Font).ToSize();
					w_max_size = Math.Max(w_max_size, size.Width);
					//高さの取得
					h_text_height += Font.Height;
				}
				g.Dispose();
				img.Dispose();
			}
			//アイコン処理
			//あり方はてんでばらばらで付け方でまず困窮する
			var  w_icon_size = 0;
			var  h_icon_size = 0;
			// Only these four icons reserve a 32x32 scaled square; Error, Stop, Warning and
			// Information share their values, and None reserves nothing.
			switch(TheIcon) {
			case MessageBoxIcon.Hand:
			case MessageBoxIcon.Question:
			case MessageBoxIcon.Exclamation:
			case MessageBoxIcon.Asterisk:
				w_icon_size = (int)(32.0F * GrowRate);
				h_icon_size = (int)(32.0F * GrowRate);
				break;
			}
			//ボタンの処理
			//大きさが規定される
			//幅は75、高さは23に拡大率が加わる（高さ変更できないフォームだから拡大率おいても柔軟性がまるでないんだよなこいつ）
			var w_button = (int)( 75.0F * GrowRate);
			var h_button = (int)( 23.0F * GrowRate);
			var b_num    = 0;
			// Any other value, AbortRetryIgnore included, counts as one button and is later shown
			// as a single OK.
			switch(TheButtons) {
			case MessageBoxButtons.OKCancel:
				b_num = 2;
				break;
			case MessageBoxButtons.YesNo:
				b_num = 2;
				break;
			case MessageBoxButtons.YesNoCancel:
				b_num = 3;
				break;
			case MessageBoxButtons.RetryCancel:
				b_num = 2;
				break;
			default:
				b_num = 1;
				break;
			}
			// Button row width, e.g. three buttons at scale 1 give 3*75 + 2*16 = 257.
			var w_button_size  = b_num * w_button + (b_num - 1) * gap_small;
			var h_button_size  = h_button;
			//クライアント領域の設定
			//幅はアイコンの左右被覆領域+テキストが入るボタン+アイコンの左右被覆領域になる（ボタンが狭い場合は行か行の集合かを選べる）
			var  w_mess   = gap_small + Math.Max(w_icon_size + gap_small + w_max_size, w_button_size) + gap_small;
			//高さはアイコンの幅か低い向きの被覆領域＋テキストの高いほうに上下被覆領域＋ボタンの高さ
			var  h_mess   = gap_large + Math.Max(h_icon_size, h_text_height) + gap_large + h_button_size + gap_large;
			// Width is the wider of icon plus text and the button row, with gap_small on both
			// sides; height stacks the taller of icon and text above the buttons with gap_large
			// around each.
			ClientSize = new Size(w_mess, h_mess);
			//基本的にプライマリ直下に移動（モーダルレスするならプロンプト等利用）
			if (Owner != null && Owner.Visible == true) {
				// Centering runs after ClientSize is set so it uses the final size; StartPosition
				// is Manual, so this placement is kept.
				CenterToParent();
			} else {
				CenterToScreen();
			}
			//ボタンの設置処理
			var  w_button_x = (w_mess - w_button_size) / 2;
			// The row starts below the taller of icon and text, and x centers it, e.g. (198-166)/2
			// = 16 in the example above.
			var  w_button_y = gap_large + Math.Max(h_icon_size, h_text_height) + gap_large;
			// Buttons are added left to right, x advancing by one width plus gap_small; each
			// caption is looked up in TableMess by the button's Name, and the first button becomes
			// AcceptButton.
			switch(TheButtons) {
			case MessageBoxButtons.OKCancel:
				var btn_ok_cancel = new Button();
				btn_ok_cancel.Name         = "PushOK";
				btn_ok_cancel.Text         = TableMess.Table["PushOK"];
				btn_ok_cancel.DialogResult = DialogResult.OK;
				btn_ok_cancel.TabIndex     = 1;
				btn_ok_cancel.Bounds       = new Rectangle(w_button_x, w_button_y, w_button, h_button_size);
				this.Controls.Add(btn_ok_cancel);
				//エンターキーを押した時の既定値になる
				AcceptButton = btn_ok_cancel;
				w_button_x += w_button + gap_small;
				var btn_cancel = new Button();
				btn_cancel.Name         = "PushCancel";
				btn_cancel.Text         = TableMess.Table["PushCancel"];
				btn_cancel.DialogResult = DialogResult.Cancel;
				btn_cancel.TabIndex     = 2;
				btn_cancel.Bounds       = new Rectangle(w_button_x, w_button_y, w_button, h_button_size);
				this.Controls.Add(btn_cancel);
				//escキーを押した時の既定値になる
				CancelButton = btn_cancel;
				w_button_x += w_button + gap_small;
				break;
			case MessageBoxButtons.YesNo:
				var btn_yes_no = new Button();
				btn_yes_no.Name         = "PushYes";
				btn_yes_no.Text         = TableMess.Table["PushYes"];
				btn_yes_no.DialogResult = DialogResult.Yes;
				btn_yes_no.TabIndex     = 1;
				btn_yes_no.Bounds       = new Rectangle(w_button_x, w_button_y, w_button, h_button_size);
				this.Controls.Add(btn_yes_no);
				//エンターキーを押した時の既定値になる
				AcceptButton = btn_yes_no;
				w_button_x += w_button + gap_small;
				var btn_no = new Button();
				btn_no.Name         = "PushNo";
				btn_no.Text         = TableMess.Table["PushNo"];
				btn_no.DialogResult = DialogResult.No;
				btn_no.TabIndex     = 2;
				btn_no.Bounds       = new Rectangle(w_button_x, w_button_y, w_button, h_button_size);
				this.Controls.Add(btn_no);
				//escキーを押した時の既定値になる
				CancelButton = btn_no;
				w_button_x += w_button + gap_small;
				break;
			case MessageBoxButtons.YesNoCancel:
				var btn_yes_no_cancel = new Button();
				btn_yes_no_cancel.Name         = "PushYes";
				btn_yes_no_cancel.Text         = TableMess.Table["PushYes"];
				btn_yes_no_cancel.DialogResult = DialogResult.Yes;
				btn_yes_no_cancel.TabIndex     = 1;
				btn_yes_no_cancel.Bounds       = new Rectangle(w_button_x, w_button_y, w_button, h_button_size);
				this.Controls.Add(btn_yes_no_cancel);
				//エンターキーを押した時の既定値になる
				AcceptButton = btn_yes_no_cancel;
				w_button_x += w_button + gap_small;
				var btn_no_cancel = new Button();
				btn_no_cancel.Name         = "PushNo";
				btn_no_cancel.Text         = TableMess.Table["PushNo"];
				btn_no_cancel.DialogResult = DialogResult.No;
				btn_no_cancel.TabIndex     = 2;
				btn_no_cancel.Bounds       = new Rectangle(w_button_x, w_button_y, w_button, h_button_size);
				this.Controls.Add(btn_no_cancel);
				// In YesNoCancel the No button gets no key shortcut; Enter gives Yes and Esc gives
				// Cancel.
				w_button_x += w_button + gap_small;
				var btn_cancel_end = new Button();
				btn_cancel_end.Name         = "PushCancel";
				btn_cancel_end.Text         = TableMess.Table["PushCancel"];
				btn_cancel_end.DialogResult = DialogResult.Cancel;
				btn_cancel_end.TabIndex     = 3;
				btn_cancel_end.Bounds       = new Rectangle(w_button_x, w_button_y, w_button, h_button_size);
				this.Controls.Add(btn_cancel_end);
				//escキーを押した時の既定値になる
				CancelButton = btn_cancel_end;
				w_button_x += w_button + gap_small;
				break;
			case MessageBoxButtons.RetryCancel:
				var btn_retry_cancel = new Button();
				btn_retry_cancel.Name         = "PushRetry";
				btn_retry_cancel.Text         = TableMess.Table["PushRetry"];
				btn_retry_cancel.DialogResult = DialogResult.Retry;
				btn_retry_cancel.TabIndex     = 1;
				btn_retry_cancel.Bounds       = new Rectangle(w_button_x, w_button_y, w_button, h_button_size);
				this.Controls.Add(btn_retry_cancel);
				//エンターキーを押した時の既定値になる
				AcceptButton = btn_retry_cancel;
				w_button_x += w_button + gap_small;
				var btn_cancel_retry = new Button();
				btn_cancel_retry.Name         = "PushCancel";
				btn_cancel_retry.Text         = TableMess.Table["PushCancel"];
				btn_cancel_retry.DialogResult = DialogResult.Cancel;
				btn_cancel_retry.TabIndex     = 2;
				btn_cancel_retry.Bounds       = new Rectangle(w_button_x, w_button_y, w_button, h_button_size);
				this.Controls.Add(btn_cancel_retry);
				//escキーを押した時の既定値になる
				CancelButton = btn_cancel_retry;
				w_button_x += w_button + gap_small;
				break;
			// The single OK button sets no CancelButton, so Esc does not pick a result here.
			default:
				var btn_ok = new Button();
				btn_ok.Name         = "PushOK";
				btn_ok.Text         = TableMess.Table["PushOK"];
				btn_ok.DialogResult = DialogResult.OK;
				btn_ok.TabIndex     = 1;
				btn_ok.Bounds       = new Rectangle(w_button_x, w_button_y, w_button, h_button_size);
				this.Controls.Add(btn_ok);
				//エンターキーを押した時の既定値になる
				AcceptButton = btn_ok;
				w_button_x += w_button + gap_small;
				break;
			}
		}

		private void FormMessageBox_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
		}

		/// <summary>
		/// Recomputes the gaps and icon size from GrowRate the same way Load does, so drawing lines
		/// up with the layout Load computed.
		/// </summary>
		private void FormMessageBox_Paint(object sender, PaintEventArgs e) {
			//アイコンは絵になるはずなのでgdi直接触れない（ビットマップ元はSystemIconに存在するはず）
			var x = 0;
			var y = 0;
			//gap_smallは隙間小（16）
			var gap_small = (int)(16.0F * GrowRate);
			//gap_largeは隙間大（12）
			var gap_large    = (int)(12.0F * GrowRate);
			var w_icon_size  = 0;
			var h_icon_size  = 0;
			// Hand is drawn with SystemIcons.Error; a new bitmap is made on every paint and
			// disposed right after drawing.
			Bitmap icon_bmap = null;
			switch(TheIcon) {
			case MessageBoxIcon.Hand:
				icon_bmap = System.Drawing.SystemIcons.Error.ToBitmap();
				break;
			case MessageBoxIcon.Exclamation:
				icon_bmap = System.Drawing.SystemIcons.Exclamation.ToBitmap();
				break;
			case MessageBoxIcon.Asterisk:
				icon_bmap = System.Drawing.SystemIcons.Asterisk.ToBitmap();
				break;
			case MessageBoxIcon.Question:
				icon_bmap = System.Drawing.SystemIcons.Question.ToBitmap();
				break;
			}
			// The icon sits at the top-left gap corner; without one, w_icon_size stays 0 and the
			// text starts at gap_small*2, matching Load's width formula.
			if (icon_bmap != null) {
				x = gap_small;
				y = gap_large;
				w_icon_size = (int)(32.0F * GrowRate);
				h_icon_size = (int)(32.0F * GrowRate);
				e.Graphics.DrawImage(icon_bmap, x, y, w_icon_size, h_icon_size);
				icon_bmap.Dispose();
			}
			//都合上文字の描画
			if (text.Length > 0) {
				var h_text_height = text.Length * Font.Height;
				//「テキストの描画は中央に据え置く」ほかはなし
				x = gap_small + w_icon_size + gap_small;
				// Centers the text block against the icon, e.g. icon 32 and one line of 12 give y
				// = 12 + (32-12)/2 = 22.
				y = gap_large + (Math.Max(h_icon_size, h_text_height) - h_text_height) / 2;
				// Text uses the system ControlText color; the brush is disposed after the last
				// line is drawn.
				var brush = new System.Drawing.SolidBrush(Color.FromKnownColor(KnownColor.ControlText));
				foreach (var elm in text) {
					e.Graphics.DrawString(elm, Font, brush, x, y);
					y += Font.Height;
				}
				brush.Dispose();
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Only managed components are released when disposing is true; the base form always
			// runs its own cleanup.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.TableMess = new Library.CtrlStringTable();
			this.SuspendLayout();
			// TableMess
			this.TableMess.Anchor   = AnchorStyles.Top | AnchorStyles.Right;
			this.TableMess.Location = new System.Drawing.Point(92, 8);
			this.TableMess.Name     = "TableMess";
			this.TableMess.Size     = new System.Drawing.Size(56, 16);
			this.TableMess.TabIndex = 0;
			this.TableMess.Table    = new StringTable("<StringTable><PushCancel Text=\"Cancel\" /><PushNo Text=\"No\" /><PushOK Text=\"OK\" /><PushRet" +
					"ry Text=\"Retry\" /><PushYes Text=\"Yes\" /></StringTable>");
			this.TableMess.TabStop = false;
			this.TableMess.Visible = false;
			// FormMessageBox
			this.AutoScaleMode  = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize     = new System.Drawing.Size(154, 88);
			this.ControlBox     = false;
			this.Controls.Add(this.TableMess);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox     = false;
			this.MinimizeBox     = false;
			this.Name            = "FormMessageBox";
			this.ShowIcon        = false;
			this.ShowInTaskbar   = false;
			this.StartPosition   = System.Windows.Forms.FormStartPosition.Manual;
			this.Text            = "Caption";
			this.Load += new System.EventHandler(this.FormMessageBox_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormMessageBox_Paint);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMessageBox_FormClosing);
			this.ResumeLayout(false);
		}
		#endregion
	}

	/// <summary>
	/// Static entry points that build, show and dispose a FormMessageBox and return the button
	/// chosen.
	/// </summary>
	public class MyMessageBox {
		// WindowsForm向け
		public static DialogResult Show(Form owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) {
			// Scale 1.0 with no language element.
			return Show(owner, text, caption, buttons, icon, 1.0F);
		}

		public static DialogResult Show(Form owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, float grow) {
			return Show(owner, text, caption, buttons, icon, grow, null);
		}

		/// <summary>
		/// PullControl runs after the constructor has scaled the font and before the fields are
		/// filled; ShowDialog blocks until a button closes the dialog.
		/// </summary>
		public static DialogResult Show(Form owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, float grow, XmlElement e) {
			//よく知られているメッセージボックスっぽい振る舞いをするダイアログ
			var msgbox = new FormMessageBox(grow);
			//言語セットしてあれば
			if (e != null) {
				//取り出し
				Library.LangManager.PullControl(e, msgbox);
			}
			//値
			msgbox.TheText    = text;
			msgbox.TheCaption = caption;
			msgbox.TheButtons = buttons;
			msgbox.TheIcon    = icon;
			//返す
			var result = msgbox.ShowDialog(owner);
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// before its result is returned.
			msgbox.Dispose();
			return result;
		}

		// WPF向け
		public static System.Windows.MessageBoxResult Show(System.Windows.Window owner, string text, string caption, System.Windows.MessageBoxButton buttons, System.Windows.MessageBoxImage icon) {
			return Show(owner, text, caption, buttons, icon, 1.0F);
		}

		public static System.Windows.MessageBoxResult Show(System.Windows.Window owner, string text, string caption, System.Windows.MessageBoxButton buttons, System.Windows.MessageBoxImage icon, float grow) {
			return Show(owner, text, caption, buttons, icon, grow, null);
		}

		/// <summary>
		/// Same flow as the WinForms overload, with WPF enums converted on the way in and out.
		/// </summary>
		public static System.Windows.MessageBoxResult Show(System.Windows.Window owner, string text, string caption, System.Windows.MessageBoxButton buttons, System.Windows.MessageBoxImage icon, float grow, XmlElement e) {
			//よく知られているメッセージボックスっぽい振る舞いをするダイアログ
			var msgbox = new FormMessageBox(grow);
			//言語セットしてあれば
			if (e != null) {
				//取り出し
				Library.LangManager.PullControl(e, msgbox);
			}
			//値
			msgbox.TheText    = text;
			msgbox.TheCaption = caption;
			// Any value outside these four leaves the constructor's OK default.
			switch(buttons) {
			case System.Windows.MessageBoxButton.OK:
				msgbox.TheButtons = System.Windows.Forms.MessageBoxButtons.OK;
				break;
			case System.Windows.MessageBoxButton.OKCancel:
				msgbox.TheButtons = System.Windows.Forms.MessageBoxButtons.OKCancel;
				break;
			case System.Windows.MessageBoxButton.YesNo:
				msgbox.TheButtons = System.Windows.Forms.MessageBoxButtons.YesNo;
				break;
			case System.Windows.MessageBoxButton.YesNoCancel:
				msgbox.TheButtons = System.Windows.Forms.MessageBoxButtons.YesNoCancel;
				break;
			}
			// WPF's Error, Stop, Warning and Information share the values of Hand, Exclamation and
			// Asterisk, so they map too; None and other values leave no icon.
			switch(icon) {
			case System.Windows.MessageBoxImage.Hand:
				msgbox.TheIcon = System.Windows.Forms.MessageBoxIcon.Hand;
				break;
			case System.Windows.MessageBoxImage.Exclamation:
				msgbox.TheIcon = System.Windows.Forms.MessageBoxIcon.Exclamation;
				break;
			case System.Windows.MessageBoxImage.Asterisk:
				msgbox.TheIcon = System.Windows.Forms.MessageBoxIcon.Asterisk;
				break;
			case System.Windows.MessageBoxImage.Question:
				msgbox.TheIcon = System.Windows.Forms.MessageBoxIcon.Question;
				break;
			}
			// The WPF owner is converted by UIThunk.WindowToForm into the Form that ShowDialog
			// takes as owner.
			var form   = Library.UIThunk.WindowToForm(owner);
			var result = System.Windows.MessageBoxResult.None;
			// Only OK, Cancel, Yes and No are mapped back; any other DialogResult returns
			// MessageBoxResult.None.
			switch(msgbox.ShowDialog(form)) {
			case System.Windows.Forms.DialogResult.OK:
				result = System.Windows.MessageBoxResult.OK;
				break;
			case System.Windows.Forms.DialogResult.Cancel:
				result = System.Windows.MessageBoxResult.Cancel;
				break;
			case System.Windows.Forms.DialogResult.Yes:
				result = System.Windows.MessageBoxResult.Yes;
				break;
			case System.Windows.Forms.DialogResult.No:
				result = System.Windows.MessageBoxResult.No;
				break;
			}
			msgbox.Dispose();
			//返す
			return result;
		}
	}
}
