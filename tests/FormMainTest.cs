/*
 * Drives the calendar form end to end inside a fresh program folder. The tests cover month layout
 * and navigation, the marks and tooltips for today, notes and holidays, and opening child windows
 * from day labels and buttons. They also cover the Ctrl+A window, icon staging, the alarm tick and
 * quitting. Private state is reached by reflection through the ProgramFolder helpers, and several
 * expectations rely on the colours in the shipped settings file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace evnonix.Tests
{
    public class FormMainTest : ProgramFolder
    {
        /// <summary>
        /// Read once when the class loads; used for the expected title and today's cell.
        /// </summary>
        static readonly DateTime Today = DateTime.Today;

        /// <summary>
        /// With a year given, OPENNOW is changed by reflection. Because OpenNow is a struct, the
        /// boxed copy is edited and written back, and then reWrite lays out that month. Without a
        /// year, the form shows the current month.
        /// </summary>
        static FormMain Open(string y = null, string m = null)
        {
            FormMain f = Show(new FormMain());
            if (y != null)
            {
                var field = typeof(FormMain).GetField("OPENNOW", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                var o = (Difinition.OpenNow)field.GetValue(f);
                o.Y = y;
                o.M = m;
                field.SetValue(f, o);
                Call(f, "reWrite");
            }
            return f;
        }

        static Label Day(FormMain f, int d)
        {
            // Day labels carry a two-digit day, for example lbl_day07.
            return Named<Label>(f, "lbl_day" + d.ToString("00"));
        }

        static PictureBox Button(FormMain f, int i)
        {
            return Named<PictureBox>(f, "btn_main" + i);
        }

        static Color Mark(Label l)
        {
            // Pixel (1,1) is taken to lie inside the painted mark, so its colour tells which mark
            // was applied last.
            return ((Bitmap)l.Image).GetPixel(1, 1);
        }

        [Fact]
        public void StartsOnThisMonthAndMovesAcrossTheYearsEnd()
        {
            FormMain f = Open();
            Assert.Equal(Today.ToString("yyyy.MM"), Get<Label>(f, "lbl_title").Text);

            // This opens a second calendar; Opened returns the last FormMain in OpenForms, which
            // is the new one.
            Open("2024", "12");
            f = Opened<FormMain>();
            Label title = Get<Label>(f, "lbl_title");
            Assert.Equal("2024.12", title.Text);
            Assert.Equal(31, Get<Label[]>(f, "lbl_day").Length);
            // 2024-12-01 is a Sunday and 2024-12-07 a Saturday.
            Assert.Equal(Day(f, 1).Left, Get<Label[]>(f, "lbl_week")[0].Left);
            // Sunday, Saturday and plain weekday colours from the shipped settings.
            Assert.Equal(Color.FromArgb(220, 40, 40).ToArgb(), Day(f, 1).ForeColor.ToArgb());
            Assert.Equal(Color.FromArgb(40, 80, 220).ToArgb(), Day(f, 7).ForeColor.ToArgb());
            Assert.Equal(Color.FromArgb(40, 40, 40).ToArgb(), Day(f, 2).ForeColor.ToArgb());

            // Button 2 moves forward a month, 1 back a month, 0 back a year and 3 forward a year.
            Click(Button(f, 2));
            title = Get<Label>(f, "lbl_title");
            Assert.Equal("2025.01", title.Text);
            // 2025-01-01 is a Wednesday.
            Assert.Equal(Get<Label[]>(f, "lbl_week")[3].Left, Day(f, 1).Left);
            Click(Button(f, 1));
            Assert.Equal("2024.12", Get<Label>(f, "lbl_title").Text);
            Click(Button(f, 0));
            Assert.Equal("2023.12", Get<Label>(f, "lbl_title").Text);
            Click(Button(f, 3));
            Click(Button(f, 3));
            Assert.Equal("2025.12", Get<Label>(f, "lbl_title").Text);
        }

        [Fact]
        public void MarksTodayNotesAndHolidaysWithTheirTooltips()
        {
            // Keeps two of days 1 to 3 that aren't today, so today's mark can't replace the task
            // or holiday mark.
            int[] days = new[] { 1, 2, 3 }.Where(d => d != Today.Day).ToArray();
            string month = Today.ToString("MM");
            Write("task/" + Today.ToString("yyyyMM") + days[0].ToString("00"), "会議");
            // Each holiday line is MMDD,name; a file named for the year is used for that year.
            Write("holiday/" + Today.ToString("yyyy"), month + days[1].ToString("00") + ",テストの日\n");

            FormMain f = Open();
            ToolTip tip = Get<ToolTip>(f, "tooltip01");
            Assert.Equal(Color.FromArgb(255, 160, 0).ToArgb(), Mark(Day(f, Today.Day)).ToArgb());
            Assert.Equal(Color.FromArgb(0, 160, 80).ToArgb(), Mark(Day(f, days[0])).ToArgb());
            // Task text read from file gains a trailing newline.
            Assert.Equal("会議" + Environment.NewLine, tip.GetToolTip(Day(f, days[0])));
            Assert.Equal(Color.FromArgb(230, 80, 120).ToArgb(), Mark(Day(f, days[1])).ToArgb());
            Assert.Equal("テストの日", tip.GetToolTip(Day(f, days[1])));
            // An unmarked day keeps no image; days 25 and 26 exist in every month.
            Assert.Null(Day(f, 25 == Today.Day ? 26 : 25).Image);
        }

        [Fact]
        public void DayClickOpensItsNoteAndTheSavedNoteIsMarked()
        {
            FormMain f = Open("2025", "03");
            Click(Day(f, 14));

            FormCalmemo memo = Opened<FormCalmemo>();
            Assert.Equal("2025.03.14の予定", Get<Label>(memo, "lbl_title").Text);
            Get<RichTextBox>(memo, "txt_memo").Text = "歯医者";
            // The tooltip checked below only changes through reWrite, so it shows that saving
            // closed the note window and the calendar was rebuilt.
            Click(Get<PictureBox[]>(memo, "btn_decide")[0]);

            Assert.Equal("歯医者", Read("task/20250314"));
            Assert.Equal("歯医者" + Environment.NewLine, Get<ToolTip>(f, "tooltip01").GetToolTip(Day(f, 14)));
            Assert.NotNull(Day(f, 14).Image);
        }

        [Fact]
        public void BottomButtonsOpenTheirWindowsAndSavedSettingsShowAtOnce()
        {
            FormMain f = Open();
            Click(Button(f, 4));
            Assert.Single(Application.OpenForms.OfType<FormTextmemo>());
            Click(Button(f, 5));
            Assert.Single(Application.OpenForms.OfType<FormTask>());
            Click(Button(f, 6));
            Assert.Single(Application.OpenForms.OfType<FormTimer>());
            Click(Button(f, 7));
            FormSet set = Opened<FormSet>();

            // Swatch 0 is expected to feed the base colour; saving with pictureBox1 closes
            // settings, and reWrite applies the colour.
            Get<Label[]>(set, "btn_item_color")[0].BackColor = Color.FromArgb(10, 20, 30);
            Click(Get<PictureBox>(set, "pictureBox1"));
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), f.BackColor.ToArgb());
        }

        [Fact]
        public void CtrlAShowsTheVersionInformation()
        {
            FormMain f = Open();
            Key(f, Keys.Control | Keys.A);
            Assert.Contains("Version", Get<Label>(Opened<FormVars>(), "txt_memo").Text);
        }

        [Fact]
        public void StartPutsTheIconsPickedInSettingsInPlace()
        {
            Directory.CreateDirectory(Dir + "/sktmp");
            // Stages icons the way the settings window does.
            File.Copy(Dir + "/img/0001/2a.bmp", Dir + "/sktmp/0001a.bmp");
            File.Copy(Dir + "/img/0001/2b.bmp", Dir + "/sktmp/0001b.bmp");

            Call(typeof(FormMain), "refrectSkinFile");

            Assert.False(Directory.Exists(Dir + "/sktmp"));
            Assert.Equal(File.ReadAllBytes(Dir + "/img/0001/2b.bmp"), File.ReadAllBytes(Dir + "/skin/0001b.bmp"));
            // Buttons built afterwards load the copied skin.
            Assert.Equal(24, Button(Open(), 0).Image.Width);
        }

        [Fact]
        public void AlarmRingsAtItsMinuteAndClearsItself()
        {
            FormMain f = Open();
            // An alarm two minutes ahead must not ring yet, so the flag file stays.
            new TimerTable().setTimer("0", DateTime.Now.AddMinutes(2).ToString("HHmm"), "休憩");
            Call(f, "timer01_Tick", f, EventArgs.Empty);
            Assert.True(File.Exists(Difinition.TIMER_FLGFILE));

            new TimerTable().setTimer("0", DateTime.Now.ToString("HHmm"), "休憩");
            string shown = null;
            // MessageBox.Show blocks inside the tick. This timer, raised by the message box's own
            // loop on the same thread, reads and closes the box.
            var closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(b => b.Text == "アラーム").ToList())
                {
                    // Mono's message box keeps its text in this field.
                    shown = Get<string>(box, "msgbox_text");
                    box.Close();
                }
            };
            closer.Start();
            Call(f, "timer01_Tick", f, EventArgs.Empty);
            closer.Stop();

            Assert.Equal("休憩", shown.TrimEnd());
            // Ringing stops the alarm and removes both its files.
            Assert.False(File.Exists(Difinition.TIMER_FLGFILE));
            Assert.False(File.Exists(Difinition.TIMER_MEMOFILE));
        }

        [Fact]
        public void QuitClosesTheCalendar()
        {
            FormMain f = Open();
            Click(Button(f, 8));
            Assert.True(f.IsDisposed);
        }
    }
}
