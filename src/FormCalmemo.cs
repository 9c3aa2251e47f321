/*
 * Builds a borderless memo window for one day's task text, laid out from the size, color and font
 * settings. initialize creates the settings and the task table, then builds the form, title, memo
 * box, tooltip and button in that order. setOpenDay must run next: it sets the date and shows that
 * day's text, looked up by the joined Y, M and D parts. The close button or Ctrl+S writes the memo
 * to a file named by that same key, or deletes the file when the memo is empty. It then fades the
 * window out through FormControl and closes it. Constructing Error shows the wrapped exception and
 * requests application exit.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace evnonix
{
	/// <summary>
	/// FormCalmemo の概要の説明です。
	/// </summary>
	public class FormCalmemo : System.Windows.Forms.Form
	{
		/// <summary>
		/// createTitle and createMemo both fill lbl_space and pic_kado. After initialize, these
		/// arrays refer only to the memo box's strips and corners. The title's controls stay on the
		/// form because Controls keeps its own references.
		/// </summary>
		private Label[] lbl_space = new Label [2] ;
		private PictureBox[] pic_kado = new PictureBox [4] ;
		/// <summary>
		/// The array has one element, so createButton only makes btn_decide0, and only the index-0
		/// branches run.
		/// </summary>
		private PictureBox[] btn_decide = new PictureBox [1]  ;

		/// <summary>
		/// Only Y is read, and it is passed as both size arguments to Common.getBasicSize.
		/// </summary>
		private Point oneBlock = new Point(10,10);	// フォームを計算するために
		private System.Windows.Forms.Label lbl_title;
		private System.Windows.Forms.RichTextBox txt_memo;
		private System.Windows.Forms.ToolTip tooltip01;
		/// <summary>
		/// Created in createToolTip. Dispose disposes it, and the tooltip registered with it goes
		/// too.
		/// </summary>
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// The parameterless constructor leaves TOP, LEFT and OPACITY at 0.
		/// </summary>
		private int TOP ;
		private int LEFT ;
		/// <summary>
		/// createForm applies this opacity. On Load, however, formMe.appear sets opacity to 0 and
		/// fades it up to the OPACTY_GAP setting, so this value only lasts until the form loads.
		/// </summary>
		private double OPACITY ;
		Initializer initializer ;
		TaskTable taskTable;
		FormControl formMe ;

		/// <summary>
		/// Set only by setOpenDay. writeTaskFile builds its file name from it, so setOpenDay must
		/// run before any save.
		/// </summary>
		Difinition.OpenNow OPENNOW;
	

		public FormCalmemo()
		{
			InitializeComponent();
			initialize();
		}
		/// <summary>
		/// The fields are assigned before initialize because createForm reads TOP, LEFT and
		/// OPACITY.
		/// </summary>
		public FormCalmemo(int x , int y ,double opa)
		{
			InitializeComponent();
			TOP = x;
			LEFT = y;
			OPACITY = opa;
			initialize();
		}


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容を修正しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FormCalmemo";
			this.ShowInTaskbar = false;
			this.Text = "FormCalmemo";
			this.Load += new System.EventHandler(this.FormCalmemo_Load);

		}
		#endregion		
		
		/// <summary>
		/// The order matters. createForm sets Width and Height, which the title, memo and button
		/// layouts read. createToolTip must run before createButton, which calls SetToolTip on
		/// tooltip01.
		/// </summary>
		private void initialize(){
			initializer = Common.createInitializer();
			taskTable = Common.createTaskTable();
			createForm();			//	フォーム作成
			createTitle();			//	タイトル作成
			createMemo();
			createToolTip();
			createButton();		//	ボタン作成
			this.ResumeLayout(false);

		}
		
		///	日付によって、オープン時に表示するタスクをいれる
		public void setOpenDay(Difinition.OpenNow o){
			OPENNOW.Y = o.Y;
			OPENNOW.M = o.M;
			OPENNOW.D = o.D;
			lbl_title.Text = OPENNOW.Y + "." + OPENNOW.M + "." + OPENNOW.D + "の予定";
			// The key is Y, M and D joined with no separator, the same string writeTaskFile uses
			// as a file name. A day with no file yields null, which leaves the box empty.
			txt_memo.Text = taskTable[OPENNOW.Y+OPENNOW.M+OPENNOW.D];
		}

		#region

		private void createToolTip(){
			components = new System.ComponentModel.Container();
			tooltip01 = new System.Windows.Forms.ToolTip(this.components);
            // Setting AutomaticDelay resets the other three delays, so it has to come before them.
            tooltip01.AutomaticDelay = 10;
			tooltip01.AutoPopDelay = 10000;
			tooltip01.InitialDelay = 10;
			tooltip01.ReshowDelay = 2;
		}
	
		// フォームの作成
		private void createForm(){
			this.StartPosition = FormStartPosition.Manual;
			// Moves the window up and left by twice DRAFT. Because lbl_title and txt_memo sit
			// 2*DRAFT in from the left edge, their left side lands at LEFT on screen.
			this.Top = TOP - Difinition.DRAFT *2;
			this.Left = LEFT - Difinition.DRAFT *2;
			//	オパシティ
			string tmp = initializer.getValue(Difinition.FORM_SIZE) ;
			string[] s  = tmp.Split(',');
			// Adds a 2*DRAFT margin on each side of the configured size. Example: a FORM_SIZE of
			// "300,200" with DRAFT at 5 gives a 320 by 220 window.
			this.Width = Int32.Parse(s[0]) + (Difinition.DRAFT * 4) ;
			this.Height = Int32.Parse(s[1]) + (Difinition.DRAFT * 4) ;
			this.Opacity = OPACITY ;
			string _clr = initializer.getValue( Difinition.BASE_COLOR ) ;
			Color clr = ColorControl.getColorRGBStr(_clr.Split(','));	//	さすがに慣れてきた
			Color trans = new ColorControl().getTransparentColor();
			this.TransparencyKey = trans ;
			this.BackColor = clr ;
			// FormControl's constructor clips the window to a rounded rectangle of the current
			// size. It must be created after Width and Height are set, or the clip would use the
			// old size.
			formMe = new FormControl ( this );
            this.MouseDown += new MouseEventHandler(this.FormCalmemo_MouseDown);
			this.MouseUp += new MouseEventHandler(this.FormCalmemo_MouseUp) ;
			this.MouseMove += new MouseEventHandler(this.FormCalmemo_MouseMove);
		}

		//	タイトル文字の作成
		private void createTitle(){
			string fontstr = initializer.getValue(Difinition.BASIC_FONT);
			string[] fonts = fontstr.Split(',');
			Point basicSize,_kadosize,_base;
			Bitmap _b = null;

			basicSize = Common.getBasicSize (this, oneBlock.Y,oneBlock.Y);
			_base = new Point ( this.Width , this.Height );

			//　まずラベル作る
			lbl_title = new Label();
			lbl_title.Top = Difinition.DRAFT ;
			lbl_title.Left = Difinition.DRAFT * 2 ;
			// The title is seven grid cells wide and one cell high, using the cell size from
			// Common.getBasicSize.
			lbl_title.Width = basicSize.X * 7;
			lbl_title.Height = basicSize.Y ;
			lbl_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;			
			lbl_title.Font = Common.getBasicFont(initializer.getValue(Difinition.BASIC_FONT).Split(','));
			lbl_title.ForeColor = ColorControl.getColorRGBStr(initializer.getValue ( Difinition.FONT_COLOR ).Split(','));
			lbl_title.BackColor = ColorControl.getColorRGBStr(initializer.getValue ( Difinition.BOX_COLOR ).Split(','));
	
			int i ; 

			Point tmpPoint = new Point(0,0);
			// Corners are DRAFT square when the title is at least 2*DRAFT tall. Otherwise each
			// corner is half the title's height, so the top and bottom corners still fit stacked.
			// Example: DRAFT 5 and height 8 give 5 by 4 corners and zero-height side strips.
			if(lbl_title.Height >= Difinition.DRAFT *2 ){
				_kadosize = new Point ( Difinition.DRAFT , Difinition.DRAFT );
			}else{
				_kadosize = new Point ( Difinition.DRAFT , lbl_title.Height / 2 );
			}
			//	下に飾りを作成
			for ( i = 0 ; i < 4 ; i++ ){
				pic_kado[i] = new PictureBox();
				pic_kado[i].SizeMode = PictureBoxSizeMode.StretchImage ;
				pic_kado[i].Size = new Size(_kadosize);
				switch ( i ){
					case 0 :
						tmpPoint = new Point( Difinition.DRAFT  , Difinition.DRAFT  );
						_b = new Bitmap ( Difinition.IMG_PIC_KADO0 );
						break;
					case 1 :
						tmpPoint = new Point(lbl_title.Left + lbl_title.Width , Difinition.DRAFT  );
						_b = new Bitmap( Difinition.IMG_PIC_KADO1 );
						break;
					case 2 :
						tmpPoint = new Point(Difinition.DRAFT , lbl_title.Top + lbl_title.Height - _kadosize.Y ) ;
						_b = new Bitmap( Difinition.IMG_PIC_KADO2 );
						break;
					case 3 :
						tmpPoint = new Point(lbl_title.Width + lbl_title.Left , lbl_title.Top + lbl_title.Height - _kadosize.Y);
						_b = new Bitmap( Difinition.IMG_PIC_KADO3 );
						break;
					default:
						break;
			
				}
				// Shape pixels become BOX_COLOR and transparent-key pixels become BASE_COLOR. The
				// rounded corner therefore joins the box and blends into the form background.
				pic_kado [i].Image = new ImageControl(_b).convertBitmap( ColorControl.getColorRGBStr ( initializer.getValue ( Difinition.BOX_COLOR ).Split(',') )
					, (ColorControl.getColorRGBStr ( initializer.getValue ( Difinition.BASE_COLOR ).Split(',') ) ) ) ;
				pic_kado [i].Location = tmpPoint ;
				pic_kado [i].BackColor = Color.Transparent ;
			}
			//	左右にラインを作る
			for ( i = 0 ; i < 2 ; i ++ ){
				lbl_space[i] = new Label();
				lbl_space[i].Size = new Size(_kadosize.X, lbl_title.Height - ( _kadosize.Y * 2 ) );
				switch ( i ){
					case 0 :
						tmpPoint = new Point(lbl_title.Left - _kadosize.X , lbl_title.Top + _kadosize.Y );
						break;
					case 1 :
						tmpPoint = new Point( lbl_title.Left + lbl_title.Width , lbl_title.Top + _kadosize.Y );
						break;
				}
				lbl_space[i].Location = tmpPoint ;
				lbl_space[i].BackColor = ColorControl.getColorRGBStr ( initializer.getValue ( Difinition.BOX_COLOR ).Split ( ',' ) ) ;					
			}
		
			//	フォームに追加
			this.Controls.Add(lbl_title);
			this.Controls.AddRange ( lbl_space );
			this.Controls.AddRange ( pic_kado );
		}
		
		///	メモテキストボックスの作成
		private void createMemo(){
			string fontstr = initializer.getValue(Difinition.BASIC_FONT);
			string[] fonts = fontstr.Split(',');
			Point basicSize,_base,_kadosize;
			Bitmap _b = null;

			basicSize = Common.getBasicSize (this, oneBlock.Y,oneBlock.Y);
			_base = new Point ( this.Width , this.Height );


			txt_memo = new RichTextBox();
			txt_memo.Multiline = true ;
			// The Width and Height set below replace this size.
			txt_memo.Size = new Size ( (_base.X - (Difinition.DRAFT *2)) , ( _base.Y - ( (Difinition.DRAFT * 4) +(basicSize.Y * 2) ) ) ) ;
			txt_memo.BackColor = ColorControl.getColorRGBStr ( initializer.getValue ( Difinition.BOX_COLOR ).Split(',') ) ;
			txt_memo.BorderStyle = BorderStyle.None ;
			// Example: a 320-wide form with DRAFT 5 gives a 300-wide box at Left 10, ending at
			// 310. That leaves the 310–315 column for the right corners and strip.
			txt_memo.Width = _base.X - (Difinition.DRAFT * 4);
			// This leaves room for the title row above and the button row below. With height 220,
			// cell height 20 and DRAFT 5, the box is 180 tall at Top 30. It ends at 210, which is
			// DRAFT above the button at 195.
			txt_memo.Height = _base.Y - ( (Difinition.DRAFT *4 ) + (basicSize.Y * 2) );
			// Caps input at 5000 characters.
			txt_memo.MaxLength = 5000 ;
			txt_memo.ScrollBars = RichTextBoxScrollBars.None ;
			txt_memo.Top = basicSize.Y + Difinition.DRAFT * 2 ;
			txt_memo.Left = Difinition.DRAFT * 2 ;
			txt_memo.ForeColor = ColorControl.getColorRGBStr ( initializer.getValue ( Difinition.FONT_COLOR ).Split(',') ) ;
			txt_memo.Font = Common.getBasicFont(initializer.getValue(Difinition.BASIC_FONT).Split(','))  ;
			txt_memo.KeyDown += new KeyEventHandler(this.txt_memo_KeyDown);

					
			Point tmpPoint = new Point(0,0);
			int i ; 
			// Unlike the title, these corners are always DRAFT square, so the memo box must be at
			// least 2*DRAFT tall. Otherwise the side strips get a negative height.
			_kadosize = new Point ( Difinition.DRAFT , Difinition.DRAFT ); 
			//	下に飾りを作成
			for ( i = 0 ; i < 4 ; i++ ){
				pic_kado[i] = new PictureBox();
				pic_kado[i].SizeMode = PictureBoxSizeMode.StretchImage ;
				pic_kado[i].Size = new Size(_kadosize);
				switch ( i ){
					case 0 :
						tmpPoint = new Point(txt_memo.Left - _kadosize.X  , txt_memo.Top );
						_b = new Bitmap( Difinition.IMG_PIC_KADO0 );
						break;
					case 1 :
						tmpPoint = new Point(_base.X - ( Difinition.DRAFT  + _kadosize.X) , txt_memo.Top );
						_b = new Bitmap( Difinition.IMG_PIC_KADO1 );
						break;
					case 2 :
						tmpPoint = new Point(txt_memo.Left - _kadosize.X , txt_memo.Top + txt_memo.Height - _kadosize.Y ) ;
						_b = new Bitmap( Difinition.IMG_PIC_KADO2 );
						break;
					case 3 :
						tmpPoint = new Point(txt_memo.Width + txt_memo.Left , txt_memo.Top + txt_memo.Height - _kadosize.Y);
						_b = new Bitmap( Difinition.IMG_PIC_KADO3 );
						break;
					default:
						break;
			
				}
				pic_kado [i].Image = new ImageControl(_b).convertBitmap( ColorControl.getColorRGBStr ( initializer.getValue ( Difinition.BOX_COLOR ).Split(',') )
					, (ColorControl.getColorRGBStr ( initializer.getValue ( Difinition.BASE_COLOR ).Split(',') ) ) ) ;
				pic_kado [i].Location = tmpPoint ;
				pic_kado [i].BackColor = Color.Transparent ;
			}
			//	左右にラインを作る

			for ( i = 0 ; i < 2 ; i ++ ){
				lbl_space[i] = new Label();
				lbl_space[i].Size = new Size(_kadosize.X, txt_memo.Height - ( _kadosize.Y * 2 ) );
				switch ( i ){
					case 0 :
						tmpPoint = new Point(txt_memo.Left - _kadosize.X , txt_memo.Top	+ _kadosize.Y);
						break;
					case 1 :
						tmpPoint = new Point(_base.X - ( Difinition.DRAFT  + _kadosize.X) , txt_memo.Top + _kadosize.Y);
						break;
				}
				lbl_space[i].Location = tmpPoint ;
				lbl_space[i].BackColor = ColorControl.getColorRGBStr ( initializer.getValue ( Difinition.BOX_COLOR ).Split(',') ) ;
			}
						
			this.Controls.Add( txt_memo ) ;
			this.Controls.AddRange ( pic_kado ) ;
			this.Controls.AddRange ( lbl_space ) ;

		}
		
		//	ボタン生成
		private void createButton(){
			Point basicSize , _btn , _base ; 
			_btn = new Point(0,0);

			basicSize = Common.getBasicSize (this, oneBlock.Y,oneBlock.Y);
			_btn = new Point ( basicSize.X  , basicSize.Y ) ;//　ボタンサイズ
			_base = new Point ( this.Width , this.Height );	
			// Case 0 below replaces this starting point.
			Point tmpPoint = new Point(_base.X - ( _btn.X + Difinition.DRAFT ) ,Difinition.DRAFT );
			Bitmap _b = null ;	//　まず入れ物作っとく

			for ( int i = 0 ; i < btn_decide.Length ; i ++ ){
				btn_decide[i] = new PictureBox(); 
				btn_decide[i].Size = new Size ( _btn );	
				btn_decide[i].SizeMode = PictureBoxSizeMode.StretchImage ;
				btn_decide[i].Cursor = Cursors.Hand ;
				switch ( i ){
					case 0 :
						tooltip01.SetToolTip(btn_decide[i] , "閉じる[Ctl+S]");
						// transrateBitmap turns transparent-key pixels into Color.Transparent, so
						// the BASE_COLOR back color shows through the icon.
						_b = (new ImageControl ( new Bitmap ( Difinition.IMG_BTN_QUIT_A ) )).transrateBitmap();
						// Centers the button horizontally, DRAFT above the bottom edge. Example: a
						// 320 by 220 form with a 20 by 20 button gives (150, 195).
						tmpPoint = new Point ( (_base.X / 2) - ( _btn.X / 2) ,  _base.Y - ( _btn.Y + Difinition.DRAFT ) );
						break;
					case 1 :
						tooltip01.SetToolTip(btn_decide[i] , "Cancel");
						_b = (new ImageControl ( new Bitmap ( Difinition.IMG_BTN_QUIT_A ) )).transrateBitmap();
						tmpPoint = new Point ( _base.X - ( Difinition.DRAFT + _btn.X) ,  _base.Y - ( _btn.Y + Difinition.DRAFT ) );
						break;
				}
				// The click and hover handlers tell buttons apart by this name, so it must match
				// their "btn_decideN" cases.
				btn_decide[i].Name = "btn_decide" + i ;
				btn_decide[i].Location = tmpPoint ;
				btn_decide[i].BackColor = ColorControl.getColorRGBStr(initializer.getValue(Difinition.BASE_COLOR).Split(',')) ;
				btn_decide[i].ForeColor = ColorControl.getColorRGBStr(initializer.getValue(Difinition.BASE_COLOR).Split(',')) ;
				btn_decide[i].Image = _b ;
                btn_decide[i].Click += new System.EventHandler(this.btn_decide_Click);
				btn_decide[i].MouseEnter  += new EventHandler(this.btn_decide_MouseEnter);
				btn_decide[i].MouseLeave  += new EventHandler(this.btn_decide_MouseLeave);
			}

			this.Controls.AddRange(btn_decide );

		}
		///	タスクファイルを作る
		public void writeTaskFile(){
			// TASK_DIR is joined to the key directly, so it must end with a path separator. This
			// matches how TaskTable opens files (task_dir + filename).
			string FName = Difinition.TASK_DIR + OPENNOW.Y + OPENNOW.M + OPENNOW.D ;
			if ( (txt_memo.Text).Length == 0 ){
				// An empty memo removes the day's file. File.Delete does nothing when the file is
				// absent.
				File.Delete ( FName );
				return ;
			}
			// Overwrites the file in Shift_JIS, the code page 932 that TaskTable reads with. The
			// in-memory taskTable is not updated.
			StreamWriter sw = new StreamWriter(FName , false , System.Text.Encoding.GetEncoding("Shift_JIS"));
			sw.Write ( txt_memo.Text );
			sw.Close ();
		}
		#endregion
		#region   イベント処理
		private void FormCalmemo_Load(object sender, System.EventArgs e)
		{
			// The fade-in runs through Invoke on the UI thread and sleeps between opacity steps,
			// so the form does not respond during the fade.
			formMe.appear();	//　フォーム表示
		}
		private void FormCalmemo_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void FormCalmemo_MouseMove(object sender, MouseEventArgs e)
		{
		}

		private void FormCalmemo_MouseUp(object sender, MouseEventArgs e)
		{
		}

		private  void btn_decide_Click(object sender, System.EventArgs e){
			switch ( ((PictureBox)sender).Name ) {
				case "btn_decide0" :
					writeTaskFile();
					// invisible fades the form out synchronously, so Close only runs once opacity
					// has reached 0.
					formMe.invisible();
					Close();
					break ;
				// Closes without saving. It is reached only if a button with this name exists.
				case "btn_decide1" :
					formMe.invisible();
					Close();
					break ;
			}
		}
		
		private  void btn_decide_MouseEnter(object sender, System.EventArgs e){
			switch ( ((PictureBox)sender).Name ) {
				case "btn_decide0" :
					// Hovering shows the B image, and leaving btn_decide0 restores the A image.
					// Each swap builds a new Bitmap from file.
					btn_decide[0].Image = (new ImageControl ( new Bitmap ( Difinition.IMG_BTN_QUIT_B ) )).transrateBitmap();
					break ;
				case "btn_decide1" :
					btn_decide[0].Image = (new ImageControl ( new Bitmap ( Difinition.IMG_BTN_QUIT_B ) )).transrateBitmap();
					break ;
			}
		}

		private  void btn_decide_MouseLeave(object sender, System.EventArgs e){
			switch ( ((PictureBox)sender).Name ) {
				case "btn_decide0" :
					btn_decide[0].Image = (new ImageControl ( new Bitmap ( Difinition.IMG_BTN_QUIT_A ) )).transrateBitmap();
					break ;
				case "btn_decide1" :
					btn_decide[0].Image = (new ImageControl ( new Bitmap ( Difinition.IMG_BTN_QUIT_B ) )).transrateBitmap();
					break ;
			}
		}
		private void txt_memo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+S follows the same path as btn_decide0: save, fade out, close.
			if ( e.Control && ( Difinition.KEY_S ==  (int)e.KeyCode) ) {
				writeTaskFile();
				formMe.invisible();
				Close();
			}
		}		
		#endregion
	}

	/// <summary>
	/// Error の概要の説明です。
	/// </summary>
	public class Error : ApplicationException
	{
		/// <summary>
		/// Constructing the exception shows the message box and requests application exit. A throw
		/// that uses it still propagates to the caller.
		/// </summary>
		public Error( System.Exception e){
			MessageBox.Show( e.ToString ( ) , "Error occur:" ) ;
			Application.Exit () ;
		}
	}
}
