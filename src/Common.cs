/*
 * Static helpers shared by the forms: factory methods that build the table and settings objects
 * from Difinition paths, form-grid arithmetic, a font built from a comma-split setting, small
 * string formatters and a debug dump of the call stack. Nothing is stored between calls; each
 * method uses only its arguments, the clock or Difinition constants.
 */
namespace evnonix
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed class Common
    {
        public static MemoTable createMemoTable()
        {
            return new MemoTable();
        }

        public static TimerTable createTimerTable()
        {
            return new TimerTable();
        }

        public static HolidayTable createHolidayTable(Difinition.OpenNow OPENNOW)
        {
            return new HolidayTable(Difinition.HOLIDAY_DIR + OPENNOW.Y, Difinition.HOLIDAY_DIR + Difinition.HOLIDAY_SUBFILE);
        }

        public static Initializer createInitializer()
        {
            return new Initializer(Difinition.SETFILE);
        }

        public static TaskTable createTaskTable()
        {
            return new TaskTable(Difinition.TASK_DIR);
        }

        /// <summary>
        /// Splits the form, less a DRAFT margin on each side, into an X by Y grid and returns one
        /// cell's width and height; integer division drops the remainder, so a 300-pixel-wide form
        /// with X of 10 gives (300 − 2·DRAFT) / 10 rounded down.
        /// </summary>
        public static Point getBasicSize(Form f, int X, int Y)
        {
            return new Point((f.Width - (Difinition.DRAFT * 2)) / X, (f.Height - (Difinition.DRAFT * 2)) / Y);
        }

        /// <summary>
        /// Expects at least three items, family name, size and style name; fewer throws
        /// IndexOutOfRangeException, and float.Parse follows the current culture. Style names other
        /// than the four listed fall back to Regular.
        /// </summary>
        public static Font getBasicFont(string[] s)
        {
            System.Drawing.FontStyle regular = System.Drawing.FontStyle.Regular;
            switch (s[2])
            {
                case "Bold":
                    regular = System.Drawing.FontStyle.Bold;
                    break;

                case "Italic":
                    regular = System.Drawing.FontStyle.Italic;
                    break;

                case "Regular":
                    regular = System.Drawing.FontStyle.Regular;
                    break;

                case "BoldItalic":
                    regular = System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Bold;
                    break;

                default:
                    regular = System.Drawing.FontStyle.Regular;
                    break;
            }
            return new System.Drawing.Font(s[0], float.Parse(s[1]), regular);
        }

        public static string null2none(string s)
        {
            if (s == null)
            {
                return "";
            }
            return s;
        }

        public static string getToday(string format)
        {
            return DateTime.Now.ToString(format);
        }

        /// <summary>
        /// Left-pads a one-character string with a zero, so "7" becomes "07"; other lengths pass
        /// through unchanged.
        /// </summary>
        public static string conv2Char(string s)
        {
            if (s.Length == 1)
            {
                s = "0" + s;
            }
            return s;
        }

        /// <summary>
        /// Drops a leading zero by keeping only the second character, so "07" becomes "7"; an empty
        /// string throws on Substring.
        /// </summary>
        public static string conv1Char(string s)
        {
            if (s.Substring(0, 1).Equals("0"))
            {
                s = s.Substring(1, 1);
            }
            return s;
        }

        /// <summary>
        /// Cuts s to size characters and appends ad only when s is longer, so ("abcdef", "...", 3)
        /// gives "abc..." while "abc" comes back as is.
        /// </summary>
        public static string midString(string s, string ad, int size)
        {
            string str = "";
            if (s.Length > size)
            {
                str = s.Substring(0, size) + ad;
            }
            else
            {
                str = s;
            }
            return str;
        }

        /// <summary>
        /// Writes each frame's method, starting with this one, to the Debug listeners.
        /// </summary>
        public static void printStackTrace()
        {
            StackTrace stackTrace = new StackTrace();
            for (int i = 0; i < stackTrace.FrameCount; i++)
            {
                StackFrame frame = stackTrace.GetFrame(i);
                System.Reflection.MethodBase methodBase = frame.GetMethod();
                Debug.WriteLine(methodBase.ToString());
            }
        }
    }
}
