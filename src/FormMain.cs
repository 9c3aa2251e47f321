/*
 * Builds the borderless monthly calendar window and runs the program. Main first moves icons
 * staged by the settings window into the skin folder, then shows the form. The constructor lays
 * out a 7 by 9 grid of cells: a title row, weekday names, up to six weeks of day labels and a
 * bottom row of buttons, all coloured from the settings read through initializer. OPENNOW holds
 * the shown year and month. Moving the month, or closing a day-note or settings window, calls
 * reWrite, which clears every control and rebuilds the title, days and buttons from freshly read
 * settings. A one-second timer checks for a due alarm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace evnonix
{
	/// <summary>
	/// カレンダー本体のフォーム
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		//メンバ変数
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Settings from the settings file; reWrite replaces it with a fresh read, so values saved
		/// by other windows take effect.
		/// </summary>
		private Initializer initializer;
		/// <summary>
		/// Receives the form itself; the mouse handlers forward down, move and up to its move
		/// method as stages 0, 1 and 2.
		/// </summary>
		private FormControl formMe;
		private ToolTip tooltip01;
		private System.Windows.Forms.Timer timer01;
		// 7 columns for the week; rows: title, week names, six weeks and the buttons.
		private Point oneBlock = new Point(7, 9);
		private Label lbl_title;
		private Label[] lbl_week = new Label[7];
		/// <summary>
		/// Reallocated for each month with one label per day, so index i is day i + 1.
		/// </summary>
		private Label[] lbl_day;
		// 0-3: PY, PM, NM, NY; 4-8: MEMO, LIST, TIMER, SET, QUIT
		private PictureBox[] btn_main = new PictureBox[9];
		/// <summary>
		/// Normal button images; img_b holds the hover images. Both are indexed like btn_main.
		/// </summary>
		private string[] img_a;
		private string[] img_b;

		/// <summary>
		/// A struct holding the shown year, month and day as strings. Date keys such as 20250314
		/// are built by joining Y, M and a two-digit day, so M must keep its leading zero, as in
		/// the title 2025.01.
		/// </summary>
		Difinition.OpenNow OPENNOW;

		//=======================================================
		//  エントリポイント
		//=======================================================
		[STAThread]
		static void Main()
		{
			// Runs before the form exists, so createButton loads the newly staged icons instead of
			// the old skin files.
			refrectSkinFile();
			Application.Run(new FormMain());
		}//メソッド

		/// <summary>
		/// 設定画面で選ばれたアイコン（SKIN_TMP）をスキンに反映する
		/// </summary>
		private static void refrectSkinFile()
		{
			// Nothing is staged, so the skin stays as it is.
			if (!Directory.Exists(Difinition.SKIN_TMP))
			{
				return;
			}
			foreach (FileInfo fi in new DirectoryInfo(Difinition.SKIN_TMP).GetFiles())
			{
				// Overwrites skin files with the same name. SKIN_DIR is joined to the name by
				// plain concatenation, so it has to end with a separator.
				fi.CopyTo(Difinition.SKIN_DIR + fi.Name, true);
			}
			// Removing the staging folder makes the next start skip the copy until settings stage
			// icons again.
			Directory.Delete(Difinition.SKIN_TMP, true);
		}//メソッド

		public FormMain()
		{
			InitializeComponent();
			// InitializeComponent must run first because the tooltip and timer are created inside
			// its components container.
			initialize();
		}//コンストラクタ

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}//Dispose

		/// <summary>
		/// Only sets the window style and wires Load and KeyDown. KeyPreview lets the form receive
		/// Ctrl+A even when a child control has focus.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "FormMain";
			this.Text = "FormMain";
			this.KeyPreview = true;
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.KeyDown += new KeyEventHandler(this.FormMain_KeyDown);
		}//メソッド

		/// <summary>
		/// 初期化処理
		/// </summary>
		private void initialize()
		{
			this.initializer = Common.createInitializer();

			//今月を開く
			this.OPENNOW.Y = Common.getToday(Difinition.YYYY);
			this.OPENNOW.M = Common.getToday(Difinition.MM);
			this.OPENNOW.D = Common.getToday(Difinition.DD);

			// Order matters. The tooltip must exist before createDays and createButton attach tips
			// to it, and createForm sizes the form before getBasicSize is given the form to
			// compute cells from.
			this.createToolTip();
			this.createForm();
			this.createTitle();
			this.createDays();
			this.createButton();

			//アラームの監視
			this.timer01 = new System.Windows.Forms.Timer(this.components);
			// Ticks every 1000 ms. The alarm is stopped before its message box opens, so later
			// ticks in the same minute do not show the alarm again.
			this.timer01.Interval = 1000;
			this.timer01.Tick += new EventHandler(this.timer01_Tick);
			this.timer01.Start();

			this.ResumeLayout(false);
		}//メソッド

		/// <summary>
		/// 再描画処理（設定も読み直す）
		/// </summary>
		private void reWrite()
		{
			// Removes every label and button before rebuilding. createForm is not rerun, so the
			// position, size and mouse wiring from startup stay.
			this.Controls.Clear();
			// Drops tips tied to the removed controls before new ones are attached.
			this.tooltip01.RemoveAll();
			this.initializer = Common.createInitializer();
			// Of the form-level settings, only the back colour is refreshed here; the transparency
			// key stays as it was at startup.
			this.BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BASE_COLOR).Split(','));

			this.createTitle();
			this.createDays();
			this.createButton();

			this.ResumeLayout(false);
		}//メソッド

		private void createToolTip()
		{
			tooltip01 = new System.Windows.Forms.ToolTip(this.components);
			// Setting AutomaticDelay also resets the other three delays, so the explicit values
			// must follow it.
			tooltip01.AutomaticDelay = 10;
			tooltip01.AutoPopDelay = 10000;
			tooltip01.InitialDelay = 10;
			tooltip01.ReshowDelay = 2;
		}//メソッド

		/// <summary>
		/// フォームを作成
		/// </summary>
		private void createForm()
		{
			this.StartPosition = FormStartPosition.Manual;
			// FORM_POSITION is "left,top".
			string[] pos = this.initializer.getValue(Difinition.FORM_POSITION).Split(',');
			// A stored position such as 100,50 places the window's left edge at x = 100 and its
			// top at y = 50.
			this.Left = int.Parse(pos[0]);
			this.Top = int.Parse(pos[1]);

			string[] size = this.initializer.getValue(Difinition.FORM_SIZE).Split(',');
			// Each dimension is the stored value plus four times DRAFT. Cells start DRAFT in from
			// the top-left corner, leaving a margin around the grid.
			this.Width = int.Parse(size[0]) + Difinition.DRAFT * 4;
			this.Height = int.Parse(size[1]) + Difinition.DRAFT * 4;

			// Any part of the form painted in this colour shows through to what lies behind it;
			// RulesTest expects 255,0,255.
			this.TransparencyKey = new ColorControl().getTransparentColor();
			this.BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BASE_COLOR).Split(','));

			// The three mouse handlers below pass the events on to formMe.
			this.formMe = new FormControl(this);
			this.MouseDown += new MouseEventHandler(this.FormMain_MouseDown);
			this.MouseMove += new MouseEventHandler(this.FormMain_MouseMove);
			this.MouseUp += new MouseEventHandler(this.FormMain_MouseUp);
		}//メソッド

		/// <summary>
		/// 年月のタイトルと曜日を作成
		/// </summary>
		private void createTitle()
		{
			// Cell size for the 7 by 9 grid. The title spans columns 2 to 4 of row 0, between the
			// two left and two right month buttons.
			Point basicSiz = Common.getBasicSize(this, this.oneBlock.X, this.oneBlock.Y);
			Font font = Common.getBasicFont(this.initializer.getValue(Difinition.BASIC_FONT).Split(','));
			Color fontColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.FONT_COLOR).Split(','));

			this.lbl_title = new Label();
			this.lbl_title.Location = new Point(Difinition.DRAFT + basicSiz.X * 2, Difinition.DRAFT);
			this.lbl_title.Size = new Size(basicSiz.X * 3, basicSiz.Y);
			this.lbl_title.TextAlign = ContentAlignment.MiddleCenter;
			this.lbl_title.Font = font;
			this.lbl_title.ForeColor = fontColor;
			this.lbl_title.Text = this.OPENNOW.Y + "." + this.OPENNOW.M;

			for (int i = 0; i < 7; i++)
			{
				this.lbl_week[i] = new Label();
				this.lbl_week[i].Location = new Point(Difinition.DRAFT + basicSiz.X * i, Difinition.DRAFT + basicSiz.Y);
				this.lbl_week[i].Size = new Size(basicSiz.X, basicSiz.Y);
				this.lbl_week[i].TextAlign = ContentAlignment.MiddleCenter;
				this.lbl_week[i].Font = font;
				// Column index doubles as a weekday: getDayColor treats 0 as Sunday and 6 as
				// Saturday, the same numbering DayOfWeek gives the day cells.
				this.lbl_week[i].ForeColor = this.getDayColor(i);
				this.lbl_week[i].Text = Difinition.WEEKNAME[i];
			}//for

			this.Controls.Add(this.lbl_title);
			this.Controls.AddRange(this.lbl_week);
		}//メソッド

		/// <summary>
		/// 日付の並びを作成（今日・予定・祝日のマーク付き）
		/// </summary>
		private void createDays()
		{
			Point basicSiz = Common.getBasicSize(this, this.oneBlock.X, this.oneBlock.Y);
			Font font = Common.getBasicFont(this.initializer.getValue(Difinition.BASIC_FONT).Split(','));
			Color boxColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(','));
			TaskTable taskTable = Common.createTaskTable();
			HolidayTable holidayTable = Common.createHolidayTable(this.OPENNOW);
			string today = Common.getToday(Difinition.YYYYMMDD);

			// The first of the month fixes the column of day 1; DayOfWeek counts Sunday as 0.
			DateTime first = new DateTime(int.Parse(this.OPENNOW.Y), int.Parse(this.OPENNOW.M), 1);
			int offset = (int)first.DayOfWeek;
			this.lbl_day = new Label[DateTime.DaysInMonth(first.Year, first.Month)];

			for (int i = 0; i < this.lbl_day.Length; i++)
			{
				// Two-digit day, so 5 becomes 05. It is used both in the date key and in the label
				// name that lbl_day_Click reads back.
				string dd = Common.conv2Char((i + 1).ToString());
				string day = this.OPENNOW.Y + this.OPENNOW.M + dd;
				// Position in a row-major grid seven cells wide, starting at row 2. For December
				// 2024 the offset is 0: day 7 lands at cell 6, the Saturday column, and day 8 at
				// cell 7, column 0 of row 3. A 31-day month starting on Saturday reaches cell 36,
				// which is row 7, just above the buttons in row 8.
				int cell = offset + i;

				Label lbl = new Label();
				// "lbl_day" is seven characters, so Substring(7) in lbl_day_Click gives back dd.
				lbl.Name = "lbl_day" + dd;
				lbl.Location = new Point(Difinition.DRAFT + basicSiz.X * (cell % 7), Difinition.DRAFT + basicSiz.Y * (2 + cell / 7));
				// Two pixels smaller than the cell, leaving a gap that shows the form colour.
				lbl.Size = new Size(basicSiz.X - 2, basicSiz.Y - 2);
				lbl.TextAlign = ContentAlignment.MiddleCenter;
				lbl.Font = font;
				lbl.BackColor = boxColor;
				lbl.ForeColor = this.getDayColor(cell % 7);
				lbl.Text = (i + 1).ToString();
				lbl.Cursor = Cursors.Hand;

				//マーク：祝日、予定、今日の順に上書き
				string tip = holidayTable.isHoliday(this.OPENNOW.M + dd);
				// isHoliday takes MMDD and returns the name or an empty string. A non-empty name
				// both sets the mark and starts the tooltip.
				if (tip.Length > 0)
				{
					lbl.Image = this.getMark(Difinition.IMG_LBL_HOLIDAY, Difinition.HOLIDAY_COLOR);
				}//if
				// Task keys are yyyyMMdd file names. The note text follows any holiday name on a
				// new line; task text read from file ends with a newline, so the tooltip does too.
				if (taskTable.ContainsKey(day))
				{
					lbl.Image = this.getMark(Difinition.IMG_LBL_TASK, Difinition.TASK_COLOR);
					tip = (tip.Length > 0 ? tip + Environment.NewLine : "") + taskTable[day];
				}//if
				// Checked last so today's mark replaces a task or holiday mark, while the tooltip
				// keeps both texts.
				if (day.Equals(today))
				{
					lbl.Image = this.getMark(Difinition.IMG_LBL_TODAY, Difinition.TODAY_COLOR);
				}//if
				if (tip.Length > 0)
				{
					this.tooltip01.SetToolTip(lbl, tip);
				}//if

				lbl.Click += new EventHandler(this.lbl_day_Click);
				this.lbl_day[i] = lbl;
			}//for

			this.Controls.AddRange(this.lbl_day);
		}//メソッド

		/// <summary>
		/// ボタンを作成（上段：年月の移動、下段：各画面と終了）
		/// </summary>
		private void createButton()
		{
			Point basicSiz = Common.getBasicSize(this, this.oneBlock.X, this.oneBlock.Y);
			// Rebuilt on every reWrite. The order must match tips, column and the case labels in
			// btn_main_Click.
			this.img_a = new string[]{
				Difinition.IMG_BTN_PY_A, Difinition.IMG_BTN_PM_A, Difinition.IMG_BTN_NM_A, Difinition.IMG_BTN_NY_A,
				Difinition.IMG_BTN_MEMO_A, Difinition.IMG_BTN_LIST_A, Difinition.IMG_BTN_TIMER_A, Difinition.IMG_BTN_SET_A, Difinition.IMG_BTN_QUIT_A};
			this.img_b = new string[]{
				Difinition.IMG_BTN_PY_B, Difinition.IMG_BTN_PM_B, Difinition.IMG_BTN_NM_B, Difinition.IMG_BTN_NY_B,
				Difinition.IMG_BTN_MEMO_B, Difinition.IMG_BTN_LIST_B, Difinition.IMG_BTN_TIMER_B, Difinition.IMG_BTN_SET_B, Difinition.IMG_BTN_QUIT_B};
			string[] tips = {"前年", "前月", "翌月", "翌年", "メモ", "スケジュール", "タイマー", "設定", "閉じる"};
			// The first four buttons share row 0 with the title. The other five sit in row 8 at
			// columns 0, 1, 2, 3 and 6, leaving 4 and 5 empty.
			int[] column = {0, 1, 5, 6, 0, 1, 2, 3, 6};

			for (int i = 0; i < this.btn_main.Length; i++)
			{
				this.btn_main[i] = new PictureBox();
				// The hover handlers parse the index back out of this name, and btn_main_Click
				// matches on it.
				this.btn_main[i].Name = "btn_main" + i;
				this.btn_main[i].Size = new Size(basicSiz.X - 2, basicSiz.Y - 2);
				// i < 4 selects row 0; otherwise the button goes in row 8, basicSiz.Y * 8 down.
				this.btn_main[i].Location = new Point(Difinition.DRAFT + basicSiz.X * column[i], Difinition.DRAFT + (i < 4 ? 0 : basicSiz.Y * 8));
				this.btn_main[i].SizeMode = PictureBoxSizeMode.StretchImage;
				this.btn_main[i].Cursor = Cursors.Hand;
				// The image is read from its path on every rebuild, so a replaced skin file shows
				// on the next one.
				this.btn_main[i].Image = new ImageControl(new Bitmap(this.img_a[i])).transrateBitmap();
				this.tooltip01.SetToolTip(this.btn_main[i], tips[i]);
				this.btn_main[i].Click += new EventHandler(this.btn_main_Click);
				this.btn_main[i].MouseEnter += new EventHandler(this.btn_main_MouseEnter);
				this.btn_main[i].MouseLeave += new EventHandler(this.btn_main_MouseLeave);
			}//for

			this.Controls.AddRange(this.btn_main);
		}//メソッド

		/// <summary>
		/// 曜日の文字色（日曜、土曜、その他）
		/// </summary>
		private Color getDayColor(int week)
		{
			// Any index other than 0 and 6 uses the ordinary font colour. Each key holds a
			// comma-separated RGB triple.
			string key = Difinition.FONT_COLOR;
			if (week == 0)
			{
				key = Difinition.SUNDAY;
			}
			else if (week == 6)
			{
				key = Difinition.SATURDAY;
			}//if
			return ColorControl.getColorRGBStr(this.initializer.getValue(key).Split(','));
		}//メソッド

		/// <summary>
		/// マーク画像を設定の色に塗る
		/// </summary>
		private Bitmap getMark(string file, string colorKey)
		{
			// Given a colour, transrateBitmap repaints every pixel that isn't the transparent
			// colour, so one image file serves any configured colour.
			return new ImageControl(new Bitmap(file)).transrateBitmap(
				ColorControl.getColorRGBStr(this.initializer.getValue(colorKey).Split(',')));
		}//メソッド

		/// <summary>
		/// 表示月を移動する（12で一年）
		/// </summary>
		private void moveMonth(int months)
		{
			// Starting from day 1 avoids any end-of-month adjustment. From 2024.12, -12 gives
			// 2023.12 and +1 gives 2025.01. OPENNOW.D is left unchanged.
			DateTime d = new DateTime(int.Parse(this.OPENNOW.Y), int.Parse(this.OPENNOW.M), 1).AddMonths(months);
			this.OPENNOW.Y = d.ToString(Difinition.YYYY);
			this.OPENNOW.M = d.ToString(Difinition.MM);
			this.reWrite();
		}//メソッド

		#region イベント処理
		private void FormMain_Load(object sender, System.EventArgs e)
		{
			this.formMe.appear2();
		}//メソッド

		private void FormMain_MouseDown(object sender, MouseEventArgs e)
		{
			this.formMe.move(0, e);
		}//メソッド

		private void FormMain_MouseMove(object sender, MouseEventArgs e)
		{
			this.formMe.move(1, e);
		}//メソッド

		private void FormMain_MouseUp(object sender, MouseEventArgs e)
		{
			this.formMe.move(2, e);
		}//メソッド

		private void FormMain_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+A でバージョン情報
			if (e.Control && Difinition.KEY_A == (int)e.KeyCode)
			{
				new FormVars(this.Top + Difinition.DRAFT * 2, this.Left + Difinition.DRAFT * 2, this.Opacity).Show();
			}//if
		}//メソッド

		/// <summary>
		/// 日付クリック：その日のメモを開く
		/// </summary>
		private void lbl_day_Click(object sender, EventArgs e)
		{
			// Because OpenNow is a struct, this copy can carry the clicked day without altering
			// the calendar's own OPENNOW.
			Difinition.OpenNow o = this.OPENNOW;
			o.D = ((Label)sender).Name.Substring(7);
			FormCalmemo f = new FormCalmemo(this.Top + Difinition.DRAFT * 2, this.Left + Difinition.DRAFT * 2, this.Opacity);
			f.setOpenDay(o);
			// When the note closes, reWrite runs, so a saved note shows its mark and tooltip at
			// once.
			f.FormClosed += new FormClosedEventHandler(this.subForm_FormClosed);
			f.Show();
		}//メソッド

		private void btn_main_Click(object sender, EventArgs e)
		{
			// x holds Top and y holds Left, the argument order every child window here receives.
			int x = this.Top + Difinition.DRAFT * 2;
			int y = this.Left + Difinition.DRAFT * 2;
			switch (((PictureBox)sender).Name)
			{
				case "btn_main0":
					this.moveMonth(-12);
					break;
				case "btn_main1":
					this.moveMonth(-1);
					break;
				case "btn_main2":
					this.moveMonth(1);
					break;
				case "btn_main3":
					this.moveMonth(12);
					break;
				case "btn_main4":
					new FormTextmemo(x, y, this.Opacity).Show();
					break;
				case "btn_main5":
					new FormTask(x, y, this.Opacity).Show();
					break;
				case "btn_main6":
					new FormTimer(x, y, this.Opacity).Show();
					break;
				case "btn_main7":
					FormSet f = new FormSet(x, y, this.Opacity);
					// 保存された色をすぐ反映する
					f.FormClosed += new FormClosedEventHandler(this.subForm_FormClosed);
					f.Show();
					break;
				case "btn_main8":
					// invisible runs before Close. Closing the form passed to Application.Run ends
					// its message loop and the program.
					this.formMe.invisible();
					this.Close();
					break;
			}//switch
		}//メソッド

		private void btn_main_MouseEnter(object sender, EventArgs e)
		{
			// "btn_main" is eight characters, so Substring(8) yields the index 0 to 8.
			int i = int.Parse(((PictureBox)sender).Name.Substring(8));
			this.btn_main[i].Image = new ImageControl(new Bitmap(this.img_b[i])).transrateBitmap();
		}//MouseEnter

		private void btn_main_MouseLeave(object sender, EventArgs e)
		{
			int i = int.Parse(((PictureBox)sender).Name.Substring(8));
			this.btn_main[i].Image = new ImageControl(new Bitmap(this.img_a[i])).transrateBitmap();
		}//MouseLeave

		private void subForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Rebuilds with reread settings and tasks, so changes made in the closed window appear
			// immediately.
			this.reWrite();
		}//メソッド

		/// <summary>
		/// アラーム：設定時刻になったら止めてメモを表示する
		/// </summary>
		private void timer01_Tick(object sender, EventArgs e)
		{
			// Reread on each tick, so an alarm set in the timer window is noticed within a second.
			TimerTable timerTable = Common.createTimerTable();
			// TIMER_TIME holds HHmm, such as 2019 in the tests, and is compared with the current
			// hour and minute.
			if (timerTable.isTimerRun() && timerTable.getValue(Difinition.TIMER_TIME).Equals(Common.getToday("HHmm")))
			{
				// stopTimer deletes the memo file, so the memo is read first.
				string memo = timerTable.getMemo();
				timerTable.stopTimer();
				MessageBox.Show(memo, "アラーム");
			}//if
		}//メソッド
		#endregion
	}//クラス
}//空間
