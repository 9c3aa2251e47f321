/*
 * Builds a borderless settings window in code and writes the user's choices back through an
 * Initializer. The three-argument constructor calls initialize, which creates the Initializer and
 * then lays out four sections at fixed coordinates: eight colour swatches, twelve icon browsers, a
 * font preview and two opacity bars, plus save and cancel pictures. Pending choices are held in
 * the controls and fields themselves: each swatch's BackColor, the Name of each icon PictureBox,
 * item_font and opacityValue. Clicking the save picture runs refrectInitializer, which writes
 * these under their keys, copies chosen icon images into the skin temp folder and saves the file;
 * the cancel picture closes without writing anything.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;



namespace evnonix
{
	/// <summary>
	/// 設定画面のフォーム
	/// </summary>
	public class FormSet : System.Windows.Forms.Form
	{
		//ポジション（x）
		private int TOP ;
		//ポジション（y）
		private int LEFT ;
		//透明度（１）
		private double OPACITY;

		/// <summary>
		/// Sizes both colour label arrays; createColorSet indexes buf[0] and buf[1] up to this
		/// length, so it must equal the eight colour keys listed there.
		/// </summary>
		private static int COLOR_ITEMS = 8;
		/// <summary>
		/// Sizes the four per-icon arrays; createButtonSet loops over the twelve captions in
		/// jag_item_btn[1] and refrectImageFile loops to this constant, so both counts must stay
		/// equal.
		/// </summary>
		private static int BTN_ITEMS   = 12;
		private static int OPACITY_ITEMS   = 2;
		
		//プロパティファイル読み込みクラスの生成
		private Initializer initializer;
		// フォームのコントロールクラスの生成
		private FormControl formMe;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lbl_font;
		
		/// <summary>
		/// btn_item_color entries are the clickable swatches: Name carries the settings key and
		/// BackColor the pending colour, both read back on save.
		/// </summary>
		private System.Windows.Forms.Label[] item_color = new Label[FormSet.COLOR_ITEMS];
		private System.Windows.Forms.Label[] btn_item_color = new Label[FormSet.COLOR_ITEMS];
		
		/// <summary>
		/// Per icon, false until the first forward press in moveImageView, which then shows the
		/// first listed file instead of stepping past it.
		/// </summary>
		private bool[] pic_touch = new bool[FormSet.BTN_ITEMS];
		/// <summary>
		/// Each Name starts as the item index ("0" to "11") and becomes a full image path once the
		/// user browses; refrectImageFile tells the two apart by length.
		/// </summary>
		private System.Windows.Forms.PictureBox[] pic_item_btn = new PictureBox[FormSet.BTN_ITEMS];
		/// <summary>
		/// Position of the displayed image within the directory listing built by moveImageView.
		/// </summary>
		private int[] idx_item_btn = new int[FormSet.BTN_ITEMS];
		/// <summary>
		/// Row [0] holds current image paths, [1] captions and [2] skin directories; index i in
		/// every row refers to the same icon.
		/// </summary>
		private string[][] jag_item_btn = new string[3][];
		private System.Windows.Forms.Label[] lbl_size = new Label[FormSet.BTN_ITEMS];

		private System.Windows.Forms.Label[] item_opacity =new Label[FormSet.OPACITY_ITEMS];
		/// <summary>
		/// Opacity scaled by ten as whole numbers, e.g. 0.8 is kept as 8; trackBar_ValueChanged
		/// updates it and refrectInitializer divides by 10.0 when saving.
		/// </summary>
		private int[] opacityValue = new int[FormSet.OPACITY_ITEMS];
		private evnonix.CustomTrackBar[] trackBar = new CustomTrackBar[FormSet.OPACITY_ITEMS];
		private System.Windows.Forms.PictureBox pictureBox2;
		/// <summary>
		/// Scratch key and caption rows: createColorSet fills them with colour data, then
		/// createOpacitySet overwrites them with the opacity pair, so colour keys survive only in
		/// the swatch Names.
		/// </summary>
		private string[][] buf = new string[2][];
		
		/// <summary>
		/// BK_COLOR is the form background and the backdrop passed when recolouring bitmaps;
		/// LBL_COLOR is used for captions and section headers.
		/// </summary>
		private System.Drawing.Color BK_COLOR = Color.LightGray;// 背景（単独）
		private System.Drawing.Color LBL_COLOR = Color.Gray;//LBL（単独）
		/// <summary>
		/// Pending font as "name,size,style", written to BASIC_FONT on save.
		/// </summary>
		private string item_font;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// Runs only the designer setup; initialize is not called, so no settings sections are
		/// built and formMe stays unset.
		/// </summary>
		public FormSet()
		{
			InitializeComponent();
		}
		/// <summary>
		/// InitializeComponent must run first because initialize configures pictureBox1 and
		/// pictureBox2, which it creates; opa seeds the main-form opacity bar.
		/// </summary>
		public FormSet(int x,int y,double opa)
		{
			InitializeComponent();
			TOP     = x;
			LEFT    = y;
			OPACITY = opa;
			initialize();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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
		}

		#region Windows フォーム コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Location = new System.Drawing.Point(40, 608);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(60, 30);
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox2.Location = new System.Drawing.Point(144, 608);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(60, 30);
			this.pictureBox2.TabIndex = 9;
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
			// 
			// FormSet
			// 
			this.ClientSize = new System.Drawing.Size(300, 700);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FormSet";
			this.ShowInTaskbar = false;
			this.Text = "FormSet";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormSet_MouseDown);
			this.Load += new System.EventHandler(this.FormSet_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormSet_MouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormSet_MouseMove);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Main(ユーザー処理部）
		/// </summary>
		/// <param name="args">引数なし</param>
		/// <returns>なし</returns>
		private void initialize()
		{
			
			// Created before anything else because every create method below reads its starting
			// values from it.
			initializer = Common.createInitializer();
			
			// Sections sit at fixed positions: colour header at y 10, icons at 200, font at 470,
			// opacity at 520, with save and cancel at 608.
			createForm();
			
			createColorSet();
			
			createButtonSet();
			
			createFontSet();
			
			createOpacitySet();
			
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// フォームの形を作る
		/// </summary>
		/// <param name="args">引数なし</param>
		/// <returns>なし</returns>	
		private void createForm()
		{
			// フォームの開始位置
			this.StartPosition = FormStartPosition.CenterParent;
			
			// フォームのサイズを決める
			string[] size = initializer.getValue(Difinition.FORM_SIZE).Split(',');
			this.Width = Int32.Parse("240");
			this.Height = Int32.Parse("650");
		
			// フォームの透明度の設定、無駄だということが判明・・・
			this.Opacity = 1.0;
			
            // フォームの透明色を決める
            string[] color = initializer.getValue(Difinition.BASE_COLOR).Split(',');
            ColorControl.getColorRGBStr(color);
            // TransparencyKey turns every form pixel drawn in this colour see-through, while the
            // rest of the form keeps BK_COLOR.
            Color tc = new ColorControl().getTransparentColor();
            this.TransparencyKey = tc;
            
			this.BackColor = BK_COLOR;
			

			
			// フォームのハンドリングの設定
			formMe = new FormControl(this);
			

			
			// PictureBox画像表示
			this.item_font = initializer.getValue(Difinition.BASIC_FONT).Split(',')[0]+","
						    + initializer.getValue(Difinition.BASIC_FONT).Split(',')[1]+","
						    + initializer.getValue(Difinition.BASIC_FONT).Split(',')[2];
			
			// The save picture; its Click handler runs refrectInitializer.
			this.pictureBox1.Image = new ImageControl(new Bitmap(Difinition.IMG_PIC_SAVE)).transrateBitmap();
			this.pictureBox1.Cursor = Cursors.Hand;
			this.Controls.Add(this.pictureBox1);
			
			// The cancel picture; its Click handler closes the form without writing settings.
			this.pictureBox2.Image = new ImageControl(new Bitmap(Difinition.IMG_PIC_CANCEL)).transrateBitmap();;
			this.pictureBox2.Cursor = Cursors.Hand;
			this.Controls.Add(this.pictureBox2);
		}
		
		/// <summary>
		/// 色設定部分を作る
		/// </summary>
		/// <param name="args">引数なし</param>
		/// <returns>なし</returns>	
		private void createColorSet()
		{
			// ラベルを張る
			//LBLの作成
            Label lbl = new Label();
            
            // The header is 200 by 20 at (20,10); decorateLabel then adds its end caps just
            // outside these bounds, so the size must be set first.
            lbl.Width = Int32.Parse("200");
            lbl.Height = Int32.Parse("20");
            lbl.Top =  Int32.Parse("10");
            lbl.Left = Int32.Parse("20");
            lbl.Text = "カラー";
            decorateLabel(lbl,LBL_COLOR,BK_COLOR);
            lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Controls.Add(lbl);
			
			// 選択のバーと見た目のラベルを配置
            
            this.buf[0] = new string[]{Difinition.BASE_COLOR,
            Difinition.FONT_COLOR,
            Difinition.BOX_COLOR,
            Difinition.SUNDAY,Difinition.SATURDAY,
            Difinition.TODAY_COLOR,
            Difinition.TASK_COLOR,
            Difinition.HOLIDAY_COLOR
            };
            // Captions pair index for index with the keys in buf[0].
            this.buf[1] = new string[]{
            "背景色（全体）",
            "文字色（全体）",
            "メモ欄",
            "日曜日",
            "土曜日",
            "マーク（今日）",
            "マーク（予定）",
            "マーク（祝日）"
            };
            // p1 is the caption size and p2 the swatch size; row i sits at y 35+20i with the
            // swatch at x 20+120=140, so the last row (i=7) is at y 175.
            Point p1 = new System.Drawing.Point(120,20);
			
            Point p2 = new System.Drawing.Point(80,20);
            for (int i = 0;i < this.item_color.Length;i++)
			{
				
				// 項目名を入れる
				this.item_color[i] = new System.Windows.Forms.Label();
				this.item_color[i].Text = this.buf[1][i];
				this.item_color[i].Size = new System.Drawing.Size(p1);
				this.item_color[i].Top = Int32.Parse("35") + p1.Y*i;
				this.item_color[i].Left = Int32.Parse("20");
				this.item_color[i].ForeColor = LBL_COLOR;
				this.item_color[i].TextAlign = System.Drawing.ContentAlignment.BottomLeft;
				
				// 色変更ボタン
				this.btn_item_color[i] = new System.Windows.Forms.Label();
			    // The key doubles as the control Name, which the click handler uses to find the
			    // row and refrectInitializer uses as the key to write.
			    this.btn_item_color[i].Name = this.buf[0][i];
				this.btn_item_color[i].Left = this.item_color[i].Left + this.item_color[i].Width;
				this.btn_item_color[i].Top = this.item_color[i].Top;
				this.btn_item_color[i].Size = new System.Drawing.Size(p2);
				this.btn_item_color[i].Text = "変更";
				this.btn_item_color[i].Cursor = Cursors.Hand;
				this.btn_item_color[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				// The stored value is a comma-separated colour string for this key, parsed into
				// the starting swatch colour.
				this.btn_item_color[i].BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(this.buf[0][i]).Split(',')) ;
				this.btn_item_color[i].Image = new ImageControl(new Bitmap(Difinition.IMG_PIC_MARU)).convertBitmap(this.btn_item_color[i].BackColor,this.BK_COLOR);                
				// XOR with 0xFFFFFF inverts the RGB bits and keeps alpha, so text stays readable:
				// red FF0000 gives cyan 00FFFF.
				this.btn_item_color[i].ForeColor = Color.FromArgb(ColorControl.getColorRGBStr(this.initializer.getValue(this.buf[0][i]).Split(',')).ToArgb() ^ 0xffffff);
				this.btn_item_color[i].Click += new System.EventHandler(this.btn_item_color_Click);
			}
			this.Controls.AddRange(this.btn_item_color);
			this.Controls.AddRange(this.item_color);
		}
		
		/// <summary>
		/// ボタン設定部分を作る
		/// </summary>
		/// <param name="args">引数なし</param>
		/// <returns>なし</returns>	
		private void createButtonSet()
		{
			// ラベルを張る
			//LBLの作成
            Label lbl = new Label();
            
            lbl.Width = Int32.Parse("200");
            lbl.Height = Int32.Parse("20");
            // Icon rows start at y 225 and step by 20, so the twelfth (i=11) sits at 445, just
            // above the font header at 470.
            lbl.Top =  Int32.Parse("200");
            lbl.Left = Int32.Parse("20");
            lbl.Text = "アイコン　※再起動後有効になります";
            lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            decorateLabel(lbl,LBL_COLOR,BK_COLOR);
            
            this.Controls.Add(lbl);
			
            
			// 選択のバーと見た目のラベルを配置
            this.jag_item_btn[0] = new string[]{
            Difinition.IMG_BTN_PY_A,
            Difinition.IMG_BTN_PM_A,
            Difinition.IMG_BTN_NY_A,
            Difinition.IMG_BTN_NM_A,
            Difinition.IMG_BTN_MEMO_A,
            Difinition.IMG_BTN_LIST_A,
            Difinition.IMG_BTN_TIMER_A,
            Difinition.IMG_BTN_SET_A,
            Difinition.IMG_BTN_QUIT_A,
            Difinition.IMG_LBL_TODAY,
            Difinition.IMG_LBL_TASK,
            Difinition.IMG_LBL_HOLIDAY
            };
            this.jag_item_btn[1] = new string[]{
            "矢印－左大",
            "矢印－左小",
            "矢印－右大",
            "矢印－右小",
            "メモ",
            "スケジュール",
            "タイマー",
            "設定",
            "閉じる",
            "今日マーク",
            "予定マーク",
            "祝日マーク"
            };
            this.jag_item_btn[2] = new string[]{
            Difinition.SKIN_PY,
            Difinition.SKIN_PM,
            Difinition.SKIN_NY,
            Difinition.SKIN_NM,
            Difinition.SKIN_MEMO,
            Difinition.SKIN_LIST,
            Difinition.SKIN_TIMER,
            Difinition.SKIN_SET,
            Difinition.SKIN_QUIT,
            Difinition.SKIN_TODAY,
            Difinition.SKIN_TASK,
            Difinition.SKIN_HOLI
            };
			
			for (int i = 0;i < this.jag_item_btn[1].Length;i++)
			{
				this.pic_item_btn[i] = new System.Windows.Forms.PictureBox();
				// Each item starts untouched at listing index 0; see moveImageView for how the
				// first forward press uses this.
				this.idx_item_btn[i] = 0;//リセットボタン
				this.pic_touch[i]    = false;// 初期化ボタン
				// btn_item_btn_Click reads the first two characters of an arrow button's Name as
				// this index and the third as the direction, so the prefix built from this Name
				// must be exactly two characters.
				this.pic_item_btn[i].Name = i.ToString();
				this.pic_item_btn[i].Height  = 20;
				this.pic_item_btn[i].Width   = 20;
				
				this.lbl_size[i] = new System.Windows.Forms.Label();
				
				// Row i is laid out at x 20 and y 225+20i, using the current image file and
				// caption for that item.
				this.createImageOne(this.pic_item_btn[i],this.lbl_size[i],20 , 225 + i*this.pic_item_btn[i].Height ,this.jag_item_btn[0][i],this.jag_item_btn[1][i]);
			}
			
		}
		
		/// <summary>
		/// ボタン設定部分の部品を作る
		/// </summary>
		/// <param name="p">画像を表示するPictureBox</param>
		/// <param name="label2">サイズを表示するラベル</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="now">現在の画像ファイル</param>
		/// <param name="name">項目名</param>
		/// <returns>なし</returns>	
		private void createImageOne(PictureBox p,Label label2,int x,int y,string now,string name)
		{
			// The image is stretched into the 20 by 20 box, while the size label reports the
			// bitmap's real dimensions.
			p.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            Label lbl = new Label();
            Button [] bt = {new Button(),new Button()};
            
            lbl.Left = x;
            lbl.Top  = y;
            lbl.Width= Int32.Parse("80");
            lbl.Height= Int32.Parse("20");
            lbl.Text = name;
            lbl.ForeColor = LBL_COLOR;

            Bitmap b = new ImageControl(new Bitmap (now)).transrateBitmap();
            p.Image  = b;
            p.Top    = y;
            // With x 20, a caption at Left 20 and width 80, the picture lands at 20+20+80=120.
            p.Left   = x + lbl.Left + lbl.Width;
            
            // ←
            bt[0].Width = Int32.Parse("10");
            bt[0].Height= 20;
            // The back arrow is 10 wide at p.Left-20, i.e. x 100 for the layout above.
            bt[0].Left  = p.Left-20-0;
            bt[0].Top   = y;
			bt[0].FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			bt[0].ForeColor = Color.LightGray;
			// Suffix "0" marks the back arrow and "1" the forward arrow; btn_item_btn_Click maps
			// them to -1 and +1.
			bt[0].Name  = Common.conv2Char(p.Name)+"0";
			bt[0].Image = new ImageControl(new Bitmap(Difinition.IMG_PIC_DELTA_L)).transrateBitmap();
			bt[0].Click+=new EventHandler(btn_item_btn_Click);
			bt[0].Cursor= Cursors.Hand;
			
			
			// サイズ
			label2.Left = p.Left+p.Width;
            label2.Top   = y;
            label2.Width = Int32.Parse("50");
            label2.Height = Int32.Parse("20");

			// Shows the real bitmap size, e.g. "16×16".
			label2.Text   =(b.Size.Width)+"×"+(b.Size.Height);
			label2.Font = new Font("tahoma",Single.Parse("7"));
			label2.TextAlign =System.Drawing.ContentAlignment.BottomCenter;
			
			// →
            bt[1].Width = Int32.Parse("10");
            bt[1].Height= 20;
            // The size label starts at p.Left+p.Width (140) and is 50 wide, so the forward arrow
            // sits at 140+50+10=200.
            bt[1].Left  = label2.Left+label2.Width+10;
            bt[1].Top   = y;
            bt[1].FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            bt[1].ForeColor = Color.LightGray;
            bt[1].Image = new ImageControl(new Bitmap(Difinition.IMG_PIC_DELTA_R)).transrateBitmap();
			bt[1].Name  = Common.conv2Char(p.Name)+"1";
			bt[1].Click+=new EventHandler(btn_item_btn_Click);
			bt[1].Cursor= Cursors.Hand;
			

			// The picture, caption and size label join the form only here, after all positions
			// depend on one another.
			this.Controls.Add(p);
			this.Controls.Add(lbl);
			this.Controls.Add(label2);
			
			this.Controls.AddRange(bt);
		}
		
		
		/// <summary>
		/// フォント設定部分を作る
		/// </summary>
		/// <param name="args">引数なし</param>
		/// <returns>なし</returns>	
		private void createFontSet()
		{
			//LBLの作成
            Label lbl = new Label();
            
            // The font header is at y 470; the preview label sits below at 490 with its change
            // button at x 20+160=180.
            lbl.Width = Int32.Parse("200");
            lbl.Height = Int32.Parse("20");
            lbl.Top =  Int32.Parse("470");
            lbl.Left = Int32.Parse("20");
            lbl.Text = "フォント";
            lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			decorateLabel(lbl,LBL_COLOR,BK_COLOR);
            
            this.lbl_font = new Label();
            this.lbl_font.Width = Int32.Parse("160");
            this.lbl_font.Height = Int32.Parse ("20");
            this.lbl_font.Top =  Int32.Parse("490");
            this.lbl_font.Left = Int32.Parse("20");
			// The preview label is drawn in the saved font itself, and its text shows name, size
			// and style.
			this.lbl_font.Font = Common.getBasicFont(this.initializer.getValue(Difinition.BASIC_FONT).Split(','));
			this.lbl_font.Text = this.lbl_font.Font.Name+":"+this.lbl_font.Font.Size+":"+this.lbl_font.Font.Style;
			this.lbl_font.TextAlign = System.Drawing.ContentAlignment.BottomLeft;

            
            Button btn = new Button();
            btn.Click+= new EventHandler(btnFont_Click);
			btn.Text = "変更";
			btn.Top  = Int32.Parse("495");
			btn.Left = this.lbl_font.Left+this.lbl_font.Width;
			btn.Width= Int32.Parse("40");
			btn.Height= Int32.Parse("20");
			
			this.Controls.Add(lbl);
			this.Controls.Add(this.lbl_font);
			this.Controls.Add(btn);
		}
		
		/// <summary>
		/// 透明度設定部分を作る
		/// </summary>
		/// <param name="args">引数なし</param>
		/// <returns>なし</returns>	
		private void createOpacitySet()
		{
			//LBLの作成
			Label lbl = new Label();

			
			lbl.Width = Int32.Parse("200");
			lbl.Height = Int32.Parse("20");
			lbl.Top =  520 ;
			lbl.Left = Int32.Parse("20");
			lbl.Text = "透明度";
			lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.decorateLabel(lbl,this.LBL_COLOR,this.BK_COLOR);
			
			this.Controls.Add(lbl);
			
			
			
			// buf now holds the opacity keys; each row label keeps its key in Name for
			// refrectInitializer.
			this.buf[0] = new string[]{Difinition.FORM_OPACITY,Difinition.OPACTY_GAP};
			this.buf[1] = new string[]{"メインフォーム","サブフォーム"};

			Point p1 = new System.Drawing.Point(70,20);
			for (int i = 0;i < this.item_opacity.Length;i++)
			{
				
				// 項目名を入れる
				this.item_opacity[i] = new System.Windows.Forms.Label();
				this.item_opacity[i].Text = this.buf[1][i];
				this.item_opacity[i].Name = this.buf[0][i];
				this.item_opacity[i].Size = new System.Drawing.Size(p1);
				// Rows at y 550 and 570, beside the bars created below.
				this.item_opacity[i].Top = 550 + p1.Y*i;
				this.item_opacity[i].Left = Int32.Parse("20");
				this.item_opacity[i].ForeColor = this.LBL_COLOR;
				this.item_opacity[i].TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			
			}
			
			
			
			
			// Scaled by ten and truncated: a constructor value of 0.75 starts the main bar at 7.
			this.opacityValue[0] = (int)(this.OPACITY*10.0);
			// The sub-form value comes from the stored string; Double.Parse follows the current
			// culture, so "0.5" becomes 5 under a culture that uses a dot.
			this.opacityValue[1] = (int)((Double.Parse(initializer.getValue(this.buf[0][1])))*10.0);
			
			this.Controls.AddRange(this.item_opacity);

			// Both bars are at x 110 and 100 wide; their names "tr0" and "tr1" are what
			// trackBar_ValueChanged matches to pick the opacityValue slot.
			this.createCustomTrackBar(110,item_opacity[0].Top,100,20,this.opacityValue[0],this.trackBar[0],"tr0");
			this.createCustomTrackBar(110,item_opacity[1].Top,100,20,this.opacityValue[1],this.trackBar[1],"tr1");
			
			

		}
		
		/// <summary>
		/// 変更用バーを作る
		/// </summary>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="w">幅</param>
		/// <param name="h">高さ</param>
		/// <param name="def">初期値</param>
		/// <param name="tr">トラックバー</param>
		/// <param name="name">トラックバーの名前</param>
		/// <returns>なし</returns>	
		private void createCustomTrackBar(int x,int y,int w,int h,int def,evnonix.CustomTrackBar tr,String name)
		{
			// The bar is created, wired and added to Controls here; afterwards it is reached only
			// as the sender of ValueChanged, whose Name selects the slot.
			tr = new CustomTrackBar();
			tr.Width = w;
			tr.Height = h;
			tr.Left = x;
			tr.Top = y;
			// Default takes the scaled opacity, so a stored 0.8 starts the bar at 8.
			tr.Default = def;
			tr.Name = name;
			tr.Max = 11;
			tr.ValueChanged +=new CustomTrackBar.DelegateNegavie(trackBar_ValueChanged);
			 this.Controls.Add(tr);
			
			//薄さを表すラベルを追加
			Label l1 = new Label();
			// "薄" is a 15-wide label ending at the bar's left edge, and "濃" starts at its right
			// edge x+w.
			l1.Width = 15;
			l1.Height = h;
			l1.Top = y;
			l1.Left = x - l1.Width;
			l1.Text = "薄";
			l1.ForeColor = this.LBL_COLOR;
			l1.Font = new Font("tahoma",8);
			l1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
			
			Label l2 = new Label();
			l2.Width = 15;
			l2.Height = h;
			l2.Top = y;
			l2.Left = x + w;
			l2.Text = "濃";
			l2.ForeColor = this.LBL_COLOR;
			l2.Font = new Font("tahoma",8);
			l2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
			
			this.Controls.Add(l1);
			this.Controls.Add(l2);
			
		}
		
		/// <summary>
		/// ラベルを飾る
		/// </summary>
		/// <param name="lbl">引数１。考えるラベルの名称。</param>
		/// <param name="lblColor">引数２。ラベルの色。</param>
		/// <param name="behind">引数３。背景色</param>
		/// <returns>なし</returns>	
		private void decorateLabel(Label lbl,Color lblColor,Color behind)
		{
			// Makes a label look like a rounded bar: it recolours the label, adds four DRAFT-sized
			// corner pictures just outside its left and right edges, and two DRAFT-wide strips
			// filling between the corners. For a label at (20,10) sized 200 by 20, corners go to
			// (20-DRAFT,10), (220,10), (20-DRAFT,30-DRAFT) and (220,30-DRAFT), with strips
			// 20-2·DRAFT tall starting at y 10+DRAFT. The label must already be positioned and
			// sized.
			Bitmap b=null;
			PictureBox [] pic_k = new PictureBox[4];
			// カドを作る

			
			Label[] l = new Label[2];
			Point p = new Point(0,0);
			Point p2 = new Point(Difinition.DRAFT,Difinition.DRAFT);
			
			// The label's colours are inverted relative to the form: its background takes lblColor
			// and its text the backdrop colour.
			lbl.BackColor = lblColor;
			lbl.ForeColor = behind;
			
			
			
			for(int i=0;i<4;i++){
				
				pic_k[i] = new PictureBox();
				pic_k[i].SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
				pic_k[i].Size = new Size(p2);
				switch(i)
				{
					case 0:
						p = new Point(lbl.Left-p2.X,lbl.Top);
						b = new Bitmap(Difinition.IMG_PIC_KADO0);
						break;
					case 1:
						p = new Point(lbl.Left+lbl.Width,lbl.Top);
						b = new Bitmap(Difinition.IMG_PIC_KADO1);
						break;
					case 2:
						p = new Point(lbl.Left-p2.X,lbl.Height+lbl.Top-p2.Y);
						b = new Bitmap(Difinition.IMG_PIC_KADO2);
						break;
					case 3:
						p = new Point(lbl.Left+lbl.Width,lbl.Height+lbl.Top-p2.Y);
						b = new Bitmap(Difinition.IMG_PIC_KADO3);
						break;
				}
				// Each corner bitmap is recoloured with the label and backdrop colours so it
				// blends into both.
				pic_k[i].Image = new ImageControl(b).convertBitmap(lblColor,behind);
				pic_k[i].Location = p;
				pic_k[i].BackColor = System.Drawing.Color.Transparent;
			}
			
			for(int i=0;i<2;i++)
			{
				
				
				l[i] = new Label();
				l[i].Size = new Size(p2.X,lbl.Height-(p2.Y*2));
				switch(i)
				{
					case 0:
						p = new Point(lbl.Left-p2.X,lbl.Top+p2.Y);
						break;
					case 1:
						p = new Point(lbl.Left+lbl.Width,lbl.Top+p2.Y);
						break;
				}
				l[i].Location = p;
				l[i].BackColor = lblColor;
				
			}
			
			// Only the decorations are added here; the caller adds the label itself.
			this.Controls.AddRange(pic_k);
			this.Controls.AddRange(l);
		}
		
		/// <summary>
		/// アイコン画像を切り替える
		/// </summary>
		/// <param name="btnIndex">項目の番号</param>
		/// <param name="updn">移動方向（-1:前、1:次）</param>
		/// <returns>なし</returns>	
		private void moveImageView(int btnIndex,int updn)
		{
			// Steps an icon through the "*a.bmp" files in its skin folder, in the order GetFiles
			// returns them. With three files and a fresh item, forward shows file 0 (index stays
			// 0), then file 1, then file 2, and a further forward press stops at the end. Back at
			// index 0 does nothing, and an empty folder leaves the picture unchanged because 0 >=
			// -1 returns at once.
			ArrayList list = new ArrayList();
			// File paths are built by appending the file name to this directory string, so it must
			// end with a separator.
			DirectoryInfo di = new DirectoryInfo(this.jag_item_btn[2][btnIndex]);
			foreach(FileInfo fi in di.GetFiles("*a.bmp"))
			{
				// 配列に入れ続ける
				list.Add(fi.Name);
			}
			
			// Bounds check before any image is loaded: forward stops at the last listed index and
			// back stops at 0.
			if(updn == 1)
			{
				// 一番後ろだったら
				if(this.idx_item_btn[btnIndex] >= list.Count-1)
				{
					return;
				}
			}
			else
			{
				// 一番頭だったら
				if(this.idx_item_btn[btnIndex] == 0)
				{
					return;
				}
			}
			
			
			// The first forward press shows list[0] without advancing, since until then the
			// picture shows the configured file rather than a listed one.
			if(!this.pic_touch[btnIndex])
			{
				if(updn > 0)
				{
					this.pic_touch[btnIndex] = true;
					Bitmap b = new ImageControl(new Bitmap(this.jag_item_btn[2][btnIndex]+(string)list[this.idx_item_btn[btnIndex]])).transrateBitmap();
					this.pic_item_btn[btnIndex].Image = b;
					// Storing the full path in Name marks the item as changed; refrectImageFile
					// copies any item whose Name is longer than four characters.
					this.pic_item_btn[btnIndex].Name = this.jag_item_btn[2][btnIndex]+(string)list[this.idx_item_btn[btnIndex]];
					this.lbl_size[btnIndex].Text = (b.Size.Width)+"×"+(b.Size.Height);
					this.idx_item_btn[btnIndex] = 0;
					return;
				}
			}
			
			
			// Normal step: load the neighbouring file in the chosen direction, show it, and
			// advance the index.
			Bitmap b2 = new ImageControl(new Bitmap(this.jag_item_btn[2][btnIndex]+(string)list[this.idx_item_btn[btnIndex]+updn])).transrateBitmap();
			this.pic_item_btn[btnIndex].Image = b2;
			this.pic_item_btn[btnIndex].Name = this.jag_item_btn[2][btnIndex]+(string)list[this.idx_item_btn[btnIndex]+updn];
			
			// サイズ
			this.lbl_size[btnIndex].Text = b2.Size.Width+"×"+b2.Size.Height;
			this.idx_item_btn[btnIndex]  = this.idx_item_btn[btnIndex]+updn;
		}
		
		/// <summary>
		/// 設定を保存してフォームを閉じる
		/// </summary>
		/// <param name="args">なし。</param>
		/// <returns>なし。</returns>	
		private void refrectInitializer()
		{
			// Writes each swatch colour as "r,g,b" under the key kept in its Name, then the font,
			// image copies and opacities, and saves to SETFILE only after every value is set.
			for (int i = 0;i < this.btn_item_color.Length;i++)
			{
				
				// 配列の中身をStringに変換
				string[] rgb = ColorControl.getRGBStrFromColor(btn_item_color[i].BackColor);
				
				//ファイルに書き込む
				string sentence = rgb[0]+","+rgb[1]+","+rgb[2];
				this.initializer.setValue(btn_item_color[i].Name,sentence);
			}
			
			this.initializer.setValue(Difinition.BASIC_FONT,this.item_font);
				
			this.refrectImageFile();
			
			// Values go back from tenths to a fraction, e.g. 8 becomes "0.8" via ToString in the
			// current culture.
			for (int i = 0;i < this.item_opacity.Length;i++)
			{
				// 何かで割り切れるようにしないとめんどくさいことになった
				this.initializer.setValue(this.item_opacity[i].Name, (this.opacityValue[i]/10.0).ToString());
			}
			
			this.initializer.save(Difinition.SETFILE);
			
			// フォームを消す
			this.formMe.invisible();
			// Hidden through formMe first, then closed; the save is already complete by now.
			this.Close();
		}
		
		/// <summary>
		/// Copies each newly chosen icon image, and its "b" counterpart when one exists, into
		/// SKIN_TMP under a name taken from its parent folder.
		/// </summary>
		private void refrectImageFile()
		{
			
			// 1つでもイメージシートに変更がないか
			bool changed = false;
			// The temp folder is created once, on the first changed item.
			for(int i=0;i<FormSet.BTN_ITEMS;i++)
			{
				string str = this.pic_item_btn[i].Name;
				// Untouched items still carry index names "0" to "11", at most two characters, so
				// only browsed paths pass this test.
				if(str.Length > 4)
				{
				
					// The parent folder is taken from the second-to-last '/'-separated piece, so
					// the path needs at least one '/'.
					string[] tmp = str.Split('/');	
					
					if(!changed)
					{
						Directory.CreateDirectory(Difinition.SKIN_TMP);
						changed = true ;
					}
					
					// The companion file name is made by replacing each "a." in the path with
					// "b.".
					string str2 = str.Replace("a.","b.");
					// For ".../02＿スケジュール/a.bmp", the pieces give "02＿スケジュール" and extension "bmp",
					// so the copies become SKIN_TMP+"02＿スケジュールa.bmp" and
					// SKIN_TMP+"02＿スケジュールb.bmp".
					string [] gazou = tmp[tmp.Length-1].Split('.');
					//　例:/IMG/skin/02＿スケジュール/a.bmp
					string fileName  =Difinition.SKIN_TMP+tmp[tmp.Length-2]+"a."+gazou[gazou.Length-1];
					string fileName2  =Difinition.SKIN_TMP+tmp[tmp.Length-2]+"b."+gazou[gazou.Length-1];
					// ファイルが存在しない場合はコピーしない
					if (File.Exists(str))
					{
						// Overwrites any copy left there earlier.
						File.Copy(str,fileName, true);
					}
					
					// tommorow.bmpが存在しない場合がある
					if(File.Exists(str2))
					{
						File.Copy(str2,fileName2,true);
					}
				}
			}
		}
		
		private void refrectOpacity()
		{
			
		}
		#region **Events**	
		/// <summary>
		/// Opacity is set to 1.0 again after formMe.appear runs.
		/// </summary>
		private void FormSet_Load(object sender, System.EventArgs e)
		{
			this.formMe.appear();
			this.Opacity = 1.0;
		}
		
		/// <summary>
		/// The three mouse handlers pass phase codes 0, 1 and 2 for press, move and release;
		/// FormControl decides what each does.
		/// </summary>
		private void FormSet_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//タイトル移動
			this.formMe.move(0,e);
		}
		
		private void FormSet_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//タイトル移動
			this.formMe.move(1,e);
		}
		
		private void FormSet_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//タイトル移動
			this.formMe.move(2,e);
		}
		
		/// <summary>
		/// Cancelling the dialog leaves the swatch unchanged; OK recolours the swatch, its inverted
		/// text and its circle image, as createColorSet does.
		/// </summary>
		private void btn_item_color_Click(object sender, System.EventArgs e)
		{
			Label sen = (Label)sender;		// send Object to Control
			
			// ColorDialogをインスタンス化
			ColorDialog cd = new ColorDialog();
			
			//ダイアログを表示する
			if(cd.ShowDialog() == DialogResult.OK)
			{
				// The row is matched by key Name; each swatch has its own key, so one row updates.
				for (int i = 0;i < this.btn_item_color.Length;i++)
				{
					// どのボタンがおされてたかを見つける
					if(sen.Name.Equals(btn_item_color[i].Name))
					{
						this.btn_item_color[i].BackColor = cd.Color;
                		this.btn_item_color[i].ForeColor = Color.FromArgb(cd.Color.ToArgb() ^ 0xffffff);
						this.btn_item_color[i].Image = new ImageControl(new Bitmap(Difinition.IMG_PIC_MARU)).convertBitmap(cd.Color,this.BK_COLOR);
					}
				}
			}
		}
		
		/// <summary>
		/// Save runs the full write-back and closes the form.
		/// </summary>
		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
			this.refrectInitializer();
		}
		
		/// <summary>
		/// A button Name such as "051" gives item 5 from its first two characters and direction 1
		/// (forward) from the third; any other third digit than 0 is treated as forward.
		/// </summary>
		private void btn_item_btn_Click(object sender, System.EventArgs e)
		{
			// int.Parse throws if the two-character prefix is not numeric.
			int btn = int.Parse(((Button)sender).Name.Substring(0,2));
			int move= int.Parse(((Button)sender).Name.Substring(2,1));
			
			if(move==0)
			{
				this.moveImageView(btn,-1);
			}
			else
			{
				this.moveImageView(btn,1);
			}
			
		}
		
		/// <summary>
		/// Lets the user pick a font; the result updates item_font and the preview, but nothing is
		/// written until save.
		/// </summary>
		private void btnFont_Click(object sender, System.EventArgs e)
		{
			FontDialog fd = new FontDialog();
			
			fd.ShowEffects = false;
			fd.ShowColor = false;
			// The dialog starts from the saved setting, not from an unsaved earlier choice in
			// item_font.
			fd.Font = Common.getBasicFont(initializer.getValue(Difinition.BASIC_FONT).Split(','));
			fd.MinSize = 4;
			// Mono raises MaxSize to MinSize when MinSize is set alone, leaving no sizes to list.
			fd.MaxSize = 72;
			
			if(fd.ShowDialog()==DialogResult.OK)
			{
				Font f = fd.Font;
				string str = f.Style.ToString();
				// Bold plus Italic prints as "Bold, Italic"; its comma would break the
				// comma-separated item_font, so it is stored as "BoldItalic". With effects hidden,
				// Bold and Italic are the styles the dialog offers.
				if(str.Equals("Bold, Italic"))
				{
					str = "BoldItalic";
				}
				
				// Same "name,size,style" layout that createForm reads from BASIC_FONT.
				this.item_font = f.Name+","+f.Size+","+str;
				this.lbl_font.Font = f;
				this.lbl_font.Text = f.Name+":"+f.Size+":"+str;
			}
		}
		
		/// <summary>
		/// Cancel discards every pending choice, since nothing was written to the Initializer.
		/// </summary>
		private void pictureBox2_Click(object sender, System.EventArgs e)
		{
			// フォームを消す
			this.formMe.invisible();
			this.Close();
		}
		
        /// <summary>
        /// Copies the bar's value into the slot matching its name; a bar with any other name is
        /// ignored.
        /// </summary>
        private void trackBar_ValueChanged(object sender, System.EventArgs e)
        {
        	string name = ((CustomTrackBar)sender).Name;
        	int val = ((CustomTrackBar)sender).Value;
        	switch(name){
        		case "tr0":
        			this.opacityValue[0] = val;
        			break;
	        		
        		case "tr1":
        			this.opacityValue[1] = val;
        			break;
        	}
        }
        #endregion
	}
}
