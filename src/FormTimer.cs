/// <summary>
///
/// 共通　タイマーフォーム
/// 
/// </summary>
namespace evnonix
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Borderless alarm-settings window that does not appear in the taskbar. The three-argument
    /// constructor builds four sections from Initializer settings: a title showing whether the
    /// timer runs, a row of four digit labels with up/down arrows and a colon, a memo box, and
    /// start/stop image buttons. The title, digit row and memo each get corner images and side
    /// strips in the box colour. Start (button or Ctrl+S in the memo) passes the digits and memo to
    /// TimerTable, stop (button or Ctrl+Q) calls stopTimer, and both hide the window through
    /// FormControl and close it.
    /// </summary>
    public class FormTimer : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owns the tooltip, so Dispose releases it with the form; createToolTip replaces the
        /// instance made by InitializeComponent.
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// フォームのＹ軸位置
        /// </summary>
        private int TOP;
        /// <summary>
        /// フォームのＸ軸位置
        /// </summary>
        private int LEFT;
        /// <summary>
        /// 透過度
        /// </summary>
        private double OPACITY;



        /// <summary>
        /// 機能オブジェクト
        /// </summary>
        private Initializer initializer;
        /// <summary>
        /// Source of the current alarm state: isTimerRun decides the title text and whether the
        /// digits and memo are prefilled, and setTimer and stopTimer receive the user's choice.
        /// </summary>
        private TimerTable timerTable;

        /// <summary>
        /// 機能オブジェクト
        /// </summary>
        private FormControl formMe;

        /// <summary>
        /// 画面部品
        /// </summary>
        private System.Windows.Forms.Label[] lbl_space = new System.Windows.Forms.Label[2];
        /// <summary>
        /// Four corner images shared by createTitle, createTimeSet and createMemo, as is lbl_space
        /// for the side strips. Each of those methods refills the array with new controls after the
        /// previous set was added to Controls. Earlier corners therefore stay on the form, and the
        /// array only refers to the last section's set. By position, index 0 is top-left, 1
        /// top-right, 2 bottom-left and 3 bottom-right.
        /// </summary>
        private System.Windows.Forms.PictureBox[] pic_kado = new System.Windows.Forms.PictureBox[4];
        /// <summary>
        /// Start button at index 0 and stop button at index 1; their Name values "btn_decide0" and
        /// "btn_decide1" select the action in btn_decide_Click.
        /// </summary>
        private System.Windows.Forms.PictureBox[] btn_decide = new System.Windows.Forms.PictureBox[2];
        private System.Windows.Forms.Label lbl_title;
        /// <summary>
        /// Passed to Common.getBasicSize as block dimensions; only createTimeSet passes X, the
        /// other sections pass Y twice.
        /// </summary>
        private System.Drawing.Point oneBlock = new Point(10, 10);
        /// <summary>
        /// Four single-digit labels. btn_time_Click limits them to 0-2, 0-9, 0-5 and 0-9, and the
        /// start action joins them in index order into a four-character time string.
        /// </summary>
        private System.Windows.Forms.Label[] lbl_time = new System.Windows.Forms.Label[4];
        /// <summary>
        /// Holds only the current digit's up and down arrows while createTimeSet runs; it is
        /// refilled for every digit, and the form's Controls keep all eight arrows.
        /// </summary>
        private System.Windows.Forms.PictureBox[] btn_time = new System.Windows.Forms.PictureBox[2];
        private System.Windows.Forms.RichTextBox txt_memo;
        private System.Windows.Forms.ToolTip tooltip01;

        /// <summary>
        /// 初期化
        /// </summary>
        public FormTimer()
        {
            // Runs only the designer setup and never calls initialize, so it builds no controls
            // and leaves formMe unset.
            InitializeComponent();

        }
        /// <summary>
        /// The arguments are the anchor position and the opacity. x is stored in TOP and used for
        /// the vertical position, y in LEFT for the horizontal one. Only this constructor calls
        /// initialize, which builds the controls and the FormControl used by the Load handler.
        /// </summary>
        public FormTimer(int x, int y, double opa)
        {
            InitializeComponent();
            this.TOP = x;
            this.LEFT = y;
            this.OPACITY = opa;

            initialize();
        }
        /// <summary>
        /// クリーンアップ
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components such as the tooltip are released only on explicit disposal, not
            // from a finalizer.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Size = new System.Drawing.Size(300, 300);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormTimer";
            this.ShowInTaskbar = false;
            this.Text = "FormTimer";
            this.Load += new System.EventHandler(this.FormTimer_Load);

        }
        #endregion

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void initialize()
        {
            // Initializer supplies every size, font and colour setting read below, so it must
            // exist before any create method runs.
            this.initializer = Common.createInitializer();
            // The create steps below depend on their order. createForm sets the Width and Height
            // that every later layout reads, and it builds formMe. The later sections are then
            // placed top to bottom using multiples of DRAFT and the basic row height.
            this.timerTable = Common.createTimerTable();

            // Must run before createButton, which attaches the start and stop tooltips to
            // tooltip01.
            createToolTip();

            //フォーム生成
            createForm();
            //タイトル生成
            createTitle();
            //時刻設定生成
            createTimeSet();
            //メモ生成
            createMemo();
            //決定ボタン生成
            createButton();

            this.ResumeLayout(false);
        }
	
        /// <summary>
        /// 吹き出し生成
        /// </summary>
        void createToolTip()
        {
            //ツールチップ生成
            this.components = new System.ComponentModel.Container();
            // The tooltip is tied to the components container so it is disposed with the form.
            this.tooltip01 = new ToolTip(this.components);
            // AutomaticDelay is assigned first because setting it resets the other three delays,
            // which the next lines then override: show after 10 ms and hide after 10 seconds.
            tooltip01.AutomaticDelay = 10;
            tooltip01.AutoPopDelay = 10 * 1000;	//10秒で消える
            tooltip01.InitialDelay = 10;
            tooltip01.ReshowDelay = 2;
        }

        /// <summary>
        /// フォーム生成
        /// </summary>
        void createForm()
        {

            //位置を固定する
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            // The form is shifted 2 DRAFT up and left of the anchor and made 4 DRAFT wider and
            // taller than FORM_SIZE, leaving a 2 DRAFT margin around the configured area. Example
            // with DRAFT 5, TOP 100, LEFT 200 and FORM_SIZE "200,150": Top 90, Left 190, size 220
            // x 170.
            this.Top = this.TOP - Difinition.DRAFT * 2;
            this.Left = this.LEFT - Difinition.DRAFT * 2;
            //フォームの大きさ
            string[] fs = initializer.getValue(Difinition.FORM_SIZE).Split(',');
            // FORM_SIZE must hold two comma-separated integers; otherwise int.Parse or the index
            // access throws and construction fails.
            this.Width = int.Parse(fs[0]) + Difinition.DRAFT * 4;
            this.Height = int.Parse(fs[1]) + Difinition.DRAFT * 4;
            //透過度
            this.Opacity = this.OPACITY;
            //ベースの色
            string[] bcs = initializer.getValue(Difinition.BASE_COLOR).Split(',');
            // BASE_COLOR is a comma-separated string split into parts for
            // ColorControl.getColorRGBStr; every colour below is read the same way.
            Color color = ColorControl.getColorRGBStr(bcs);
            Color transparentColor = new ColorControl().getTransparentColor();
            // Windows Forms renders any area of the form painted in this key colour as
            // see-through.
            this.TransparencyKey = transparentColor;
            this.BackColor = color;
            // FormControl wraps this form; its appear method runs on Load and its invisible method
            // runs on start or stop.
            this.formMe = new FormControl(this);
        }
        /// <summary>
        /// タイトル生成
        /// </summary>
        void createTitle()
        {
            //基本の大きさ:防御する必要なし
            Point basic = Common.getBasicSize(this, this.oneBlock.Y, this.oneBlock.Y);

            Point formSize = new Point(this.Width, this.Height);
            this.lbl_title = new System.Windows.Forms.Label();
            //位置とサイズ
            this.lbl_title.Top = Difinition.DRAFT * 1;
            this.lbl_title.Left = Difinition.DRAFT * 2;
            // The title spans half the form width, starting 2 DRAFT from the left and 1 DRAFT from
            // the top; its height is the basic row height.
            this.lbl_title.Width = formSize.X / 2;
            this.lbl_title.Height = basic.Y;
            this.lbl_title.TextAlign = ContentAlignment.MiddleCenter;

            //フォント
            this.lbl_title.Font = Common.getBasicFont(initializer.getValue(Difinition.BASIC_FONT).Split(','));
            //文字色
            this.lbl_title.ForeColor = ColorControl.getColorRGBStr(initializer.getValue(Difinition.FONT_COLOR).Split(','));
            //文字
            if (timerTable.isTimerRun())
            {
                // The title reports whether TimerTable currently has a running timer.
                this.lbl_title.Text = "アラーム （ＯＮ）";
            }
            else
            {
                this.lbl_title.Text = "アラーム （ＯＦＦ）";
            }
            //背景色
            this.lbl_title.BackColor = ColorControl.getColorRGBStr(initializer.getValue(Difinition.BOX_COLOR).Split(','));

            //左上
            Point address = new System.Drawing.Point(0, 0);
            Point aSizePi;
            // Corner pieces are DRAFT square unless the title is shorter than 2 DRAFT. In that
            // case they are half the title height tall, so the top and bottom corners do not
            // overlap. Example with DRAFT 5: a title height of 20 gives 5 x 5, a height of 8 gives
            // 5 x 4.
            if (this.lbl_title.Height >= Difinition.DRAFT * 2)
            {
                aSizePi = new Point(Difinition.DRAFT, Difinition.DRAFT);
            }
            else
            {
                aSizePi = new Point(Difinition.DRAFT, this.lbl_title.Height / 2);
            }
            Bitmap drawBmp = null;
            System.Windows.Forms.PictureBox[] pic = this.pic_kado;
            // Corners sit just outside the title's left and right edges, level with its top and
            // bottom. Corner 0 at (DRAFT, DRAFT) is the same as (title Left - DRAFT, title Top).
            // Together with the side strips below, they give the title a DRAFT-wide frame.
            for (int i = 0; i < this.pic_kado.Length; i++)
            {
                pic[i] = new System.Windows.Forms.PictureBox();
                pic[i].SizeMode = PictureBoxSizeMode.StretchImage;
                pic[i].Size = new System.Drawing.Size(aSizePi);
                switch (i)
                {
                    case 0:
                        address = new Point(Difinition.DRAFT, Difinition.DRAFT);
                        drawBmp = new Bitmap(Difinition.IMG_PIC_KADO0);
                        break;
                    case 1:
                        address = new Point(this.lbl_title.Left + this.lbl_title.Width
                            , Difinition.DRAFT);
                        drawBmp = new Bitmap(Difinition.IMG_PIC_KADO1);
                        break;
                    case 2:
                        address = new Point(Difinition.DRAFT,
                            this.lbl_title.Top + this.lbl_title.Height - aSizePi.Y);
                        drawBmp = new Bitmap(Difinition.IMG_PIC_KADO2);
                        break;
                    case 3:
                        address = new Point(this.lbl_title.Width + this.lbl_title.Left,
                            this.lbl_title.Top + this.lbl_title.Height - aSizePi.Y);
                        drawBmp = new Bitmap(Difinition.IMG_PIC_KADO3);
                        break;
                    default:
                        break;
                }
                // Each corner bitmap is loaded from its image path and passed with the box and
                // base colours to ImageControl.convertBitmap; the transparent back colour lets
                // whatever is behind show around it.
                ImageControl ic = new ImageControl(drawBmp);
                pic[i].Image = ic.convertBitmap(
                    ColorControl.getColorRGBStr(initializer.getValue(Difinition.BOX_COLOR).Split(',')),
                    ColorControl.getColorRGBStr(initializer.getValue(Difinition.BASE_COLOR).Split(',')));
                pic[i].Location = address;
                pic[i].BackColor = Color.Transparent;
            }

            //左
            for (int i = 0; i < 2; i++)
            {
                this.lbl_space[i] = new System.Windows.Forms.Label();
                // Side strips fill the gap between the top and bottom corners. Each is one corner
                // wide and as tall as the title minus both corner heights; strip 0 sits left of
                // the title and strip 1 right of it.
                this.lbl_space[i].Size = new System.Drawing.Size(aSizePi.X, this.lbl_title.Height - aSizePi.Y * 2);
                switch (i)
                {
                    case 0:
                        address = new Point(this.lbl_title.Left - aSizePi.X,
                            this.lbl_title.Top + aSizePi.Y);
                        break;
                    case 1:
                        address = new Point(this.lbl_title.Left + this.lbl_title.Width,
                            this.lbl_title.Top + aSizePi.Y);
                        break;
                    default:
                        break;
                }
                this.lbl_space[i].Location = address;
                this.lbl_space[i].BackColor = ColorControl.getColorRGBStr(initializer.getValue(Difinition.BOX_COLOR).Split(','));
            }

            //コントロール配置
            this.Controls.Add(this.lbl_title);
            // AddRange adds the current array contents; later sections refill pic_kado and
            // lbl_space with new controls, leaving these ones on the form.
            this.Controls.AddRange(lbl_space);
            this.Controls.AddRange(pic_kado);

        }
        /// <summary>
        /// 時刻設定生成
        /// </summary>
        void createTimeSet()
        {
            //位置とサイズ
            Point basicPo = Common.getBasicSize(this, this.oneBlock.X, this.oneBlock.Y);
            Point formSize = new Point(this.Width, this.Height);

            //フォント
            Font font = Common.getBasicFont(initializer.getValue(Difinition.BASIC_FONT).Split(','));

            // The colon label is configured only when the loop reaches index 1, and it is added to
            // the form after the loop.
            Label middleCoron = new Label();
            Point address = new Point(0, 0);
            Point aSizePi = new Point(Difinition.DRAFT, Difinition.DRAFT);
            // addX becomes one digit width after index 1, which pushes digits 2 and 3 right to
            // leave room for the colon. Example with DRAFT 5 and a basic width of 20: the digit
            // lefts are 10, 30, 70 and 90, with the colon at 50.
            int addX = 0;
            for (int i = 0; i < 4; i++)
            {
                this.lbl_time[i] = new System.Windows.Forms.Label();
                this.lbl_time[i].TextAlign = ContentAlignment.MiddleCenter;
                //文字色
                this.lbl_time[i].ForeColor = ColorControl.getColorRGBStr(
                                            initializer.getValue(Difinition.FONT_COLOR).Split(','));
                //背景色
                this.lbl_time[i].BackColor = ColorControl.getColorRGBStr(
                                            initializer.getValue(Difinition.BOX_COLOR).Split(','));
                this.lbl_time[i].Width = basicPo.X;
                this.lbl_time[i].Height = basicPo.Y;
                this.lbl_time[i].Font = font;
                // Digits sit on the second row, 3 DRAFT plus one row height from the top, below
                // the title.
                this.lbl_time[i].Top = Difinition.DRAFT * 3 + basicPo.Y;
                this.lbl_time[i].Left = Difinition.DRAFT * 2 + basicPo.X * i + addX;
                if (timerTable.isTimerRun())
                {
                    // When a timer runs, digit i is character i of the stored TIMER_TIME. That
                    // value therefore needs at least four characters, and each one must later
                    // parse as an integer in changeNumber.
                    this.lbl_time[i].Text = this.timerTable.getValue(Difinition.TIMER_TIME).Substring(i,1);
                }
                else
                {
                    this.lbl_time[i].Text = "0";
                }


                //中間コロン
                if (i == 1)
                {
                    middleCoron.TextAlign = ContentAlignment.MiddleCenter;
                    //文字色
                    middleCoron.ForeColor = ColorControl.getColorRGBStr(
                                                initializer.getValue(Difinition.FONT_COLOR).Split(','));
                    //背景色
                    middleCoron.BackColor = ColorControl.getColorRGBStr(
                                                initializer.getValue(Difinition.BOX_COLOR).Split(','));
                    // The colon starts one DRAFT above the digits and is 2 DRAFT taller than them,
                    // so it spans the arrow strips above and below.
                    middleCoron.Top = Difinition.DRAFT * 2 + basicPo.Y;
                    middleCoron.Left = this.lbl_time[i].Left + this.lbl_time[i].Width;
                    middleCoron.Width = basicPo.X;
                    middleCoron.Height = basicPo.Y + Difinition.DRAFT * 2;
                    middleCoron.Text = ":";
                    middleCoron.Font = font;
                    addX = basicPo.X;
                }

                //ＵＤ矢印
                for (int j = 0; j < 2; j++)
                {
                    // A new pair of arrows is created for every digit. Name holds the digit index
                    // followed by the arrow index, so "20" is the up arrow of digit 2;
                    // btn_time_Click parses it back.
                    this.btn_time[j] = new System.Windows.Forms.PictureBox();
                    this.btn_time[j].SizeMode = PictureBoxSizeMode.StretchImage;
                    this.btn_time[j].Left = this.lbl_time[i].Left;
                    this.btn_time[j].Width = basicPo.X;
                    this.btn_time[j].Height = Difinition.DRAFT;
                    this.btn_time[j].Name = i.ToString() + j.ToString();
                    this.btn_time[j].Click += new EventHandler(this.btn_time_Click);
                    this.btn_time[j].Cursor = System.Windows.Forms.Cursors.Hand;
                }

                //ＵＤ矢印
                this.btn_time[0].Top = this.lbl_time[i].Top - Difinition.DRAFT;
                // The up arrow lies in the DRAFT-high strip above the digit and the down arrow
                // directly below it; both are recoloured with the font and box colours.
                this.btn_time[0].Image = new ImageControl(new Bitmap(Difinition.IMG_PIC_UPPER_ARW)).convertBitmap(
                    ColorControl.getColorRGBStr(initializer.getValue(Difinition.FONT_COLOR).Split(',')),
                    ColorControl.getColorRGBStr(initializer.getValue(Difinition.BOX_COLOR).Split(',')));

                this.btn_time[1].Top = this.lbl_time[i].Top + this.lbl_time[i].Height;
                this.btn_time[1].Image = new ImageControl(new Bitmap(Difinition.IMG_PIC_LOWER_ARW)).convertBitmap(
                    ColorControl.getColorRGBStr(initializer.getValue(Difinition.FONT_COLOR).Split(',')),
                    ColorControl.getColorRGBStr(initializer.getValue(Difinition.BOX_COLOR).Split(',')));

                // Adding the arrows inside the loop keeps every digit's pair on the form, because
                // the array is overwritten on the next pass.
                this.Controls.AddRange(this.btn_time);
            }
            Bitmap drawBmp = null;
            System.Windows.Forms.PictureBox[] pic = this.pic_kado;
            // The frame for the whole digit row uses fixed DRAFT-square corners placed just
            // outside digit 0 and digit 3, one DRAFT above and below the labels.
            for (int i = 0; i < this.pic_kado.Length; i++)
            {
                pic[i] = new System.Windows.Forms.PictureBox();
                pic[i].SizeMode = PictureBoxSizeMode.StretchImage;
                pic[i].Size = new System.Drawing.Size(aSizePi);
                switch (i)
                {
                    case 0:
                        address = new Point(this.lbl_time[0].Left - Difinition.DRAFT,
                            this.lbl_time[0].Top - Difinition.DRAFT);
                        drawBmp = new Bitmap(Difinition.IMG_PIC_KADO0);
                        break;
                    case 1:
                        address = new Point(this.lbl_time[3].Left + this.lbl_time[3].Width,
                            this.lbl_time[3].Top - Difinition.DRAFT);
                        drawBmp = new Bitmap(Difinition.IMG_PIC_KADO1);
                        break;
                    case 2:
                        address = new Point(this.lbl_time[0].Left - Difinition.DRAFT,
                            this.lbl_time[0].Top + this.lbl_time[0].Height);
                        drawBmp = new Bitmap(Difinition.IMG_PIC_KADO2);
                        break;
                    case 3:
                        address = new Point(this.lbl_time[3].Left + this.lbl_time[3].Width,
                            this.lbl_time[3].Top + this.lbl_time[3].Height);
                        drawBmp = new Bitmap(Difinition.IMG_PIC_KADO3);
                        break;
                    default:
                        break;
                }
                ImageControl ic = new ImageControl(drawBmp);
                pic[i].Image = ic.convertBitmap(
                    ColorControl.getColorRGBStr(initializer.getValue(Difinition.BOX_COLOR).Split(',')),
                    ColorControl.getColorRGBStr(initializer.getValue(Difinition.BASE_COLOR).Split(',')));
                pic[i].Location = address;
                pic[i].BackColor = Color.Transparent;
            }


            //左
            for (int i = 0; i < 2; i++)
            {
                this.lbl_space[i] = new System.Windows.Forms.Label();
                // The side strips are DRAFT wide and one row high, on the outer sides of digits 0
                // and 3; the arrows take the space above and below the digits.
                this.lbl_space[i].Size = new System.Drawing.Size(Difinition.DRAFT, basicPo.Y);
                switch (i)
                {
                    case 0:
                        address = new Point(this.lbl_time[0].Left - Difinition.DRAFT,
                            this.lbl_time[0].Top);
                        break;
                    case 1:
                        address = new Point(this.lbl_time[3].Left + this.lbl_time[3].Width,
                            this.lbl_time[3].Top);
                        break;
                    default:
                        break;
                }
                this.lbl_space[i].Location = address;
                this.lbl_space[i].BackColor = ColorControl.getColorRGBStr(initializer.getValue(Difinition.BOX_COLOR).Split(','));
            }

            //コントロール配置
            this.Controls.AddRange(this.lbl_space);
            this.Controls.AddRange(pic_kado);
            this.Controls.AddRange(lbl_time);
            // The colon is added last, after the digits.
            this.Controls.Add(middleCoron);
        }
        /// <summary>
        /// メモ生成
        /// </summary>
        void createMemo()
        {
            string[] fonts = initializer.getValue(Difinition.BASIC_FONT).Split(',');

            //位置とサイズ
            Point basicPo = Common.getBasicSize(this, this.oneBlock.Y, this.oneBlock.Y);
            Point formSize = new Point(this.Width, this.Height);

            this.txt_memo = new System.Windows.Forms.RichTextBox();
            // The Width and Height assignments below replace this size.
            this.txt_memo.Size = new System.Drawing.Size(
                formSize.X - Difinition.DRAFT * 2,
                formSize.Y - (Difinition.DRAFT * 4 + basicPo.Y * 2));

            //テキストボックスの背景色
            this.txt_memo.BackColor = ColorControl.getColorRGBStr(initializer.getValue(Difinition.BOX_COLOR).Split(','));
            //テキストボックスの枠線を表示しない
            this.txt_memo.BorderStyle = BorderStyle.None;

            this.txt_memo.Width = formSize.X - Difinition.DRAFT * 4;
            // The final memo is 4 DRAFT narrower than the form and 7 DRAFT plus three row heights
            // shorter, which leaves room for the title and digit rows above and the button row
            // below. Example with a 220 x 170 form, DRAFT 5 and row height 20: 200 x 75.
            this.txt_memo.Height = formSize.Y - (Difinition.DRAFT * 7 + basicPo.Y * 3);
            this.txt_memo.Multiline = true;
            // Limits what the user can type to 200 characters.
            this.txt_memo.MaxLength = 200;
            this.txt_memo.ScrollBars = RichTextBoxScrollBars.None;
            // Top is 5 DRAFT plus two row heights, below the digit row and its arrows; that is 65
            // in the example above.
            this.txt_memo.Top = Difinition.DRAFT * 5 + basicPo.Y * 2;
            this.txt_memo.Left = Difinition.DRAFT * 2;
            this.txt_memo.ForeColor = ColorControl.getColorRGBStr(initializer.getValue(Difinition.FONT_COLOR).Split(','));
            this.txt_memo.Font = Common.getBasicFont(initializer.getValue(Difinition.BASIC_FONT).Split(','));

            if (timerTable.isTimerRun())
            {
                // The memo is prefilled from TimerTable only when a timer is running. Ctrl+S and
                // Ctrl+Q are handled by txt_memo_KeyDown, so they work only while the memo has
                // focus.
                txt_memo.Text = timerTable.getMemo();
            }
            else
            {
                txt_memo.Text = "";
            }

            //キーイベント
            this.txt_memo.KeyDown += new KeyEventHandler(this.txt_memo_KeyDown);

            //左上
            Point address = new System.Drawing.Point(0, 0);
            Point aSizePi = new Point(Difinition.DRAFT, Difinition.DRAFT);
            Bitmap drawBmp = null;
            System.Windows.Forms.PictureBox[] pic = this.pic_kado;
            // Unlike the title's corners, the memo corners are aligned with its top and bottom
            // edges rather than placed above and below them. The right-hand x, form width minus 2
            // DRAFT, equals the memo's right edge.
            for (int i = 0; i < this.pic_kado.Length; i++)
            {
                pic[i] = new System.Windows.Forms.PictureBox();
                pic[i].SizeMode = PictureBoxSizeMode.StretchImage;
                pic[i].Size = new System.Drawing.Size(aSizePi);
                switch (i)
                {
                    case 0:
                        address = new Point(txt_memo.Left - aSizePi.X, txt_memo.Top);
                        drawBmp = new Bitmap(Difinition.IMG_PIC_KADO0);
                        break;
                    case 1:
                        address = new Point(formSize.X - (Difinition.DRAFT + aSizePi.X), txt_memo.Top);
                        drawBmp = new Bitmap(Difinition.IMG_PIC_KADO1);
                        break;
                    case 2:
                        address = new Point(this.txt_memo.Left - aSizePi.X,
                            this.txt_memo.Top + this.txt_memo.Height - aSizePi.Y);
                        drawBmp = new Bitmap(Difinition.IMG_PIC_KADO2);
                        break;
                    case 3:
                        address = new Point(this.txt_memo.Width + this.txt_memo.Left,
                            this.txt_memo.Top + this.txt_memo.Height - aSizePi.Y);
                        drawBmp = new Bitmap(Difinition.IMG_PIC_KADO3);
                        break;
                    default:
                        break;
                }
                ImageControl ic = new ImageControl(drawBmp);
                pic[i].Image = ic.convertBitmap(
                    ColorControl.getColorRGBStr(initializer.getValue(Difinition.BOX_COLOR).Split(',')),
                    ColorControl.getColorRGBStr(initializer.getValue(Difinition.BASE_COLOR).Split(',')));
                pic[i].Location = address;
                pic[i].BackColor = Color.Transparent;
            }

            //左
            for (int i = 0; i < 2; i++)
            {
                this.lbl_space[i] = new System.Windows.Forms.Label();
                // The strips span the memo height minus the two corner heights.
                this.lbl_space[i].Size = new System.Drawing.Size(aSizePi.X, this.txt_memo.Height - aSizePi.Y * 2);
                switch (i)
                {
                    case 0:
                        address = new Point(this.txt_memo.Left - aSizePi.X,
                            this.txt_memo.Top + aSizePi.Y);
                        break;
                    case 1:
                        address = new Point(formSize.X - (Difinition.DRAFT + aSizePi.X),
                            this.txt_memo.Top + aSizePi.Y);
                        break;
                    default:
                        break;
                }
                this.lbl_space[i].Location = address;
                this.lbl_space[i].BackColor = ColorControl.getColorRGBStr(initializer.getValue(Difinition.BOX_COLOR).Split(','));
            }

            //コントロール配置
            this.Controls.Add(this.txt_memo);
            this.Controls.AddRange(pic_kado);
            this.Controls.AddRange(this.lbl_space);

        }
        /// <summary>
        /// ボタン生成
        /// </summary>
        void createButton()
        {
            Point basic = Common.getBasicSize(this, this.oneBlock.Y, this.oneBlock.Y);
            // Each button is three basic widths wide and one row high, on a bottom row one DRAFT
            // above the form's lower edge. Start sits at the left margin and stop is right-aligned
            // one DRAFT from the right edge. Example with a 220 x 170 form, DRAFT 5 and basic size
            // 20 x 20: start at (5, 145), stop at (155, 145), each 60 x 20.
            Point btnSize = new Point(basic.X * 3, basic.Y);
            Point formSize = new Point(this.Width, this.Height);
            Point address = new Point(Difinition.DRAFT, formSize.Y - (basic.Y + Difinition.DRAFT));
            Bitmap drawButton = null;
            for (int i = 0; i < this.btn_decide.Length; i++)
            {
                this.btn_decide[i] = new System.Windows.Forms.PictureBox();
                this.btn_decide[i].Size = new System.Drawing.Size(btnSize);
                this.btn_decide[i].SizeMode = PictureBoxSizeMode.StretchImage;
                this.btn_decide[i].Cursor = System.Windows.Forms.Cursors.Hand;
                switch (i)
                {
                    case 0:
                        //ツールチップ
                        this.tooltip01.SetToolTip(this.btn_decide[i], "Start (Ctl+S)");
                        //スタートボタンの絵を出力
                        drawButton = new
                            ImageControl(new Bitmap(Difinition.IMG_PIC_ALT_START)).convertBitmap(
                                ColorControl.getColorRGBStr(initializer.getValue(Difinition.FONT_COLOR).Split(',')),
                                ColorControl.getColorRGBStr(initializer.getValue(Difinition.BASE_COLOR).Split(',')));
                        address = new Point(Difinition.DRAFT, formSize.Y - (basic.Y + Difinition.DRAFT));
                        break;
                    case 1:
                        //ツールチップ
                        this.tooltip01.SetToolTip(this.btn_decide[i], "Stop  (Ctl+Q)");
                        //ストップボタンの絵を出力
                        drawButton = new
                            ImageControl(new Bitmap(Difinition.IMG_PIC_ALT_STOP)).convertBitmap(
                                ColorControl.getColorRGBStr(initializer.getValue(Difinition.FONT_COLOR).Split(',')),
                                ColorControl.getColorRGBStr(initializer.getValue(Difinition.BASE_COLOR).Split(',')));
                        address = new Point(formSize.X - (Difinition.DRAFT + btnSize.X),
                            formSize.Y - (basic.Y + Difinition.DRAFT));
                        break;
                    default:
                        break;
                }

                // This Name is the key that btn_decide_Click switches on; changing it disconnects
                // the button from its action.
                this.btn_decide[i].Name = "btn_decide" + i;
                this.btn_decide[i].Location = address;
                this.btn_decide[i].BackColor = ColorControl.getColorRGBStr(initializer.getValue(Difinition.BASE_COLOR).Split(','));
                this.btn_decide[i].ForeColor = ColorControl.getColorRGBStr(initializer.getValue(Difinition.BOX_COLOR).Split(','));
                this.btn_decide[i].Image = drawButton;
                this.btn_decide[i].Click += new EventHandler(this.btn_decide_Click);
                this.btn_decide[i].MouseEnter += new EventHandler(this.btn_decide_MouseEnter);
                this.btn_decide[i].MouseLeave += new EventHandler(this.btn_decide_MouseLeave);
            }
            this.Controls.AddRange(this.btn_decide);
        }

        /**
         * 数値の変更
         * 引数：lblIndex　変更対象
         * 引数：updn　変更値（＋１　-1）
         * 引数：max　ラベルの最大値
         */
        void changeNumber(int lblIndex,int updn,int max)
        {
            // Wraps within 0 to max: stepping up from max gives 0, and stepping down from 0 gives
            // max. Example with max 5: 5 + 1 = 6 becomes 0, and 0 - 1 becomes 5. The label text
            // must parse as an integer, or int.Parse throws.
            int n = int.Parse(this.lbl_time[lblIndex].Text);
            n = n + updn;
            if (n > max)
            {
                n = 0;
            }
            else if (n < 0)
            {
                n = max;
            }
            this.lbl_time[lblIndex].Text = n.ToString();
        }

        //フォームロード
        private void FormTimer_Load(object sender, EventArgs e)
        {
            // formMe is created in createForm, so this depends on the three-argument constructor
            // having run initialize.
            this.formMe.appear();
        }

        /// <summary>
        /// 上下矢印クリック時
        /// </summary>
        private void btn_time_Click(object source, System.EventArgs e)
        {
            // The name holds two digits set in createTimeSet: the first is the digit label index,
            // and the second is 0 for up or 1 for down.
            string nm = ((PictureBox)source).Name;
            int idx1 = int.Parse(nm.Substring(0,1));
            int idx2 = int.Parse(nm.Substring(1,1));
            int max = 0;
            // The per-digit maxima make the four labels cycle through 0-2, 0-9, 0-5 and 0-9.
            switch (idx1)
            {
                case 0:
                    max = 2;
                    break;
                case 1:
                    max = 9;
                    break;
                case 2:
                    max = 5;
                    break;
                case 3:
                    max = 9;
                    break;
                default:
                    break;
            }
            //idx2==0：上矢印　idx2==1：下矢印
            if (idx2 == 0)
            {
                changeNumber(idx1, 1, max);
            }
            else
            {
                changeNumber(idx1, -1, max);
            }
        }


        /// <summary>
        /// 決定ボタンクリック
        /// </summary>
        private void btn_decide_Click(object source, System.EventArgs e)
        {
            string nm = ((PictureBox)source).Name;
            switch (nm)
            {
                case "btn_decide0":
                    // Joins the four digits in label order, so labels 0, 9, 3, 0 give "0930", and
                    // stores that string with the memo text through setTimer.
                    string time = "" + this.lbl_time[0].Text + this.lbl_time[1].Text + this.lbl_time[2].Text + this.lbl_time[3].Text;
                    this.timerTable.setTimer("0", time, txt_memo.Text);
                    // The window is hidden through FormControl before the form closes.
                    this.formMe.invisible();
                    Close();
                    break;
                case "btn_decide1":
                    // Stop hides the window first, then calls stopTimer, then closes.
                    this.formMe.invisible();
                    this.timerTable.stopTimer();
                    Close();
                    break;
                default :
                    break;
            }
        }
        /// <summary>
        /// 決定ボタン上
        /// </summary>
        private void btn_decide_MouseEnter(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// 決定ボタン外れ
        /// </summary>
        private void btn_decide_MouseLeave(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// メモボックス：キー
        /// </summary>
        private void txt_memo_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+S performs the start button's action and Ctrl+Q the stop button's, matching the
            // tooltips; KEY_S and KEY_Q are compared with the numeric key code.
            if (e.Control)
            {
                if (Difinition.KEY_S == (int)e.KeyCode)
                {
                    string time = "" + this.lbl_time[0].Text + this.lbl_time[1].Text + this.lbl_time[2].Text + this.lbl_time[3].Text;
                    this.timerTable.setTimer("0", time, txt_memo.Text);
                    this.formMe.invisible();
                    Close();
                }
                else if (Difinition.KEY_Q == (int)e.KeyCode)
                {
                    // Here stopTimer runs before the window is hidden, the opposite order to the
                    // stop button; both paths end by closing the form.
                    this.timerTable.stopTimer();
                    this.formMe.invisible();
                    Close();
                }
            }
        }
    }
}
