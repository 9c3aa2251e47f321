/*
 * A horizontal step selector drawn from pictures: on Load it lays out a start cap, Max tick images
 * and an end cap across the control's width, with the Default tick highlighted. A click on a tick
 * goes through memoriSet, which repaints every tick so only the clicked one shows the highlighted
 * image, stores its index in Value and raises ValueChanged. Tick names carry their index as text,
 * which is how a clicked picture maps back to a value.
 */
namespace evnonix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class CustomTrackBar : UserControl
    {
        private System.ComponentModel.Container components;
        public delegate void DelegateNegavie(object sender, EventArgs e);
        /// <summary>
        /// Raised by OnValueChanged after Value already holds the new index, so handlers can read
        /// it.
        /// </summary>
        public event DelegateNegavie ValueChanged;
        private int DEFAULT;
        private bool mClicked;
        /// <summary>
        /// Tick pictures from left to right; each Name is its own index as a string.
        /// </summary>
        public PictureBox[] memori;
        private int HEIGHT;
        /// <summary>
        /// Start cap at index 0 and end cap at index 1, placed outside the ticks.
        /// </summary>
        private PictureBox[] hazi = new PictureBox[2];
        private int LEFT;
        private int MAX;
        private int TOP;
        private int VALUE;
        private int WIDTH;

        public CustomTrackBar()
        {
            this.InitializeComponent();
            this.TOP = 10;
            this.LEFT = 10;
            this.WIDTH = 100;
            this.HEIGHT = 10;
            this.VALUE = 0;
            this.DEFAULT = 0;
            this.MAX = 10;
        }

        /// <summary>
        /// The bar is built once, here, so Max and Default must be set before the control loads;
        /// later changes to them do not rebuild it.
        /// </summary>
        private void CustomTrackBar_Load(object sender, EventArgs e)
        {
            this.createTrackBar();
        }

        /// <summary>
        /// Both mouse handlers take sender as a PictureBox whose Name is a tick index; any other
        /// sender throws on the cast or on int.Parse.
        /// </summary>
        private void CustomTrackBar_MouseDown(object sender, MouseEventArgs e)
        {
            this.move(0, e);
            this.memoriSet(sender, e);
            Console.WriteLine("MD:" + ((PictureBox) sender).Name + ((PictureBox) sender).Name);
        }

        private void CustomTrackBar_MouseHover(object sender, EventArgs e)
        {
            Console.WriteLine("MH:" + ((PictureBox) sender).Name);
        }

        private void CustomTrackBar_MouseMove(object sender, MouseEventArgs e)
        {
            Console.WriteLine("MM:" + ((PictureBox) sender).Name);
        }

        private void CustomTrackBar_MouseUp(object sender, MouseEventArgs e)
        {
            Console.WriteLine("MU:" + ((PictureBox) sender).Name);
            this.move(2, e);
            this.memoriSet(sender, e);
        }

        private void createTrackBar()
        {
            this.memori = new PictureBox[this.MAX];
            // Every piece is one (Max + 2)th of the width and the full control height: a 120-pixel
            // control with Max 10 gives 10-pixel cells, start cap at 0, ticks at 10 through 100,
            // end cap at 110.
            Point oLocation = new Point(base.Size.Width / (this.MAX + 2), base.Size.Height);
            for (int i = 0; i < 2; i++)
            {
                this.hazi[i] = new PictureBox();
                this.hazi[i].SizeMode = PictureBoxSizeMode.StretchImage;
                this.hazi[i].Size = new Size(oLocation);
                this.hazi[i].Top = 0;
            }
            this.hazi[0].Left = 0;
            this.hazi[0].Image = new ImageControl(new Bitmap(Difinition.IMG_PIC_TRCBAR_ST)).transrateBitmap();
            for (int j = 0; j < this.MAX; j++)
            {
                this.memori[j] = new PictureBox();
                this.memori[j].SizeMode = PictureBoxSizeMode.StretchImage;
                this.memori[j].Size = new Size(oLocation);
                this.memori[j].Left = this.hazi[0].Left + this.hazi[0].Width + (oLocation.X * j);
                this.memori[j].Top = 0;
                this.memori[j].Cursor = Cursors.Hand;
                this.memori[j].Click += new EventHandler(this.trackBar_Click);
                this.memori[j].BackColor = System.Drawing.Color.Transparent;
                this.memori[j].Name = j.ToString();
                // A Default outside 0 to Max − 1 leaves every tick unhighlighted.
                if (j == this.DEFAULT)
                {
                    this.memori[j].Image = new ImageControl(new Bitmap(Difinition.IMG_PIC_TRCBAR2)).transrateBitmap();
                }
                else
                {
                    this.memori[j].Image = new ImageControl(new Bitmap(Difinition.IMG_PIC_TRCBAR1)).transrateBitmap();
                }
            }
            // Placed right after the last tick, so Max must be at least 1; with no ticks the index
            // is −1 and throws.
            this.hazi[1].Left = this.memori[this.memori.Length - 1].Left + this.memori[this.memori.Length - 1].Width;
            this.hazi[1].Image = new ImageControl(new Bitmap(Difinition.IMG_PIC_TRCBAR_ED)).transrateBitmap();
            base.Controls.AddRange(this.memori);
            base.Controls.AddRange(this.hazi);
            this.mClicked = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.CustomTrackBar_Load);
        }

        /// <summary>
        /// Loads a fresh bitmap for every tick on each call, then sets Value before raising
        /// ValueChanged.
        /// </summary>
        private void memoriSet(object sender, EventArgs e)
        {
            string s = ((PictureBox) sender).Name;
            for (int i = 0; i < this.MAX; i++)
            {
                if (i == int.Parse(s))
                {
                    this.memori[i].Image = new ImageControl(new Bitmap(Difinition.IMG_PIC_TRCBAR2)).transrateBitmap();
                }
                else
                {
                    this.memori[i].Image = new ImageControl(new Bitmap(Difinition.IMG_PIC_TRCBAR1)).transrateBitmap();
                }
            }
            this.Value = int.Parse(s);
            this.OnValueChanged(EventArgs.Empty);
        }

        /// <summary>
        /// type 0 marks a left-button press, 2 clears the mark, and 1 or any other value changes
        /// nothing.
        /// </summary>
        public void move(int type, MouseEventArgs e)
        {
            switch (type)
            {
                case 0:
                    if (e.Button == MouseButtons.Left)
                    {
                        this.mClicked = true;
                    }
                    break;

                case 1:
                    break;

                case 2:
                    this.mClicked = false;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// With no subscribers the event is null and nothing is raised.
        /// </summary>
        protected virtual void OnValueChanged(EventArgs e)
        {
            if (this.ValueChanged != null)
            {
                this.ValueChanged(this, e);
            }
        }

        /// <summary>
        /// memoriSet raises ValueChanged, once a click.
        /// </summary>
        private void trackBar_Click(object sender, EventArgs e)
        {
            this.memoriSet(sender, e);
        }

        public int Default
        {
            get
            {
                return this.DEFAULT;
            }
            set
            {
                this.DEFAULT = value;
            }
        }

        public int Max
        {
            get
            {
                return this.MAX;
            }
            set
            {
                this.MAX = value;
            }
        }

        /// <summary>
        /// Setting Value directly neither repaints the ticks nor raises ValueChanged; only
        /// memoriSet does both.
        /// </summary>
        public int Value
        {
            get
            {
                return this.VALUE;
            }
            set
            {
                this.VALUE = value;
            }
        }
    }
}
