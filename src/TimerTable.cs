/*
 * Keeps a timer's settings in two files in the current directory: a flag file of key=value lines
 * and a separate memo file, both in Shift_JIS, code page 932. The constructor loads the flag file
 * into the Hashtable this class extends. getValue and setValue work only on that in-memory copy,
 * while setTimer, stopTimer, isTimerRun and getMemo act directly on the files. The flag file's
 * existence alone marks a timer as running.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace evnonix
{
    public class TimerTable : Hashtable
    {
        public TimerTable()
        {
            if (File.Exists(Difinition.TIMER_FLGFILE))
            {
                StreamReader sr = new StreamReader(Difinition.TIMER_FLGFILE, Encoding.GetEncoding("Shift_JIS"));
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Length == 0) continue;
                    // Only the first two pieces are used: a line without '=' makes st[1] throw
                    // IndexOutOfRangeException, "k=a=b" stores "a", and a repeated key makes Add
                    // throw ArgumentException.
                    String[] st = line.Split('=');
                    Add(st[0].Trim(), st[1].Trim());
                }
                sr.Close();
            }
        }

        public void setTimer(string flg, string time, string mes)
        {
            // Code page 932 is the encoding the "Shift_JIS" name selects when reading, so the text
            // reads back unchanged; the in-memory table is not updated here.
            StreamWriter sw = new StreamWriter(Difinition.TIMER_FLGFILE, false, Encoding.GetEncoding(932));
            sw.WriteLine(Difinition.TIMER_START   + "=" + flg);
            sw.WriteLine(Difinition.TIMER_TIME    + "=" + time);
            sw.Close();

            StreamWriter sw2 = new StreamWriter(Difinition.TIMER_MEMOFILE, false, Encoding.GetEncoding(932));
            sw2.WriteLine(mes);
            sw2.Close();
        }

        /// <summary>
        /// Only the flag file's existence is checked; the TIMER_START value inside it is not read.
        /// </summary>
        public bool isTimerRun()
        {
            if (File.Exists(Difinition.TIMER_FLGFILE))
            {
                return true;
            }
            return false;
        }

        public void stopTimer()
        {
            File.Delete(Difinition.TIMER_FLGFILE);
            File.Delete(Difinition.TIMER_MEMOFILE);
        }

        public string getValue(string key)
        {
            // A missing key makes the Hashtable indexer return null, which is then passed to
            // Common.null2none.
            return Common.null2none((string)this[key]);
        }

        public string getMemo()
        {
            string val = "";
            if (File.Exists(Difinition.TIMER_MEMOFILE))
            {
                StreamReader sr = new StreamReader(Difinition.TIMER_MEMOFILE, Encoding.GetEncoding("Shift_JIS"));
                string line;

                while ((line = sr.ReadLine()) != null)
                {
                    // A line break is added after every line, including the last, so a memo "abc"
                    // saved by setTimer reads back as "abc" plus Environment.NewLine; a missing
                    // file gives "".
                    val += line + Environment.NewLine;
                }
                sr.Close();
            }
            return val;
        }

        public void setValue(string key, string val)
        {
            // The indexer adds or overwrites, so a repeated key doesn't throw as Add does, and
            // nothing is written to disk.
            this[key] = val;
        }
    }
}
