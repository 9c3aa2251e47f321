/*
 * Checks helpers the forms depend on, against a fresh program folder. It covers the shipped
 * settings and holiday data, how Initializer parses and saves key=value lines, which holiday
 * source is used, and how task files become table entries. It also covers font style parsing,
 * two-digit padding, colour string conversion and how ImageControl treats transparent-colour
 * pixels.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace evnonix.Tests
{
    public class RulesTest : ProgramFolder
    {
        [Fact]
        public void ShippedSettingsAndHolidaysRead()
        {
            Initializer settings = Common.createInitializer();
            // The shipped settings hold 15 keys; saving from the settings window keeps the same
            // count.
            Assert.Equal(15, settings.Count);
            Assert.Equal(Color.FromArgb(255, 0, 255), new ColorControl().getTransparentColor());
            Assert.Equal(0.9, double.Parse(settings.getValue(Difinition.FORM_OPACITY)));
            Assert.Equal("元日", Common.createHolidayTable(new Difinition.OpenNow { Y = "2031" }).isHoliday("0101"));
        }

        [Fact]
        public void InitializerTrimsSkipsAndSavesLines()
        {
            // Keys and values are trimmed. Lines starting with #, lines without = and blank lines
            // are skipped, leaving only KEY1 and KEY2.
            Write("set", "KEY1 = 値 one\n#KEY3=comment\nx\n\nKEY2=b\n");
            Initializer init = new Initializer(Dir + "/set");
            Assert.Equal(2, init.Count);
            Assert.Equal("値 one", init.getValue("KEY1"));
            // A missing key reads as an empty string, not null.
            Assert.Equal("", init.getValue("MISSING"));

            init.setValue("KEY2", "新");
            // save writes every entry, including ones it didn't change.
            init.save(Dir + "/set2");
            Initializer back = new Initializer(Dir + "/set2");
            Assert.Equal("値 one", back.getValue("KEY1"));
            Assert.Equal("新", back.getValue("KEY2"));
        }

        [Fact]
        public void HolidayTablePrefersTheYearsFile()
        {
            Write("holiday/2030", "0101,年ファイル\n");
            Assert.Equal("年ファイル", Common.createHolidayTable(new Difinition.OpenNow { Y = "2030" }).isHoliday("0101"));
            // 2029 has no file of its own here, so its names come from the general definition, and
            // non-holidays give an empty string.
            HolidayTable define = Common.createHolidayTable(new Difinition.OpenNow { Y = "2029" });
            Assert.Equal("文化の日", define.isHoliday("1103"));
            Assert.Equal("", define.isHoliday("1104"));
        }

        [Fact]
        public void TaskTableKeysAreFileNames()
        {
            Write("task/20250101", "一\n二");
            Write("task/20250102", "三");
            TaskTable tasks = Common.createTaskTable();
            Assert.Equal(2, tasks.Count);
            // Each line of a task file gets NewLine appended, the last line included.
            Assert.Equal("一" + Environment.NewLine + "二" + Environment.NewLine, tasks["20250101"]);
            Assert.Equal("三" + Environment.NewLine, tasks["20250102"]);
        }

        [Theory]
        [InlineData("Bold", FontStyle.Bold)]
        [InlineData("Italic", FontStyle.Italic)]
        [InlineData("BoldItalic", FontStyle.Bold | FontStyle.Italic)]
        [InlineData("Regular", FontStyle.Regular)]
        [InlineData("Strange", FontStyle.Regular)]
        public void BasicFontStyles(string style, FontStyle expected)
        {
            // The array is family, size, style; an unknown style name falls back to Regular.
            Font font = Common.getBasicFont(new[] { "MS UI Gothic", "9", style });
            Assert.Equal(expected, font.Style);
            Assert.Equal(9f, font.Size);
        }

        [Fact]
        public void Conv2CharPadsOneCharacter()
        {
            Assert.Equal("05", Common.conv2Char("5"));
            Assert.Equal("12", Common.conv2Char("12"));
        }

        [Fact]
        public void ColourStringsRoundTrip()
        {
            Color c = Color.FromArgb(12, 34, 56);
            Assert.Equal(new[] { "12", "34", "56" }, ColorControl.getRGBStrFromColor(c));
            Assert.Equal(c, ColorControl.getColorRGBStr(ColorControl.getRGBStrFromColor(c)));
        }

        [Fact]
        public void ImageControlTreatsTransparentColourPixels()
        {
            // Pixel 0 has the transparent colour; pixel 1 has an ordinary colour.
            Bitmap b = new Bitmap(2, 1);
            b.SetPixel(0, 0, Color.FromArgb(255, 0, 255));
            b.SetPixel(1, 0, Color.FromArgb(10, 20, 30));
            ImageControl ic = new ImageControl(b);

            Bitmap kept = ic.transrateBitmap();
            // With no colour given, transparent-colour pixels become alpha 0 and other pixels keep
            // their colour.
            Assert.Equal(0, kept.GetPixel(0, 0).A);
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), kept.GetPixel(1, 0).ToArgb());

            // With one colour, transparent-colour pixels stay and every other pixel is repainted.
            Bitmap painted = ic.transrateBitmap(Color.Red);
            Assert.Equal(Color.FromArgb(255, 0, 255).ToArgb(), painted.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), painted.GetPixel(1, 0).ToArgb());

            Bitmap text = ic.convertBitmap(Color.Blue);
            Assert.Equal(Color.FromArgb(255, 0, 255).ToArgb(), text.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), text.GetPixel(1, 0).ToArgb());

            // With two colours, the second replaces the transparent-colour pixels.
            Bitmap two = ic.convertBitmap(Color.Blue, Color.Green);
            Assert.Equal(Color.Green.ToArgb(), two.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), two.GetPixel(1, 0).ToArgb());
        }
    }
}
