/*
 * Exercises the child windows on their own: the day note, schedule list, free memo, alarm window
 * and settings window. Each is checked through the files it reads and writes in the temp program
 * folder. Saving happens through the first decide button or Ctrl+S. Saving an empty note or memo
 * deletes its file instead of writing it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace evnonix.Tests
{
    public class WindowsTest : ProgramFolder
    {
        /// <summary>
        /// Builds the OpenNow value a day note needs, with zero-padded month and day strings.
        /// </summary>
        static Difinition.OpenNow Date(string y, string m, string d)
        {
            Difinition.OpenNow o = new Difinition.OpenNow();
            o.Y = y;
            o.M = m;
            o.D = d;
            return o;
        }

        static FormCalmemo DayNote(string d)
        {
            // setOpenDay runs after the window is shown and loads that day's existing note.
            FormCalmemo f = Show(new FormCalmemo(100, 100, 0.9));
            f.setOpenDay(Date("2025", "05", d));
            return f;
        }

        [Fact]
        public void DayNoteShowsSavesAndDeletes()
        {
            Write("task/20250505", "旧メモ");
            FormCalmemo f = DayNote("05");
            RichTextBox text = Get<RichTextBox>(f, "txt_memo");
            // Loaded text ends with a newline, hence TrimEnd.
            Assert.Equal("旧メモ", text.Text.TrimEnd());

            text.Text = "こどもの日に出かける";
            Click(Get<PictureBox[]>(f, "btn_decide")[0]);
            Assert.Equal("こどもの日に出かける", Read("task/20250505"));

            f = DayNote("06");
            Get<RichTextBox>(f, "txt_memo").Text = "ctrl";
            // Ctrl+S in the text box saves the same way as the decide button.
            Key(Get<RichTextBox>(f, "txt_memo"), Keys.Control | Keys.S);
            Assert.Equal("ctrl", Read("task/20250506"));

            f = DayNote("05");
            text = Get<RichTextBox>(f, "txt_memo");
            text.Text = "";
            Key(text, Keys.Control | Keys.S);
            Assert.False(File.Exists(Dir + "/task/20250505"));
        }

        [Fact]
        public void ScheduleListPagesSevenNotesFromToday()
        {
            DateTime today = DateTime.Today;
            // Twelve notes from two days ago to nine days ahead. The list starts at today, so the
            // first two are left out.
            for (int i = -2; i < 10; i++)
            {
                Write("task/" + today.AddDays(i).ToString("yyyyMMdd"), "予定" + i + "\n二行目");
            }
            FormTask f = Show(new FormTask(100, 100, 0.9));
            Func<string[]> rows = () => f.Controls.OfType<RichTextBox>().Select(r => r.Text).ToArray();
            // Date labels are picked out by the length of yyyy.MM.dd, which is 10.
            Func<string[]> dates = () => f.Controls.OfType<Label>().Select(l => l.Text).Where(t => t.Length == 10).ToArray();

            // Each row joins a note's lines without a separator, and a page holds seven rows.
            Assert.Equal(Enumerable.Range(0, 7).Select(i => "予定" + i + "二行目"), rows());
            Assert.Equal(today.ToString("yyyy.MM.dd"), dates()[0]);

            // btn_move[1] pages forward to the remaining three notes; btn_move[0] goes back to the
            // first page.
            Click(Get<PictureBox[]>(f, "btn_move")[1]);
            Assert.Equal(new[] { "予定7二行目", "予定8二行目", "予定9二行目" }, rows());

            Click(Get<PictureBox[]>(f, "btn_move")[0]);
            Assert.Equal("予定0二行目", rows()[0]);
            Assert.Equal(7, rows().Length);
        }

        [Fact]
        public void ScheduleListWithNoNotesStaysOpenWhenPaged()
        {
            FormTask f = Show(new FormTask(100, 100, 0.9));
            Click(Get<PictureBox[]>(f, "btn_move")[0]);
            Click(Get<PictureBox[]>(f, "btn_move")[1]);
            Assert.False(f.IsDisposed);
            Assert.Empty(f.Controls.OfType<RichTextBox>());
            // With no notes, paging leaves the list open, and btn_decide[0] closes it.
            Click(Get<PictureBox[]>(f, "btn_decide")[0]);
            Assert.True(f.IsDisposed);
        }

        [Fact]
        public void FreeMemoShowsSavesAndDeletes()
        {
            Write("memo/memo", "買い物");
            FormTextmemo f = Show(new FormTextmemo(100, 100, 0.9));
            RichTextBox text = Get<RichTextBox>(f, "txt_memo");
            Assert.Equal("買い物", text.Text.TrimEnd());

            text.Text = "牛乳";
            Click(Get<PictureBox[]>(f, "btn_decide")[0]);
            Assert.Equal("牛乳", Read("memo/memo"));

            f = Show(new FormTextmemo(100, 100, 0.9));
            Get<RichTextBox>(f, "txt_memo").Text = "";
            Key(Get<RichTextBox>(f, "txt_memo"), Keys.Control | Keys.S);
            Assert.False(File.Exists(Dir + "/memo/memo"));
        }

        [Fact]
        public void AlarmIsSetShownAgainAndStopped()
        {
            FormTimer f = Show(new FormTimer(100, 100, 0.9));
            Label[] digits = Get<Label[]>(f, "lbl_time");
            Assert.Equal("アラーム （ＯＦＦ）", Get<Label>(f, "lbl_title").Text);
            // Arrow names are digit index then 0 (upper, +1) or 1 (lower, -1).
            Click(Named<PictureBox>(f, "00"));
            Assert.Equal("1", digits[0].Text);
            Click(Named<PictureBox>(f, "00"));
            Assert.Equal("2", digits[0].Text);
            // The lower arrow on digit 3 wraps 0 to 9, and the upper arrow on digit 2 makes it 1,
            // so the time reads 2019.
            Click(Named<PictureBox>(f, "31"));
            Assert.Equal("9", digits[3].Text);
            Click(Named<PictureBox>(f, "20"));
            Get<RichTextBox>(f, "txt_memo").Text = "会議室へ";
            Click(Get<PictureBox[]>(f, "btn_decide")[0]);

            // The flag file holds TIMER_START and TIMER_TIME as HHmm, and the memo goes to its own
            // file.
            Assert.Contains("TIMER_START=0", Read("timer.f"));
            Assert.Contains("TIMER_TIME=2019", Read("timer.f"));
            Assert.Equal("会議室へ", Read("timer.m").TrimEnd());

            f = Show(new FormTimer(100, 100, 0.9));
            Assert.Equal("アラーム （ＯＮ）", Get<Label>(f, "lbl_title").Text);
            Assert.Equal("2019", string.Concat(Get<Label[]>(f, "lbl_time").Select(l => l.Text)));
            Assert.Equal("会議室へ", Get<RichTextBox>(f, "txt_memo").Text.TrimEnd());
            // Ctrl+Q stops the alarm and deletes both files.
            Key(Get<RichTextBox>(f, "txt_memo"), Keys.Control | Keys.Q);
            Assert.False(File.Exists(Dir + "/timer.f") || File.Exists(Dir + "/timer.m"));

            // Ctrl+S with an empty memo still writes the flag file; btn_decide[1] on a new window
            // then stops the alarm.
            Key(Get<RichTextBox>(Show(new FormTimer(100, 100, 0.9)), "txt_memo"), Keys.Control | Keys.S);
            Assert.True(File.Exists(Dir + "/timer.f"));
            Click(Get<PictureBox[]>(Show(new FormTimer(100, 100, 0.9)), "btn_decide")[1]);
            Assert.False(File.Exists(Dir + "/timer.f") || File.Exists(Dir + "/timer.m"));
        }

        [Fact]
        public void SettingsSaveColourOpacityAndIcons()
        {
            FormSet f = Show(new FormSet(100, 100, 0.9));
            Label[] colours = Get<Label[]>(f, "btn_item_color");
            // The colour dialog sets the swatch's BackColor; index 3 is SUNDAY.
            colours[3].BackColor = Color.FromArgb(1, 2, 3);
            // The fifth mark on track bar tr1 stores an opacity gap of 0.4, while the form opacity
            // stays 0.9.
            Click(Named<CustomTrackBar>(f, "tr1").memori[4]);
            // Button 001 steps to the next icon set; it is clicked twice.
            Button next = Named<Button>(f, "001");
            Click(next);
            Click(next);
            string picked = Get<PictureBox[]>(f, "pic_item_btn")[0].Name;
            Click(Get<PictureBox>(f, "pictureBox1"));

            Initializer saved = new Initializer(Dir + "/prinelor.properties");
            Assert.Equal("1,2,3", saved.getValue(Difinition.SUNDAY));
            Assert.Equal(0.4, double.Parse(saved.getValue(Difinition.OPACTY_GAP)));
            Assert.Equal(0.9, double.Parse(saved.getValue(Difinition.FORM_OPACITY)));
            Assert.Equal(15, saved.Count);
            // Saving stages the picked a and b images under sktmp as 0001a.bmp and 0001b.bmp,
            // which FormMain copies into the skin folder on the next start.
            Assert.Equal(File.ReadAllBytes(picked), File.ReadAllBytes(Dir + "/sktmp/0001a.bmp"));
            Assert.Equal(File.ReadAllBytes(picked.Replace("a.", "b.")), File.ReadAllBytes(Dir + "/sktmp/0001b.bmp"));
            Assert.Single(Directory.GetFiles(Dir + "/sktmp", "*a.bmp"));
        }

        [Fact]
        public void SettingsSaveAnotherFontFamily()
        {
            FormSet f = Show(new FormSet(100, 100, 0.9));
            string picked = null;
            var chooser = new Timer { Interval = 200 };
            chooser.Tick += (s, e) =>
            {
                // The font dialog is modal, so this timer finds it by type name and drives it from
                // inside its message loop.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(d => d.GetType().Name == "DialogForm");
                if (dialog == null) return;
                chooser.Stop();
                // Mono's font dialog adds its lists as size, style, then font family.
                ListBox families = dialog.Controls.OfType<ListBox>().Last();
                // Picks a family other than the current selection, so the saved value is sure to
                // change.
                int i = families.SelectedIndex == 0 ? 1 : 0;
                picked = families.GetItemText(families.Items[i]);
                families.SelectedIndex = i;
                dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            };
            chooser.Start();
            Click(f.Controls.OfType<Button>().Single(b => b.Text == "変更"));
            chooser.Stop();
            Click(Get<PictureBox>(f, "pictureBox1"));

            Assert.StartsWith(picked + ",", new Initializer(Dir + "/prinelor.properties").getValue(Difinition.BASIC_FONT));
        }

        [Fact]
        public void SettingsCancelWritesNothing()
        {
            byte[] before = File.ReadAllBytes(Dir + "/prinelor.properties");
            FormSet f = Show(new FormSet(100, 100, 0.9));
            Get<Label[]>(f, "btn_item_color")[0].BackColor = Color.Black;
            Click(Named<Button>(f, "001"));
            // pictureBox2 closes settings without saving anything.
            Click(Get<PictureBox>(f, "pictureBox2"));

            Assert.Equal(before, File.ReadAllBytes(Dir + "/prinelor.properties"));
            // Cancelling stages no icons either.
            Assert.False(Directory.Exists(Dir + "/sktmp"));
        }
    }
}
