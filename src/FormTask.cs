/*
 * Shows a borderless, partly see-through window that lists schedule entries, one row per file in
 * the task directory and at most seven rows per page. initialize loads the settings objects and
 * the sorted file names once, then builds the window in a fixed order: tooltip, form geometry and
 * colours, a title bar with paging buttons, the rows, and the close button. The title and each row
 * are framed by four corner images and two side labels. The paging buttons call moveBasisDay,
 * which picks a new starting entry from TASK_INDEX and rebuilds the controls through
 * reWrite(string). Closing, by button or keyboard, notifies formMe and then calls Close.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace evnonix
{
	/// <summary>
	/// タスク確認フォーム
	/// </summary>
	public class FormTask : System.Windows.Forms.Form
	{
		//メンバ変数
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the constructor's first argument; createForm subtracts DRAFT*2 from it to get the
		/// form's Top.
		/// </summary>
		private int TOP;
		/// <summary>
		/// Holds the constructor's second argument; createForm subtracts DRAFT*2 from it to get the
		/// form's Left.
		/// </summary>
		private int LEFT;
		/// <summary>
		/// Applied to the form's Opacity in createForm.
		/// </summary>
		private double OPACITY;
		private Initializer initializer;
		private TaskTable taskTable;
		/// <summary>
		/// Only Y is read, and it is passed as both size arguments of Common.getBasicSize.
		/// </summary>
		private Point oneBlock = new Point(10,10);
		/// <summary>
		/// lbl_space and pic_kado are scratch arrays refilled by createTitle and by every
		/// createOneTask call. Controls already added to the form stay there when their array slot
		/// is replaced, so the arrays only reference the most recently built frame.
		/// </summary>
		private Label[] lbl_space = new Label[2];
		private PictureBox[] pic_kado = new PictureBox[4];
		/// <summary>
		/// Has one element, so createButton builds only the close button at index 0.
		/// </summary>
		private PictureBox[] btn_decide = new PictureBox[1];
		/// <summary>
		/// Index 0 pages back (Past) and index 1 pages forward (Next). The index is also put into
		/// each control's Name, which the handlers switch on.
		/// </summary>
		private PictureBox[] btn_move = new PictureBox[2];
		/// <summary>
		/// Rows per page; set to 7 in initialize.
		/// </summary>
		private int ROWSIZE;
		/// <summary>
		/// Index in arrDayList of the first row now drawn. createTask writes it and moveBasisDay
		/// reads it to find the next page.
		/// </summary>
		private int TASK_INDEX;
		/// <summary>
		/// Sorted file names from the task directory, read once in initialize. reWrite does not
		/// reload it, so files added later appear only in a newly built form.
		/// </summary>
		private ArrayList arrDayList;
		private FormControl formMe;
		private Label lbl_title;
		private ToolTip tooltip01;

		//=======================================================
		//  コンストラクタ
		//=======================================================
		public FormTask()
		{
			// Builds only the bare window. initialize is not called, so settings, the day list and
			// all controls stay unset.
			InitializeComponent();
		}

		public FormTask(int x, int y, double opa)
		{
			InitializeComponent();

			this.TOP = x;
			this.LEFT = y;
			this.OPACITY = opa;

			// Runs after the fields are stored, because createForm reads TOP, LEFT and OPACITY.
			initialize();
		}//コンストラクタ

		#region Windows Form Designer generated code
		/// <summary>
		/// Releasing the container also releases the tooltip, which createToolTip registers with
		/// it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}//Dispose

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			this.Size = new System.Drawing.Size(300,300);
			this.Text = "FormTask";
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FormTask_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormTask_KeyDown);
		}//メソッド
		#endregion

		/// <summary>
		/// 初期化処理
		/// </summary>
		private void initialize()
		{
			//１画面の表示件数を決める定数
			this.ROWSIZE =7;

			//現在参照しているリストのインデックス
			this.TASK_INDEX = 0;

			//コモンオブジェクトを作成
			this.initializer = Common.createInitializer();
			this.taskTable = Common.createTaskTable();
			// Loaded before any drawing because createTask walks it. The order of the calls below
			// also matters: the tooltip must exist before createTitle registers the paging buttons
			// with it, and createForm must set Width and Height before the title, rows and button
			// are laid out from them.
			this.arrDayList = this.getDayList();

			//ツールチップを作成
			this.createToolTip();

			//フォームを作成
			this.createForm();

			//タイトルを作成
			this.createTitle();

			//リストを表示
			this.createTask(Common.getToday(Difinition.YYYYMMDD));

			//ボタンを表示
			this.createButton();

			//フォームの変更を適用
			this.ResumeLayout(false);
		}//メソッド

		/// <summary>
		/// 再描画処理
		/// </summary>
		private void reWrite()
		{
			// Removes every control and rebuilds from today. This includes createForm, which
			// repositions and resizes the form and creates a new FormControl.
			this.Controls.Clear();

			//フォームを作成
			this.createForm();

			//タイトルを作成
			this.createTitle();

			//リストを表示
			this.createTask(Common.getToday(Difinition.YYYYMMDD));

			//ボタンを表示
			this.createButton();

			//フォームの変更を適用
			this.ResumeLayout(false);
		}//メソッド

		/// <summary>
		/// 再描画処理
		/// 引数の日付の日付のタスクが最初にする
		/// </summary>
		/// <param name="d">基準の日付</param>
		private void reWrite(string d)
		{
			// Unlike reWrite(), createForm is not rerun, so the form keeps its position, size,
			// colours and formMe. Only the title, the rows and the close button are rebuilt,
			// starting from the first entry not earlier than d.
			this.Controls.Clear();

			//タイトルを作成
			this.createTitle();

			//リストを表示
			this.createTask(d);

			//ボタンを表示
			this.createButton();

			//フォームの変更を適用
			this.ResumeLayout(false);
		}//メソッド

		/// <summary>
		/// ツールチップを作成
		/// </summary>
		private void createToolTip()
		{
			// Replaces the container made in InitializeComponent; the tooltip is registered with
			// this new one.
			components = new System.ComponentModel.Container();

			tooltip01 = new System.Windows.Forms.ToolTip(this.components);
			// AutomaticDelay is set first because assigning it resets the other three delays. The
			// lines after it then override them: a tip shows after 10 ms, hides after 10 s, and
			// waits 2 ms between tips.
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
			// フォーム表示位置を手動で決める
			this.StartPosition = FormStartPosition.Manual;
			// The configured size is the inner area. The form grows by DRAFT*2 on each side and is
			// shifted up and left by the same amount, so the inner area starts exactly at TOP,
			// LEFT.
			this.Top = this.TOP-Difinition.DRAFT*2;
			this.Left = this.LEFT-Difinition.DRAFT*2;

			//サイズ、カラー
			string stre = this.initializer.getValue(Difinition.FORM_SIZE);
			string[] arr = new string[2];
			Color color;
			Color trans;

			// FORM_SIZE must be "width,height" in whole numbers. A missing second value or
			// non-numeric text throws when it is parsed below.
			arr = stre.Split(',');

			this.Width = int.Parse(arr[0])+Difinition.DRAFT*4;
			this.Height =int.Parse(arr[1])+Difinition.DRAFT*4;

			//透明度
			this.Opacity = this.OPACITY;

			//色を決める
			string seg = this.initializer.getValue(Difinition.BASE_COLOR);
			color = ColorControl.getColorRGBStr(seg.Split(','));
			trans = (new ColorControl()).getTransparentColor();
			// Any pixel of this colour on the form is shown see-through.
			this.TransparencyKey = trans;

			//基本色設置
			this.BackColor = color;

			//フォームのjava的な部分を設定
			this.formMe = new FormControl(this);
		}//メソッド

		/// <summary>
		/// タイトルを作成
		/// </summary>
		private void createTitle()
		{
			//前処理
			string str = this.initializer.getValue(Difinition.BASIC_FONT);
			str.Split(',');
			// Gives the title's height and the paging buttons' size.
			Point lblSiz = Common.getBasicSize(this,this.oneBlock.Y,this.oneBlock.Y);
			Point siz = new Point(this.Width,this.Height);
			this.lbl_title = new Label();
			this.lbl_title.Top = Difinition.DRAFT;
			this.lbl_title.Left = Difinition.DRAFT*2;
			// The title spans half the form width. It starts DRAFT*2 from the left so the left
			// corners fit in the DRAFT-wide strip before it.
			this.lbl_title.Width = siz.X/2;
			this.lbl_title.Height = lblSiz.Y;
			this.lbl_title.TextAlign = ContentAlignment.MiddleCenter;
			this.lbl_title.Font = Common.getBasicFont(this.initializer.getValue(Difinition.BASIC_FONT).Split(','));
			this.lbl_title.ForeColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.FONT_COLOR).Split(','));
			this.lbl_title.Text = "スケジュール一覧";
			this.lbl_title.BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(','));

			//画像を作る
			Point size = new Point(Difinition.DRAFT,this.lbl_title.Height/2);
			Point loca = new Point(0,0);
			Bitmap bmp = null;
			
			//四角を作る
			//角
			for(int i = 0; i < 4; i++)
			{
				// Corners are DRAFT wide and half the title tall, so each top and bottom pair
				// meets at mid-height, just left of the title and just right of its right edge.
				this.pic_kado[i] = new PictureBox();
				this.pic_kado[i].SizeMode = PictureBoxSizeMode.StretchImage;
				this.pic_kado[i].Size = new Size(size);

				//どこにあるか
				switch(i)
				{
					case 0:
						// (DRAFT, DRAFT) is exactly one corner width left of the title and level
						// with its top.
						loca =  new Point(Difinition.DRAFT,Difinition.DRAFT);
						bmp = new Bitmap(Difinition.IMG_PIC_KADO0);
						break;
					case 1:
						loca = new Point(this.lbl_title.Left+this.lbl_title.Width,Difinition.DRAFT);
						bmp = new Bitmap(Difinition.IMG_PIC_KADO1);
						break;
					case 2:
						// Bottom corners end at the title's bottom edge.
						loca =  new Point(Difinition.DRAFT,(this.lbl_title.Top+this.lbl_title.Height)-size.Y);
						bmp = new Bitmap(Difinition.IMG_PIC_KADO2);
						break;
					case 3:
						loca = new Point(this.lbl_title.Width+this.lbl_title.Left,(this.lbl_title.Top+this.lbl_title.Height)-size.Y);
						bmp = new Bitmap(Difinition.IMG_PIC_KADO3);
						break;
				}//swith

				// Each corner bitmap is recoloured with the box colour and the base colour. Its
				// picture box has a transparent background.
				this.pic_kado[i].Image = new ImageControl(bmp).convertBitmap(
					ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(','))
					,ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BASE_COLOR).Split(',')));
				this.pic_kado[i].Location = loca;
				this.pic_kado[i].BackColor = Color.Transparent;
			}//for

			//空白領域を作る
			for(int i = 0; i < 2; i++)
			{
				this.lbl_space[i] = new Label();
				// Side labels fill the gap between the top and bottom corners. Because the corners
				// are half the height, this gap is 0 pixels for an even height and 1 for an odd
				// one; for example, height 21 gives corners 10 tall and a 1-pixel label.
				this.lbl_space[i].Size = new Size(size.X,this.lbl_title.Height-size.Y*2);

				switch(i)
				{
					case 0:
						loca = new Point(this.lbl_title.Left-size.X,this.lbl_title.Top+size.Y);
						break;
					case 1:
						loca = new Point(this.lbl_title.Left+this.lbl_title.Width,this.lbl_title.Top+size.Y);
						break;
				}//switch

				this.lbl_space[i].Location = loca;
				this.lbl_space[i].BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(','));
			}//for

			//移動ボタンを作る
			Point bmpSiz = new Point(lblSiz.X,lblSiz.Y);
			Point bmpPtn = new Point(0,0);
			for(int i = 0; i < this.btn_move.Length; i++)
			{
				this.btn_move[i] = new PictureBox();
				this.btn_move[i].Size = new Size(bmpSiz);
				this.btn_move[i].SizeMode = PictureBoxSizeMode.StretchImage;
				this.btn_move[i].Cursor = Cursors.Hand;

				switch(i)
				{
					case 0:
						this.tooltip01.SetToolTip(this.btn_move[i],"Past");
						bmp = (new ImageControl(
							new Bitmap(Difinition.IMG_BTN_PM_A)
							)).transrateBitmap();
						// Past starts one block right of the title and Next three blocks right,
						// which leaves one block between them.
						bmpPtn = new Point(this.lbl_title.Left+this.lbl_title.Width+lblSiz.X,Difinition.DRAFT);
						break;
					case 1:
						this.tooltip01.SetToolTip(this.btn_move[i],"Next");
						bmp = (new ImageControl(
							new Bitmap(Difinition.IMG_BTN_NM_A)
							)).transrateBitmap();
						bmpPtn = new Point(this.lbl_title.Left+this.lbl_title.Width+lblSiz.X*3,Difinition.DRAFT);
						break;
				}//switch

				// The handlers route by this Name, so it must match their case labels.
				this.btn_move[i].Name = "btn_move"+i;
				this.btn_move[i].Location = bmpPtn;
				this.btn_move[i].BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BASE_COLOR).Split(','));
				this.btn_move[i].ForeColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BASE_COLOR).Split(','));
				this.btn_move[i].Image = bmp;
				this.btn_move[i].Click+=new System.EventHandler(this.btn_move_Click);
				this.btn_move[i].MouseEnter += new System.EventHandler(this.btn_move_MouseEnter);
				this.btn_move[i].MouseLeave += new System.EventHandler(this.btn_move_MouseLeave);
			}//for

			//フォームに登録
			this.Controls.AddRange(this.btn_move);
			this.Controls.Add(this.lbl_title);
			this.Controls.AddRange(this.lbl_space);
			this.Controls.AddRange(this.pic_kado);

		}//メソッド

		/// <summary>
		/// リストを表示しよう
		/// </summary>
		/// <param name="basisDay">基準の日付</param>
		private void createTask(string basisDay)
		{
			//前処理
			Point basicSiz = Common.getBasicSize(this,this.oneBlock.Y,this.oneBlock.Y);

			int count = 0;
			// Rows start DRAFT*2 plus one block from the top and are stacked one block apart with
			// no gap. If DRAFT were 5 and a block 20 tall, row 0 would sit at 30 and row 2 at 70.
			int y = Difinition.DRAFT*2 + basicSiz.Y;
			for(int i = 0; i < this.arrDayList.Count; i++)
			{
				// Every name is cut into yyyy.MM.dd before the filter test, so each file name must
				// have at least 8 characters or Substring throws.
				string day = (string)this.arrDayList[i];
				string yyyyMMdd = "";
				string[] strs = new string[5];
				strs[0] = day.Substring(0,4);
				strs[1] = ".";
				strs[2] = day.Substring(4,2);
				strs[3] = ".";
				strs[4] = day.Substring(6,2);
				yyyyMMdd = String.Concat(strs);

				//必要なリストの場合描画
				if(int.Parse(basisDay) <= int.Parse(day) && count < ROWSIZE)
				{
					// An entry is drawn when its whole name, parsed as a number, is not below
					// basisDay, and only the first ROWSIZE such entries are drawn. Names must
					// therefore be digits only, since an extension makes int.Parse throw. The
					// first drawn index becomes TASK_INDEX; if no entry passes, TASK_INDEX keeps
					// its previous value.
					if(count == 0)
					{
						this.TASK_INDEX = i;
					}//if

					// The dotted form goes to the label, while the raw name is the key into
					// taskTable.
					this.createOneTask(Difinition.DRAFT*2,y+basicSiz.Y*count,yyyyMMdd,(string)taskTable[day]);
					count++;
				}//if
			}//for
		}//メソッド

		/// <summary>
		/// １つ分のスケジュールを作る
		/// </summary>
		private void createOneTask(int X,int Y,string day,string str)
		{
			//名前設定用の文字列セパレータを精製
			string[] strs = this.initializer.getValue(Difinition.BASIC_FONT).Split(',');

			//ディスプレイのサイズ
			Point basicSiz = Common.getBasicSize(this,this.oneBlock.Y,this.oneBlock.Y);
			// The form width determines the text box width further down.
			Point siz = new Point(this.Width,this.Height);

			Label lbl_Date = new Label();
			RichTextBox rtb_todo = new RichTextBox();

			//フォームコントロール
			Point size = new Point(0,0);
			Point loca = new Point(0,0);
			Bitmap bmp = null;
			
			//日付の作る
			lbl_Date.Width = basicSiz.X*4;
			lbl_Date.TextAlign = ContentAlignment.MiddleCenter;
			lbl_Date.Text = day;
			lbl_Date.Top = Y;
			lbl_Date.Left = X;
			lbl_Date.Font = Common.getBasicFont(this.initializer.getValue(Difinition.BASIC_FONT).Split(','));
			lbl_Date.ForeColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.FONT_COLOR).Split(','));
			lbl_Date.BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(','));
			lbl_Date.Height = basicSiz.Y;
			// Corners are DRAFT square when the row is at least DRAFT*2 tall. Otherwise their
			// height is half the row, so top and bottom corners never overlap.
			if(lbl_Date.Height>=Difinition.DRAFT*2){size = new Point(Difinition.DRAFT,Difinition.DRAFT);}
			else{size = new Point(Difinition.DRAFT,lbl_Date.Height/2);}

			//四角を作る
			//角
			for(int i = 0; i < 4; i++)
			{
				this.pic_kado[i] = new PictureBox();
				this.pic_kado[i].SizeMode = PictureBoxSizeMode.StretchImage;
				this.pic_kado[i].Size = new Size(size);

				//どこにあるか
				switch(i)
				{
					//左上
					case 0:
						// The left corners sit one corner width left of X.
						loca =  new Point(X-size.X,Y);
						bmp = new Bitmap(Difinition.IMG_PIC_KADO0);
						break;
					//右上
					case 1:
						loca =  new Point(lbl_Date.Left+lbl_Date.Width,Y);
						bmp = new Bitmap(Difinition.IMG_PIC_KADO1);
						break;
					//左下
					case 2:
						loca =  new Point(X-size.X,(lbl_Date.Top+lbl_Date.Height)-size.Y);
						bmp = new Bitmap(Difinition.IMG_PIC_KADO2);
						break;
					//右下
					case 3:
						loca =  new Point(lbl_Date.Width+lbl_Date.Left,(lbl_Date.Top+lbl_Date.Height)-size.Y);
						bmp = new Bitmap(Difinition.IMG_PIC_KADO3);
						break;
				}//swith

				this.pic_kado[i].Image = new ImageControl(bmp).convertBitmap(
					ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(','))
					,ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BASE_COLOR).Split(',')));
				this.pic_kado[i].Location = loca;
				this.pic_kado[i].BackColor = Color.Transparent;
			}//for

			//空白領域を作る
			for(int i = 0; i < 2; i++)
			{
				this.lbl_space[i] = new Label();
				// Side label height is the row height less both corner heights; it is 0 when the
				// corners take the whole row.
				this.lbl_space[i].Size = new Size(size.X,lbl_Date.Height-size.Y*2);

				switch(i)
				{
					case 0:
						loca = new Point(lbl_Date.Left-size.X,lbl_Date.Top+size.Y);
						break;
					case 1:
						loca = new Point(lbl_Date.Left+lbl_Date.Width,lbl_Date.Top+size.Y);
						break;
				}//switch

				this.lbl_space[i].Location = loca;
				this.lbl_space[i].BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(','));
			}//for
			
			//フォームに登録
			this.Controls.Add(lbl_Date);
			// The date frame is added here, before the loops below replace the array elements for
			// the text box frame.
			this.Controls.AddRange(this.lbl_space);
			this.Controls.AddRange(this.pic_kado);

			//リッチテキストボックスの作る
			rtb_todo.Width = (siz.X)-(Difinition.DRAFT*6+lbl_Date.Width);
			rtb_todo.Height = basicSiz.Y;
			rtb_todo.Font = Common.getBasicFont(this.initializer.getValue(Difinition.BASIC_FONT).Split(','));
			rtb_todo.Multiline = false;
			// The text is display-only here.
			rtb_todo.ReadOnly = true;
			rtb_todo.BorderStyle = BorderStyle.None;
			rtb_todo.MaxLength = 300;
			rtb_todo.ScrollBars = RichTextBoxScrollBars.None;
			rtb_todo.Cursor = Cursors.Arrow;
			// Line breaks are dropped so the single-line box shows the entry as one line, while
			// the tooltip keeps the full text. str must not be null for Replace to run.
			rtb_todo.Text = str.Replace(Environment.NewLine,"");
			rtb_todo.Top = Y;
			// The date label starts at X = DRAFT*2, and the text box starts DRAFT*2 after it and
			// is Width - DRAFT*6 - label width wide. The box therefore ends at Width - DRAFT*2,
			// and its right corners end DRAFT before the form edge.
			rtb_todo.Left = lbl_Date.Left+lbl_Date.Width+Difinition.DRAFT*2;
			rtb_todo.ForeColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.FONT_COLOR).Split(','));
			rtb_todo.BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(','));
			this.tooltip01.SetToolTip(rtb_todo,str);

			//四角を作る
			//角
			for(int i = 0; i < 4; i++)
			{
				this.pic_kado[i] = new PictureBox();
				this.pic_kado[i].SizeMode = PictureBoxSizeMode.StretchImage;
				this.pic_kado[i].Size = new Size(size);

				//どこにあるか
				switch(i)
				{
					case 0:
						// The left corners sit DRAFT past the label, which is one corner width
						// left of the text box.
						loca =  new Point(lbl_Date.Left+lbl_Date.Width+Difinition.DRAFT,Y);
						bmp = new Bitmap(Difinition.IMG_PIC_KADO0);
						break;
					case 1:
						loca =  new Point(rtb_todo.Left+rtb_todo.Width,Y);
						bmp = new Bitmap(Difinition.IMG_PIC_KADO1);
						break;
					case 2:
						loca =  new Point(lbl_Date.Left+lbl_Date.Width+Difinition.DRAFT,(rtb_todo.Top+rtb_todo.Height)-size.Y);
						bmp = new Bitmap(Difinition.IMG_PIC_KADO2);
						break;
					case 3:
						loca =  new Point(rtb_todo.Left+rtb_todo.Width,(rtb_todo.Top+rtb_todo.Height)-size.Y);
						bmp = new Bitmap(Difinition.IMG_PIC_KADO3);
						break;
				}//swith

				this.pic_kado[i].Image = new ImageControl(bmp).convertBitmap(
					ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(','))
					,ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BASE_COLOR).Split(',')));
				this.pic_kado[i].Location = loca;
				this.pic_kado[i].BackColor = Color.Transparent;
			}//for

			//空白領域を作る
			for(int i = 0; i < 2; i++)
			{
				this.lbl_space[i] = new Label();
				this.lbl_space[i].Size = new Size(size.X,rtb_todo.Height-size.Y*2);

				switch(i)
				{
					case 0:
						loca = new Point(rtb_todo.Left-size.X,rtb_todo.Top+size.Y);
						break;
					case 1:
						loca = new Point(rtb_todo.Left+rtb_todo.Width,rtb_todo.Top+size.Y);
						break;
				}//switch

				this.lbl_space[i].Location = loca;
				this.lbl_space[i].BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(','));
			}//for

			//フォームに登録
			this.Controls.Add(rtb_todo);
			// The second frame is added after the text box, using the refilled arrays.
			this.Controls.AddRange(this.lbl_space);
			this.Controls.AddRange(this.pic_kado);

		}//メソッド

		/// <summary>
		/// ボタンを作る
		/// </summary>
		private void createButton()
		{
			//前処理
			Point basicSiz = Common.getBasicSize(this,this.oneBlock.Y,this.oneBlock.Y);
			Point bmpSiz = new Point(basicSiz.X,basicSiz.Y);
			Point siz = new Point(this.Width,this.Height);
			// This top-right position is replaced inside the loop.
			Point bmpPtn = new Point(siz.X-(bmpSiz.X+Difinition.DRAFT),Difinition.DRAFT);
			Bitmap bmp = null;
			
			for(int i = 0; i < this.btn_decide.Length; i++)
			{
				this.btn_decide[i] = new PictureBox();
				this.btn_decide[i].Size = new Size(bmpSiz);
				this.btn_decide[i].SizeMode = PictureBoxSizeMode.StretchImage;
				this.btn_decide[i].Cursor = Cursors.Hand;

				switch(i)
				{
					//...〇
					case 0:
						this.tooltip01.SetToolTip(this.btn_decide[i],"閉じる (Ctl+S)");
						bmp = (new ImageControl(
							new Bitmap(Difinition.IMG_BTN_QUIT_A)
							)).transrateBitmap();
						// Centres the close button horizontally and places it one block plus DRAFT
						// above the bottom edge.
						bmpPtn = new Point(siz.X/2-basicSiz.X/2,siz.Y-(basicSiz.Y+Difinition.DRAFT));
						break;
					//Cancel
					case 1:
						this.tooltip01.SetToolTip(this.btn_decide[i],"Cancel");
						bmp = (new ImageControl(
							new Bitmap(Difinition.IMG_BTN_QUIT_A)
							)).transrateBitmap();
						bmpPtn = new Point(siz.X-(Difinition.DRAFT+basicSiz.X),siz.Y-(basicSiz.Y+Difinition.DRAFT));
						break;
				}//switch

				// The click and hover handlers route by this Name.
				this.btn_decide[i].Name = "btn_decide"+i;
				this.btn_decide[i].Location = bmpPtn;
				this.btn_decide[i].BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BASE_COLOR).Split(','));
				this.btn_decide[i].ForeColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BASE_COLOR).Split(','));
				this.btn_decide[i].Image = bmp;
				this.btn_decide[i].Click+=new System.EventHandler(this.btn_decide_Click);
				this.btn_decide[i].MouseEnter += new System.EventHandler(this.btn_decide_MouseEnter);
				this.btn_decide[i].MouseLeave += new System.EventHandler(this.btn_decide_MouseLeave);
			}//for

			//フォームに登録
			this.Controls.AddRange(this.btn_decide);
		}//メソッド

		/// <summary>
		/// タスクリストにあるファイルのファイル名を取得する
		/// </summary>
		private ArrayList getDayList()
		{
			DirectoryInfo DI = new DirectoryInfo(Difinition.TASK_DIR);
			ArrayList arrlist = new ArrayList();

			// GetFiles throws if TASK_DIR does not exist. Every file in the directory becomes an
			// entry, so createTask's parsing rules apply to all of them.
			FileInfo[] files = DI.GetFiles("*.*");
			foreach(FileInfo f in files)
			{
				arrlist.Add(f.Name);
			}//foreach

			// This is the default string sort. For names of equal length made only of digits it
			// matches numeric order, which createTask's filter and moveBasisDay's paging depend
			// on.
			arrlist.Sort();

			return arrlist;
		}//メソッド

		/// <summary>
		/// 基準の日付を移動するメソッド
		/// 引数 updown
		/// 	0:上に移動
		/// 	1:下に移動
		/// </summary>
		/// <param name="updown">移動方向</param>
		private void moveBasisDay(int updown)
		{
			string day="";

			// With no entries there is nothing to page to, so the list stays as it is.
			if(this.arrDayList.Count == 0)
			{
				return;
			}

			// Paging back moves the start ROWSIZE entries earlier, clamped at the first entry.
			// With TASK_INDEX 10 the new start is index 3; with TASK_INDEX 4 it is index 0.
			if(updown == 0)
			{
				if(this.TASK_INDEX < this.ROWSIZE)
				{
					//最も過去の日付を設定
					day = (string)this.arrDayList[0];
				}
				else
				{
					//今より前にさかのぼる
					day = (string)this.arrDayList[TASK_INDEX-this.ROWSIZE];
				}//if
			}
			else
			{
				// Paging forward starts at TASK_INDEX + ROWSIZE, or at the last entry when that
				// would run past the list. With TASK_INDEX 10, ROWSIZE 7 and 20 entries, the new
				// first row is index 17.
				if((this.TASK_INDEX+this.ROWSIZE) >= this.arrDayList.Count)
				{
					day = (string)this.arrDayList[this.arrDayList.Count-1];
				}
				else
				{
					day = (string)this.arrDayList[this.TASK_INDEX+this.ROWSIZE];
				}
			}//if

			// The redraw starts from the chosen entry's own name, so createTask sets TASK_INDEX to
			// that entry's index.
			this.reWrite(day);

		}//メソッド
		
		/// <summary>
		/// ロード
		/// </summary>
		private void FormTask_Load(object sender, System.EventArgs e)
		{
			//フォームが開かれるイベントを通知
			this.formMe.appear();

			//ちらつきが消える
			this.SetStyle(ControlStyles.UserPaint, true);
			// AllPaintingInWmPaint takes effect only together with UserPaint, which is why both
			// are set.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}//メソッド

		/// <summary>
		/// 〇押下
		/// </summary>
		private void btn_decide_Click(object sender, System.EventArgs e)
		{
			// Both names close the form the same way. formMe is notified before Close, while the
			// form still exists.
			switch(((PictureBox)sender).Name)
			{
				case "btn_decide0":
					//フォームが閉じられるイベントを通知
					this.formMe.invisible();

					this.Close();
					break;
				//もうひとつの「〇」ボタン
				case "btn_decide1":
					//フォームが閉じられるイベントを通知
					this.formMe.invisible();

					this.Close();
					break;
			}//switch
		}//メソッド

		/// <summary>
		/// 〇ボタン作業
		/// </summary>
		private void btn_decide_MouseEnter(object sender, System.EventArgs e)
		{
			switch(((PictureBox)sender).Name)
			{
				case "btn_decide0":
					// Swaps in the hover image. Both cases change btn_decide[0], the array's only
					// element.
					this.btn_decide[0].Image = (new ImageControl(
						new Bitmap(Difinition.IMG_BTN_QUIT_B)
						)).transrateBitmap();
					break;
				case "btn_decide1":
					this.btn_decide[0].Image = (new ImageControl(
						new Bitmap(Difinition.IMG_BTN_QUIT_B)
						)).transrateBitmap();
					break;
			}//switch
		}//MouseEnter

		/// <summary>
		/// 〇ボタン作業
		/// </summary>
		private void btn_decide_MouseLeave(object sender, System.EventArgs e)
		{
			switch(((PictureBox)sender).Name)
			{
				case "btn_decide0":
					// Restores the normal image when the pointer leaves.
					this.btn_decide[0].Image = (new ImageControl(
						new Bitmap(Difinition.IMG_BTN_QUIT_A)
						)).transrateBitmap();
					break;
				case "btn_decide1":
					this.btn_decide[0].Image = (new ImageControl(
						new Bitmap(Difinition.IMG_BTN_QUIT_A)
						)).transrateBitmap();
					break;
			}//switch
		}//MouseLeave

		private void btn_move_Click(object sender, System.EventArgs e)
		{
			// Past maps to 0 and Next to 1, matching moveBasisDay's direction argument.
			switch(((PictureBox)sender).Name)
			{
				case "btn_move0":
					this.moveBasisDay(0);
					break;

				case "btn_move1":
					this.moveBasisDay(1);
					break;
			}//switch
		}//メソッド

		/// <summary>
		/// 作業
		/// </summary>
		private void btn_move_MouseEnter(object sender, System.EventArgs e)
		{
			switch(((PictureBox)sender).Name)
			{
				case "btn_move0":
					// Each paging button gets its own hover image, and MouseLeave restores the
					// matching normal one.
					this.btn_move[0].Image = (new ImageControl(
						new Bitmap(Difinition.IMG_BTN_PM_B)
						)).transrateBitmap();
					break;
				case "btn_move1":		
					this.btn_move[1].Image = (new ImageControl(
						new Bitmap(Difinition.IMG_BTN_NM_B)
						)).transrateBitmap();
					break;
			}//switch
			
		}//MouseEnter

		/// <summary>
		/// 作業
		/// </summary>
		private void btn_move_MouseLeave(object sender, System.EventArgs e)
		{
			switch(((PictureBox)sender).Name)
			{
				case "btn_move0":
					this.btn_move[0].Image = (new ImageControl(
						new Bitmap(Difinition.IMG_BTN_PM_A)
						)).transrateBitmap();
					break;
				case "btn_move1":		
					this.btn_move[1].Image = (new ImageControl(
						new Bitmap(Difinition.IMG_BTN_NM_A)
						)).transrateBitmap();
					break;
			}//switch
			
		}//MouseLeave

		private void FormTask_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Acts only on Ctrl plus the key code held in Difinition.KEY_S, which is the shortcut
			// shown in the close button's tooltip. Like the button, it notifies formMe before
			// closing.
			if(e.Control == true)
			{
				if(Difinition.KEY_S == (int)e.KeyCode)
				{
					//フォームが閉じられるイベントを通知
					this.formMe.invisible();

					this.Close();
				}//if
			}//if
		}//メソッド
	}//クラス
}//空間
