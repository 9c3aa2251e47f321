/*
 * A borderless memo window placed at a given point and opacity: a title label and a rich text box,
 * each framed by recoloured corner pictures and side strips, with a quit button beneath. The text
 * box is filled from MemoTable on build, and both the button and Ctrl with the KEY_S key save the
 * text back, hide the window through FormControl and close it. Sizes and colours come from
 * Initializer settings read as comma-separated strings, and positions derive from the form size
 * split into a grid of oneBlock cells.
 */
namespace evnonix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormTextmemo : Form
    {
        private Label lbl_title;
        private int LEFT;
        /// <summary>
        /// Reused: createTitle fills it and adds the labels, then createMemo overwrites the
        /// entries, so afterwards the field holds only the memo's strips while the title's stay on
        /// the form.
        /// </summary>
        private Label[] lbl_space = new Label[2];
        private Initializer initializer;
        private RichTextBox txt_memo;
        private MemoTable memoTable;
        /// <summary>
        /// Grid divisor for getBasicSize; only Y is used, for both directions, giving 10 by 10
        /// cells.
        /// </summary>
        private Point oneBlock = new Point(10, 10);
        private double OPACITY;
        /// <summary>
        /// One button; its Name, "btn_decide0", picks the branch in the click and hover handlers.
        /// </summary>
        private PictureBox[] btn_decide = new PictureBox[1];
        private FormControl formMe;
        /// <summary>
        /// Corners in order top-left, top-right, bottom-left, bottom-right; reused the same way as
        /// lbl_space.
        /// </summary>
        private PictureBox[] pic_kado = new PictureBox[4];
        private TaskTable taskTable;
        private int TOP;
        private ToolTip tooltip01;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Applies only the designer settings; without initialize, fields such as formMe stay
        /// unset.
        /// </summary>
        public FormTextmemo()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// x becomes TOP and y becomes LEFT, both offset by 2·DRAFT in createForm; opa becomes the
        /// form's Opacity.
        /// </summary>
        public FormTextmemo(int x, int y, double opa)
        {
            this.InitializeComponent();
            this.TOP = x;
            this.LEFT = y;
            this.OPACITY = opa;
            this.initialize();
        }

        /// <summary>
        /// Branch 0 runs the same save, hide and close steps as txt_memo_KeyDown.
        /// </summary>
        private void btn_decide_Click(object sender, EventArgs e)
        {
            string name = ((PictureBox)sender).Name;
            switch (name)
            {
                case "btn_decide0":
                    this.memoTable.save(this.txt_memo.Text);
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
        /// Hover swaps in the QUIT_B image and MouseLeave restores QUIT_A; both always change
        /// btn_decide[0], whatever the sender.
        /// </summary>
        private void btn_decide_MouseEnter(object sender, EventArgs e)
        {
            string name = ((PictureBox)sender).Name;
            switch (name)
            {
                case "btn_decide0":
                    this.btn_decide[0].Image = new ImageControl(new Bitmap(Difinition.IMG_BTN_QUIT_B)).transrateBitmap();
                    break;

                case "btn_decide1":
                    this.btn_decide[0].Image = new ImageControl(new Bitmap(Difinition.IMG_BTN_QUIT_B)).transrateBitmap();
                    break;
            }
        }

        private void btn_decide_MouseLeave(object sender, EventArgs e)
        {
            string name = ((PictureBox)sender).Name;
            switch (name)
            {
                case "btn_decide0":
                    this.btn_decide[0].Image = new ImageControl(new Bitmap(Difinition.IMG_BTN_QUIT_A)).transrateBitmap();
                    break;

                case "btn_decide1":
                    this.btn_decide[0].Image = new ImageControl(new Bitmap(Difinition.IMG_BTN_QUIT_A)).transrateBitmap();
                    break;
            }
        }

        private void createButton()
        {
            // One grid cell, (form size − 2·DRAFT) / 10 in each direction, gives the button size.
            Point point = Common.getBasicSize(this, this.oneBlock.Y, this.oneBlock.Y);
            Point point2 = new Point(point.X, point.Y);
            Point point3 = new Point(base.Width, base.Height);
            // This starting location is replaced by the case 0 position.
            Point location = new Point((point3.X - (point2.X + Difinition.DRAFT)), Difinition.DRAFT);
            Bitmap image = null;
            for (int i = 0; i < this.btn_decide.Length; i++)
            {
                this.btn_decide[i] = new PictureBox();
                this.btn_decide[i].Size = new Size(point2);
                this.btn_decide[i].SizeMode = PictureBoxSizeMode.StretchImage;
                this.btn_decide[i].Cursor = Cursors.Hand;
                switch (i)
                {
                    case 0:
                        // The tip names the Ctrl+S shortcut handled in txt_memo_KeyDown; tooltip01
                        // must exist here, so createToolTip runs first.
                        this.tooltip01.SetToolTip(this.btn_decide[i], "閉じる(Ctl+S)");
                        image = new ImageControl(new Bitmap(Difinition.IMG_BTN_QUIT_A)).transrateBitmap();
                        // Centres the button and sets its bottom DRAFT above the form's bottom:
                        // for a 300-pixel-wide form and a 30-pixel cell, X is 150 − 15 = 135.
                        location = new Point((point3.X / 2) - (point.X / 2), point3.Y - (point.Y + Difinition.DRAFT));
                        break;

                    case 1:
                        this.tooltip01.SetToolTip(this.btn_decide[i], "Cancel");
                        image = new ImageControl(new Bitmap(Difinition.IMG_BTN_QUIT_A)).transrateBitmap();
                        location = new Point((point3.X - (Difinition.DRAFT + point.X)), point3.Y - (point.Y + Difinition.DRAFT));
                        break;
                }
                this.btn_decide[i].Name = "btn_decide" + i;
                this.btn_decide[i].Location = location;
                // Back and fore colours both come from BASE_COLOR, split on commas for
                // ColorControl.
                this.btn_decide[i].BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BASE_COLOR).Split(new char[] { ',' }));
                this.btn_decide[i].ForeColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BASE_COLOR).Split(new char[] { ',' }));
                this.btn_decide[i].Image = image;
                this.btn_decide[i].Click += new EventHandler(this.btn_decide_Click);
                this.btn_decide[i].MouseEnter += new EventHandler(this.btn_decide_MouseEnter);
                this.btn_decide[i].MouseLeave += new EventHandler(this.btn_decide_MouseLeave);
            }
            base.Controls.AddRange(this.btn_decide);
        }

        private void createForm()
        {
            base.StartPosition = FormStartPosition.Manual;
            // The window sits 2·DRAFT up and left of the given point and is 4·DRAFT larger each
            // way than FORM_SIZE, so a setting of "200,150" gives 200 + 4·DRAFT by 150 + 4·DRAFT.
            base.Top = this.TOP - (Difinition.DRAFT * 2);
            base.Left = this.LEFT - (Difinition.DRAFT * 2);
            // FORM_SIZE must hold two comma-separated integers; otherwise the index or int.Parse
            // throws.
            string[] strArray = this.initializer.getValue(Difinition.FORM_SIZE).Split(new char[] { ',' });
            base.Width = int.Parse(strArray[0]) + (Difinition.DRAFT * 4);
            base.Height = int.Parse(strArray[1]) + (Difinition.DRAFT * 4);
            base.Opacity = this.OPACITY;
            Color backColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BASE_COLOR).Split(new char[] { ',' }));
            Color transparentColor = new ColorControl().getTransparentColor();
            // Pixels in the ColorControl transparent colour show through the window.
            base.TransparencyKey = transparentColor;
            base.BackColor = backColor;
            // formMe wraps this form for the appear call in Load and the invisible calls before
            // Close, so it must exist before the form is shown.
            this.formMe = new FormControl(this);
        }

        private void createMemo()
        {
            string[] basic_font = this.initializer.getValue(Difinition.BASIC_FONT).Split(new char[] { ',' });
            Point basicSize = Common.getBasicSize(this, this.oneBlock.Y, this.oneBlock.Y);
            Point point2 = new Point(base.Width, base.Height);
            this.txt_memo = new RichTextBox();
            // Height leaves room for the title row and the button row, one cell each, plus 4·DRAFT
            // of margins; the Width set below replaces this size's width.
            this.txt_memo.Size = new Size((point2.X - (Difinition.DRAFT * 2)), (point2.Y - ((Difinition.DRAFT * 4) + (basicSize.Y * 2))));
            this.txt_memo.BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(new char[] { ',' }));
            this.txt_memo.BorderStyle = BorderStyle.None;
            this.txt_memo.Width = point2.X - (Difinition.DRAFT * 4);
            this.txt_memo.Height = point2.Y - ((Difinition.DRAFT * 4) + (basicSize.Y * 2));
            this.txt_memo.Multiline = true;
            // MaxLength 0x1388 caps typed text at 5000 characters.
            this.txt_memo.MaxLength = 0x1388;
            this.txt_memo.ScrollBars = RichTextBoxScrollBars.None;
            // The box starts one cell plus 2·DRAFT down, below the title, and 2·DRAFT in, so its
            // right edge lands at form width − 2·DRAFT.
            this.txt_memo.Top = (Difinition.DRAFT * 2) + basicSize.Y;
            this.txt_memo.Left = Difinition.DRAFT * 2;
            this.txt_memo.ForeColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.FONT_COLOR).Split(new char[] { ',' }));
            this.txt_memo.Font = Common.getBasicFont(this.initializer.getValue(Difinition.BASIC_FONT).Split(new char[] { ',' }));
            // memoTable must exist before this call, which initialize ensures; read also creates
            // an empty memo file when none exists.
            this.txt_memo.Text = this.memoTable.read();
            this.txt_memo.KeyDown += new KeyEventHandler(this.txt_memo_KeyDown);
            Point location = new Point(0, 0);
            Point point4 = new Point(Difinition.DRAFT, Difinition.DRAFT);
            Bitmap image = null;
            // Corners sit DRAFT outside the box's left and right edges at its top and bottom, so
            // the frame spans DRAFT past each side of the text.
            for (int i = 0; i < 4; i++)
            {
                this.pic_kado[i] = new PictureBox();
                this.pic_kado[i].SizeMode = PictureBoxSizeMode.StretchImage;
                this.pic_kado[i].Size = new Size(point4);
                switch (i)
                {
                    case 0:
                        location = new Point((this.txt_memo.Left - point4.X), this.txt_memo.Top);
                        image = new Bitmap(Difinition.IMG_PIC_KADO0);
                        break;

                    case 1:
                        // Right corners start at form width − 2·DRAFT, which equals the box's
                        // right edge, as case 3 computes from Left + Width.
                        location = new Point((point2.X - (Difinition.DRAFT + point4.X)), this.txt_memo.Top);
                        image = new Bitmap(Difinition.IMG_PIC_KADO1);
                        break;

                    case 2:
                        location = new Point((this.txt_memo.Left - point4.X), (this.txt_memo.Top + this.txt_memo.Height) - point4.Y);
                        image = new Bitmap(Difinition.IMG_PIC_KADO2);
                        break;

                    case 3:
                        location = new Point(this.txt_memo.Width + this.txt_memo.Left, (this.txt_memo.Top + this.txt_memo.Height) - point4.Y);
                        image = new Bitmap(Difinition.IMG_PIC_KADO3);
                        break;
                }
                // Each corner bitmap is recoloured through ImageControl.convertBitmap with the
                // BOX_COLOR and BASE_COLOR settings.
                this.pic_kado[i].Image = new ImageControl(image).convertBitmap(ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(new char[] { ',' })), ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BASE_COLOR).Split(new char[] { ',' })));
                this.pic_kado[i].Location = location;
                this.pic_kado[i].BackColor = System.Drawing.Color.Transparent;
            }
            for (int j = 0; j < 2; j++)
            {
                this.lbl_space[j] = new Label();
                // Side strips fill the box's edges between the top and bottom corners, hence the
                // height minus two corner heights.
                this.lbl_space[j].Size = new Size(point4.X, this.txt_memo.Height - (point4.Y * 2));
                switch (j)
                {
                    case 0:
                        location = new Point((this.txt_memo.Left - point4.X), this.txt_memo.Top + point4.Y);
                        break;

                    case 1:
                        location = new Point((point2.X - (Difinition.DRAFT + point4.X)), this.txt_memo.Top + point4.Y);
                        break;
                }
                this.lbl_space[j].Location = location;
                this.lbl_space[j].BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(new char[] { ',' }));
            }
            base.Controls.Add(this.txt_memo);
            base.Controls.AddRange(this.pic_kado);
            base.Controls.AddRange(this.lbl_space);
        }

        private void createTitle()
        {
            string[] basic_font = this.initializer.getValue(Difinition.BASIC_FONT).Split(new char[] { ',' });
            Point basicSize = Common.getBasicSize(this, this.oneBlock.Y, this.oneBlock.Y);
            Point point2 = new Point(base.Width, base.Height);
            this.lbl_title = new Label();
            this.lbl_title.Top = Difinition.DRAFT;
            this.lbl_title.Left = Difinition.DRAFT * 2;
            // The title is half the form wide and one cell high, starting 2·DRAFT from the left
            // and DRAFT from the top.
            this.lbl_title.Width = point2.X / 2;
            this.lbl_title.Height = basicSize.Y;
            this.lbl_title.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_title.Font = Common.getBasicFont(this.initializer.getValue(Difinition.BASIC_FONT).Split(new char[] { ',' }));
            this.lbl_title.ForeColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.FONT_COLOR).Split(new char[] { ',' }));
            this.lbl_title.Text = Difinition.FREEMEMO_STRING;
            this.lbl_title.BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(new char[] { ',' }));
            Point location = new Point(0, 0);
            Point point4 = new Point();
            // Corners are DRAFT square when the title is at least 2·DRAFT tall; a shorter title
            // gets corners half its height, so top and bottom corners meet and the side strips
            // come out zero pixels tall, or one pixel for an odd height.
            if (this.lbl_title.Height >= (Difinition.DRAFT * 2))
            {
                point4 = new Point(Difinition.DRAFT, Difinition.DRAFT);
            }
            else
            {
                point4 = new Point(Difinition.DRAFT, this.lbl_title.Height / 2);
            }
            Bitmap image = null;
            for (int i = 0; i < 4; i++)
            {
                this.pic_kado[i] = new PictureBox();
                this.pic_kado[i].SizeMode = PictureBoxSizeMode.StretchImage;
                this.pic_kado[i].Size = new Size(point4);
                switch (i)
                {
                    case 0:
                        // Left corners sit at x = DRAFT, one DRAFT left of the title's left edge
                        // at 2·DRAFT.
                        location = new Point(Difinition.DRAFT, Difinition.DRAFT);
                        image = new Bitmap(Difinition.IMG_PIC_KADO0);
                        break;

                    case 1:
                        location = new Point((this.lbl_title.Left + this.lbl_title.Width), Difinition.DRAFT);
                        image = new Bitmap(Difinition.IMG_PIC_KADO1);
                        break;

                    case 2:
                        location = new Point(Difinition.DRAFT, ((this.lbl_title.Top + this.lbl_title.Height) - point4.Y));
                        image = new Bitmap(Difinition.IMG_PIC_KADO2);
                        break;

                    case 3:
                        location = new Point((this.lbl_title.Width + this.lbl_title.Left), ((this.lbl_title.Top + this.lbl_title.Height) - point4.Y));
                        image = new Bitmap(Difinition.IMG_PIC_KADO3);
                        break;
                }
                this.pic_kado[i].Image = new ImageControl(image).convertBitmap(ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(new char[] { ',' })), ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BASE_COLOR).Split(new char[] { ',' })));
                this.pic_kado[i].Location = location;
                this.pic_kado[i].BackColor = System.Drawing.Color.Transparent;
            }
            // Strips on both sides of the title, between its corners, in the box colour.
            for (int j = 0; j < 2; j++)
            {
                this.lbl_space[j] = new Label();
                this.lbl_space[j].Size = new Size(point4.X, this.lbl_title.Height - (point4.Y * 2));
                switch (j)
                {
                    case 0:
                        location = new Point((this.lbl_title.Left - point4.X), this.lbl_title.Top + point4.Y);
                        break;

                    case 1:
                        location = new Point((this.lbl_title.Left + this.lbl_title.Width), this.lbl_title.Top + point4.Y);
                        break;
                }
                this.lbl_space[j].Location = location;
                this.lbl_space[j].BackColor = ColorControl.getColorRGBStr(this.initializer.getValue(Difinition.BOX_COLOR).Split(new char[] { ',' }));
            }
            // The title and its frame are added before createMemo reuses the arrays, which keeps
            // them on the form.
            base.Controls.Add(this.lbl_title);
            base.Controls.AddRange(this.lbl_space);
            base.Controls.AddRange(this.pic_kado);
        }

        private void createToolTip()
        {
            // The container made here is what Dispose frees, and the tooltip with it.
            this.components = new System.ComponentModel.Container();
            this.tooltip01 = new ToolTip(this.components);
            // AutomaticDelay resets the other three delays from its value, so they are set after
            // it; AutoPopDelay 0x2710 keeps a tip up for 10000 ms.
            this.tooltip01.AutomaticDelay = 10;
            this.tooltip01.AutoPopDelay = 0x2710;
            this.tooltip01.InitialDelay = 10;
            this.tooltip01.ReshowDelay = 2;
        }

        /// <summary>
        /// components stays null until createToolTip has run, as with the parameterless
        /// constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shows the window through formMe, which createForm sets.
        /// </summary>
        private void FormTextmemo_Load(object sender, EventArgs e)
        {
            this.formMe.appear();
        }

        /// <summary>
        /// Order matters: initializer before anything reading settings, the tooltip before
        /// createButton uses it, createForm before the rest since they size from the form's Width
        /// and Height, and memoTable before createMemo reads it.
        /// </summary>
        private void initialize()
        {
            this.initializer = Common.createInitializer();
            this.taskTable = Common.createTaskTable();
            this.memoTable = Common.createMemoTable();
            this.createToolTip();
            this.createForm();
            this.createTitle();
            this.createMemo();
            this.createButton();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Borderless and kept off the taskbar, with Load tied to FormTextmemo_Load; the client
        /// size here is replaced by createForm.
        /// </summary>
        private void InitializeComponent()
        {
            base.ClientSize = new Size(0x124, 0x111);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "FormTextmemo";
            base.ShowInTaskbar = false;
            this.Text = "FromTextmemo";
            base.Load += new EventHandler(this.FormTextmemo_Load);
        }

        /// <summary>
        /// Ctrl with the key whose code equals Difinition.KEY_S saves the text, hides the window
        /// and closes it, as the button does.
        /// </summary>
        private void txt_memo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && (Difinition.KEY_S == (int)e.KeyCode))
            {
                this.memoTable.save(this.txt_memo.Text);
                this.formMe.invisible();
                this.Close();
            }
        }
    }
}
