/*
 * Builds and shows a small borderless, always-on-top window that shows fixed version text in two
 * framed boxes, with one image button that closes it. The constructor that takes a position and
 * opacity runs initialize, which loads settings through an Initializer and then calls the create
 * methods in a fixed order: tooltip, form, title box, text box, button. Later steps read
 * this.Width and this.Height, so createForm must run before the layout steps, and createToolTip
 * must run before createButton assigns a tooltip. Each box is framed by four corner images
 * recolored from the configured colors and two side labels between them. Closing always goes
 * through FormControl.invisible and then Close, either from the button or from Ctrl+S.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace evnonix {
    public class FormVars : Form {
        private Label[] lbl_space = new Label[2];//ラベルの長さを調節するために使うラベル
        private PictureBox[] pic_kado = new PictureBox[4];//角を表す画像
        private PictureBox[] btn_decide = new PictureBox[1];//押すことをできる画像
        /// <summary>
        /// Only its Y value is used, passed twice to Common.getBasicSize as the block size for the
        /// title, text and button layout.
        /// </summary>
        private Point oneBlock = new Point(10, 10);
        private FormControl formMe;//テキストメモ自身
        private Label lbl_title;//題名

        private Label txt_memo;

        /// <summary>
        /// Set only by the parameterized constructor; the first argument lands in TOP and the
        /// second in LEFT, and createForm subtracts twice DRAFT from both before applying them.
        /// </summary>
        private int TOP;
        private int LEFT;
        private double OPACITY;
        private ToolTip tooltip01;
        private Initializer initializer;//イニシャライザー設定

        /// <summary>
        /// Runs only the designer setup, so initializer, formMe and every child control stay unset.
        /// </summary>
        public FormVars() {
            InitializeComponent();
        }

        /// <summary>
        /// x becomes the form's Top and y its Left, after the DRAFT offset in createForm; opa is
        /// applied as Opacity.
        /// </summary>
        public FormVars(int x, int y, double opa) {
            InitializeComponent();
            TOP = x;
            LEFT = y;
            this.OPACITY = opa;
            initialize();
        }

        /// <summary>
        /// components is only created in createToolTip, hence the null check; disposing it also
        /// disposes the tooltip registered on it.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.Container components;

        /// <summary>
        /// Sets a fallback size, no border and no taskbar entry, and hooks Load; createForm later
        /// replaces the size with the configured one.
        /// </summary>
        private void InitializeComponent() {
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormAlarm";
            this.ShowInTaskbar = false;
            this.Text = "FormAlarm";
            this.Load += new System.EventHandler(this.FormTextmemo_Load);

        }

        private void initialize() {
            // Every later step reads sizes, colors and the font from this initializer, so it has
            // to be created first.
            this.initializer = Common.createInitializer();//イニシャライザー設定

            this.createToolTip();
            this.createForm();
            this.createTitle();//題名作成
            this.createMemo();
            this.createButton();
            // Passing false resumes layout without forcing an immediate layout pass over the
            // controls just added.
            this.ResumeLayout(false);

        }

        private void createToolTip() {
            this.components = new System.ComponentModel.Container();//コンポーネント作成
            this.tooltip01 = new ToolTip(this.components);			//tooltip作成
            // Setting AutomaticDelay recalculates the other three delays, so the explicit values
            // below must follow it to take effect.
            this.tooltip01.AutomaticDelay = 10;
            this.tooltip01.AutoPopDelay = 10000;
            this.tooltip01.InitialDelay = 10;
            this.tooltip01.ReshowDelay = 2;
        }

        private void createForm() {
            this.StartPosition = FormStartPosition.Manual;
            // FORM_SIZE must be "width,height"; a missing comma or a non-numeric part makes the
            // indexing or int.Parse below throw.
            string[] size = (initializer.getValue(Difinition.FORM_SIZE)).Split(',');
            // The window is 4*DRAFT larger than the configured size and sits 2*DRAFT up and left
            // of the given point: with "300,200" and a DRAFT of 10 it is 340 by 240, and a point
            // of (100,100) puts it at (80,80).
            this.Width = int.Parse(size[0]) + Difinition.DRAFT * 4;
            this.Height = int.Parse(size[1]) + Difinition.DRAFT * 4;
            this.Top = TOP - Difinition.DRAFT * 2;
            this.Left = LEFT - Difinition.DRAFT * 2;
            this.Opacity = OPACITY;
            //色取得
            Color color = ColorControl.getColorRGBStr((initializer.getValue(Difinition.BASE_COLOR)).Split(','));
            //透過色
            Color transparent = new ColorControl().getTransparentColor();

            //透過色
            this.TransparencyKey = transparent;
            //背景色変更
            this.BackColor = color;

            //formの操作
            this.formMe = new FormControl(this);
            // formMe, created just above, wraps this form; the Load handler, the button and Ctrl+S
            // all call it, so it must exist before the form is shown.
            this.TopMost = true;
        }

        private void createTitle() {
            string[] fontStyle = (initializer.getValue(Difinition.BASIC_FONT)).Split(',');
            Point base1 = Common.getBasicSize(this, oneBlock.Y, oneBlock.Y);
            Point form = new Point(this.Width, this.Height);
            this.lbl_title = new Label();
            // The title box starts 2*DRAFT from the left and DRAFT from the top, is half the form
            // wide and 2*DRAFT tall; with DRAFT 10 and a width of 340 it spans x 20 to 190 and y
            // 10 to 30.
            this.lbl_title.Top = Difinition.DRAFT;
            this.lbl_title.Left = Difinition.DRAFT * 2;
            this.lbl_title.Width = form.X / 2;
            this.lbl_title.Height = Difinition.DRAFT * 2;
            this.lbl_title.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_title.Font = Common.getBasicFont((initializer.getValue(Difinition.BASIC_FONT)).Split(','));
            this.lbl_title.ForeColor = ColorControl.getColorRGBStr((initializer.getValue(Difinition.FONT_COLOR)).Split(','));
            this.lbl_title.Text = "バージョン情報";
            this.lbl_title.BackColor = ColorControl.getColorRGBStr((initializer.getValue(Difinition.BOX_COLOR)).Split(','));
            Point location = new Point(0, 0);
            Point size = new Point(Difinition.DRAFT, Difinition.DRAFT);
            Bitmap bmap = null;
            //角
            for (int i = 0; i < pic_kado.Length; i++) {
                pic_kado[i] = new PictureBox();
                pic_kado[i].SizeMode = PictureBoxSizeMode.StretchImage;
                pic_kado[i].Size = new Size(size);
                switch (i) {
                    case 0:
                        location = new Point(Difinition.DRAFT, Difinition.DRAFT);
                        bmap = new Bitmap(Difinition.IMG_PIC_KADO0);
                        break;
                    case 1:
                        location = new Point(this.lbl_title.Left + this.lbl_title.Width, Difinition.DRAFT);
                        bmap = new Bitmap(Difinition.IMG_PIC_KADO1);
                        break;
                    case 2:
                        location = new Point(Difinition.DRAFT, this.lbl_title.Top + this.lbl_title.Height - size.Y);
                        bmap = new Bitmap(Difinition.IMG_PIC_KADO2);
                        break;
                    case 3:
                        location = new Point(this.lbl_title.Width + this.lbl_title.Left, this.lbl_title.Top + this.lbl_title.Height - size.Y);
                        bmap = new Bitmap(Difinition.IMG_PIC_KADO3);
                        break;
                }
                // A new Bitmap is loaded from file for each corner, and ImageControl.convertBitmap
                // receives the box color and the base color, so the corners follow the configured
                // theme.
                pic_kado[i].Image = new ImageControl(bmap).convertBitmap(ColorControl.getColorRGBStr((initializer.getValue(Difinition.BOX_COLOR)).Split(','))
                                                        , ColorControl.getColorRGBStr((initializer.getValue(Difinition.BASE_COLOR)).Split(',')));
                pic_kado[i].Location = location;
                pic_kado[i].BackColor = Color.Transparent;
            }
            //横線
            for (int i = 0; i < lbl_space.Length; i++) {
                this.lbl_space[i] = new Label();
                // The strips fill the gap between top and bottom corners, title height minus
                // 2*DRAFT; for the title that is 2*DRAFT minus 2*DRAFT, so the strips have zero
                // height and the corners alone frame it.
                this.lbl_space[i].Size = new Size(size.X, this.lbl_title.Height - size.Y * 2);
                switch (i) {
                    case 0:
                        location = new Point(this.lbl_title.Left - size.X, this.lbl_title.Top + size.Y);
                        break;
                    case 1:
                        location = new Point(this.lbl_title.Left + this.lbl_title.Width, this.lbl_title.Top + size.Y);
                        break;
                }
                this.lbl_space[i].Location = location;
                this.lbl_space[i].BackColor = ColorControl.getColorRGBStr((initializer.getValue(Difinition.BOX_COLOR)).Split(','));
            }
            // Controls added earlier sit higher in the z-order, so the title is drawn above its
            // frame pieces.
            this.Controls.Add(lbl_title);
            this.Controls.AddRange(lbl_space);
            this.Controls.AddRange(pic_kado);
        }
        /// <summary>
        /// 텍스트 메모 생성
        /// </summary>
        private void createMemo() {
            string[] fontStyle = (initializer.getValue(Difinition.BASIC_FONT)).Split(',');
            Point base1 = Common.getBasicSize(this, oneBlock.Y, oneBlock.Y);
            Point form = new Point(this.Width, this.Height);
            this.txt_memo = new Label();
            this.txt_memo.Size = new Size(form.X - Difinition.DRAFT * 2, form.Y - (Difinition.DRAFT * 4 + base1.Y * 2));
            this.txt_memo.BackColor = ColorControl.getColorRGBStr((initializer.getValue(Difinition.BOX_COLOR)).Split(','));
            this.txt_memo.BorderStyle = BorderStyle.None;

            // Width and Height set here replace the Size set above, leaving a 2*DRAFT margin on
            // each side: a 340-wide form gives a 300-wide box starting at x 20.
            this.txt_memo.Width = form.X - Difinition.DRAFT * 4;
            // The box starts below a base1.Y-tall band plus 2*DRAFT and ends base1.Y plus 2*DRAFT
            // above the bottom; with DRAFT 10, base1.Y 30 and a height of 240 it spans y 50 to
            // 190, leaving room for the button at y 200.
            this.txt_memo.Height = form.Y - (Difinition.DRAFT * 4 + base1.Y * 2);
            this.txt_memo.Top = Difinition.DRAFT * 2 + base1.Y;
            this.txt_memo.Left = Difinition.DRAFT * 2;
            this.txt_memo.ForeColor = ColorControl.getColorRGBStr((initializer.getValue(Difinition.FONT_COLOR)).Split(','));
            this.txt_memo.Font = Common.getBasicFont((initializer.getValue(Difinition.BASIC_FONT)).Split(','));
            this.txt_memo.TextAlign = ContentAlignment.MiddleCenter;
            // Lines are joined with Environment.NewLine, and MiddleCenter centers each of them in
            // the box.
            this.txt_memo.Text = "Prinelor Calendar" + Environment.NewLine + "Version 0.9(β版)" + Environment.NewLine + Environment.NewLine +
                                 "alnenex・ラボホームページ↓" + Environment.NewLine + "http://www.calendar-lab.example" + Environment.NewLine + Environment.NewLine +
                                 "Copyright 2006- Prinelor labo.";
            // Ctrl+S is an extra way to close the window; a Label takes no focus, so the form
            // handles it.
            this.KeyDown += new KeyEventHandler(txt_memo_KeyDown);//インチキ仕様


            // location, size and bmap are fresh locals here, so nothing from createTitle carries
            // over.
            Point location = new Point(0, 0);
            Point size = new Point(Difinition.DRAFT, Difinition.DRAFT);
            Bitmap bmap = null;
            //角
            for (int i = 0; i < pic_kado.Length; i++) {
                pic_kado[i] = new PictureBox();
                pic_kado[i].SizeMode = PictureBoxSizeMode.StretchImage;
                pic_kado[i].Size = new Size(size);
                switch (i) {
                    case 0:
                        location = new Point(this.txt_memo.Left - size.X, this.txt_memo.Top);
                        bmap = new Bitmap(Difinition.IMG_PIC_KADO0);
                        break;
                    case 1:
                        // form.X minus 2*DRAFT equals the text box's right edge, 340 - 20 = 320 in
                        // the example, so corners 1 and 3 both sit just right of the box while 0
                        // and 2 sit at x 10.
                        location = new Point(form.X - (Difinition.DRAFT + size.X), this.txt_memo.Top);
                        bmap = new Bitmap(Difinition.IMG_PIC_KADO1);
                        break;
                    case 2:
                        location = new Point(this.txt_memo.Left - size.X, this.txt_memo.Top + this.txt_memo.Height - size.Y);
                        bmap = new Bitmap(Difinition.IMG_PIC_KADO2);
                        break;
                    case 3:
                        location = new Point(this.txt_memo.Width + this.txt_memo.Left, this.txt_memo.Top + this.txt_memo.Height - size.Y);
                        bmap = new Bitmap(Difinition.IMG_PIC_KADO3);
                        break;
                }
                pic_kado[i].Image = new ImageControl(bmap).convertBitmap(ColorControl.getColorRGBStr((initializer.getValue(Difinition.BOX_COLOR)).Split(','))
                                                       , ColorControl.getColorRGBStr((initializer.getValue(Difinition.BASE_COLOR)).Split(',')));
                pic_kado[i].Location = location;
                pic_kado[i].BackColor = Color.Transparent;
            }
            //横線
            for (int i = 0; i < lbl_space.Length; i++) {
                this.lbl_space[i] = new Label();
                // Strip height is the box height minus the two corners, 140 - 20 = 120 in the
                // example, covering y 60 to 180 between top and bottom corners.
                this.lbl_space[i].Size = new Size(size.X, this.txt_memo.Height - size.Y * 2);
                switch (i) {
                    case 0:
                        location = new Point(this.txt_memo.Left - size.X, this.txt_memo.Top + size.Y);
                        break;
                    case 1:
                        location = new Point(form.X - (Difinition.DRAFT + size.X), this.txt_memo.Top + size.Y);
                        break;
                }
                this.lbl_space[i].Location = location;
                this.lbl_space[i].BackColor = ColorControl.getColorRGBStr((initializer.getValue(Difinition.BOX_COLOR)).Split(','));
            }
            this.Controls.Add(this.txt_memo);
            this.Controls.AddRange(this.pic_kado);
            this.Controls.AddRange(this.lbl_space);
        }

        private void createButton() {
            Point base1 = Common.getBasicSize(this, oneBlock.Y, oneBlock.Y);
            Point image = new Point(base1.X, base1.Y);
            Point form = new Point(this.Width, this.Height);
            Point location = new Point(form.X - (image.X + Difinition.DRAFT), Difinition.DRAFT);
            Bitmap btnTransrate = null;
            // btn_decide holds one element, so only case 0 runs and a single Close button is
            // built.
            for (int i = 0; i < this.btn_decide.Length; i++) {
                this.btn_decide[i] = new PictureBox();
                this.btn_decide[i].Size = new Size(image);//画像と大きさをあわせておく
                this.btn_decide[i].SizeMode = PictureBoxSizeMode.StretchImage;//サイズ指定の画像にあわせる
                this.btn_decide[i].Cursor = Cursors.Hand;
                switch (i) {
                    case 0:
                        this.tooltip01.SetToolTip(this.btn_decide[i], "Close");
                        btnTransrate = new ImageControl(new Bitmap(Difinition.IMG_BTN_QUIT_A)).transrateBitmap();
                        // Centered horizontally and placed DRAFT above the bottom: with a 340 by
                        // 240 form and a 30 by 30 base size it lands at (155,200).
                        location = new Point(form.X / 2 - base1.X / 2, form.Y - (base1.Y + Difinition.DRAFT));
                        break;
                    case 1:
                        this.tooltip01.SetToolTip(this.btn_decide[i], "Cancel");
                        btnTransrate = new ImageControl(new Bitmap(Difinition.IMG_BTN_QUIT_A)).transrateBitmap();
                        location = new Point(form.X - (Difinition.DRAFT + base1.X), form.Y - (base1.Y + Difinition.DRAFT));
                        break;
                }
                // The handlers tell buttons apart by this name, so it must match the strings in
                // their switch cases.
                btn_decide[i].Name = "btn_decide" + i;
                btn_decide[i].Location = location;
                // The base color is also the form's BackColor, so the button background blends
                // into the form.
                this.btn_decide[i].BackColor = ColorControl.getColorRGBStr((initializer.getValue(Difinition.BASE_COLOR)).Split(','));
                this.btn_decide[i].ForeColor = ColorControl.getColorRGBStr((initializer.getValue(Difinition.BASE_COLOR)).Split(','));
                this.btn_decide[i].Image = btnTransrate;
                this.btn_decide[i].Click += new EventHandler(btn_decide_Click);
                this.btn_decide[i].MouseEnter += new EventHandler(btn_decide_MouseEnter);
                this.btn_decide[i].MouseLeave += new EventHandler(btn_decide_MouseLeave);
            }
            this.Controls.AddRange(this.btn_decide);
        }

        private void FormTextmemo_Load(object sender, System.EventArgs e) {
            // Showing the window is handed to FormControl.appear once the form has loaded.
            this.formMe.appear();
        }

        /// <summary>
        /// Both names close the same way: invisible runs first, then Close ends the form.
        /// </summary>
        private void btn_decide_Click(object sender, System.EventArgs e) {
            switch (((PictureBox)sender).Name) {
                case "btn_decide0":
                    this.formMe.invisible();
                    this.Close();
                    break;
                case "btn_decide1":
                    this.formMe.invisible();
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// Hovering swaps in the IMG_BTN_QUIT_B image; MouseLeave restores IMG_BTN_QUIT_A, and each
        /// event loads a new Bitmap from file.
        /// </summary>
        private void btn_decide_MouseEnter(object sender, System.EventArgs e) {
            switch (((PictureBox)sender).Name) {
                case "btn_decide0":
                    btn_decide[0].Image = new ImageControl(new Bitmap(Difinition.IMG_BTN_QUIT_B)).transrateBitmap();
                    break;
                case "btn_decide1":
                    btn_decide[0].Image = new ImageControl(new Bitmap(Difinition.IMG_BTN_QUIT_B)).transrateBitmap();
                    break;
            }
        }

        private void btn_decide_MouseLeave(object sender, System.EventArgs e) {
            switch (((PictureBox)sender).Name) {
                case "btn_decide0":
                    btn_decide[0].Image = new ImageControl(new Bitmap(Difinition.IMG_BTN_QUIT_A)).transrateBitmap();
                    break;
                case "btn_decide1":
                    btn_decide[0].Image = new ImageControl(new Bitmap(Difinition.IMG_BTN_QUIT_A)).transrateBitmap();
                    break;
            }
        }

        private void txt_memo_KeyDown(object o, KeyEventArgs k) {
            // KEY_S is compared with the key code without modifiers (Mono puts them in KeyValue),
            // and only a press with Ctrl held closes the window.
            if (k.Control && Difinition.KEY_S == (int)k.KeyCode) {
                // Same closing sequence as the button, so both paths leave FormControl in the same
                // state.
                this.formMe.invisible();
                this.Close();
            }
        }
    }
}
