/*
 * Keeps the free memo as one Shift_JIS text file at Difinition.MEMOFILE: save overwrites it or,
 * for empty text, deletes it, and read creates it empty when missing before loading.
 */
namespace evnonix
{
    using System;
    using System.IO;
    using System.Text;

    public class MemoTable
    {
        public MemoTable()
        {
        }

        public void save(string s)
        {
            string memofile = Difinition.MEMOFILE;
            // Empty text removes the file instead of writing a zero-length one; read recreates it
            // later.
            if (s.Length == 0)
            {
                File.Delete(memofile);
            }
            else
            {
                StreamWriter writer = new StreamWriter(memofile, false, Encoding.GetEncoding("Shift_JIS"));
                writer.Write(s);
                writer.Close();
            }
        }

        public string read()
        {
            if (!File.Exists(Difinition.MEMOFILE))
            {
                FileStream stream = File.Create(Difinition.MEMOFILE);
                stream.Close();
            }
            StreamReader reader = new StreamReader(Difinition.MEMOFILE, Encoding.GetEncoding("Shift_JIS"));
            string str2;
            string str = "";
            // Rejoins lines with Environment.NewLine, so every line, the last included, ends with
            // a newline: a file holding "a" reads back as "a\r\n" on Windows.
            while ((str2 = reader.ReadLine()) != null)
            {
                str = str + str2 + Environment.NewLine;
            }
            reader.Close();
            return Common.null2none(str);
        }
    }
}
