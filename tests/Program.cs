/*
 * Base class for the UI tests. The constructor copies the settings file and the skin, img and
 * holiday folders from the test output folder into a new temp folder, adds empty task and memo
 * folders, and points every Difinition string field that starts with START_DIR there. Dispose
 * closes the open forms and deletes the folder. These fields are static and shared, so test
 * parallelisation is turned off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace evnonix.Tests
{
    /// <summary>
    /// Each test gets a fresh copy of the built program's folder, with Difinition pointed at it;
    /// the windows a test opened are closed after it.
    /// </summary>
    public abstract class ProgramFolder : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// The trailing '/' is trimmed so that Substring(Built.Length + 1) removes the folder and
        /// exactly one separator.
        /// </summary>
        static readonly string Built = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        /// <summary>
        /// Captured once at class load, before any test changes the fields, so each constructor
        /// maps from the original values rather than from a previous test's folder.
        /// </summary>
        static readonly Dictionary<FieldInfo, string> Paths = typeof(Difinition).GetFields(Any)
            .Where(f => f.FieldType == typeof(string)).ToDictionary(f => f, f => (string)f.GetValue(null));
        /// <summary>
        /// Code page 932, Shift JIS; Read and Write use it for file text.
        /// </summary>
        protected static readonly Encoding Sjis = Encoding.GetEncoding(932);
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "evnonix" + Guid.NewGuid().ToString("N"));

        protected ProgramFolder()
        {
            foreach (string file in Directory.GetFiles(Built, "*", SearchOption.AllDirectories))
            {
                string name = file.Substring(Built.Length + 1);
                // The relative name keeps '/' separators, so these prefixes select the copied
                // folders.
                if (name == "prinelor.properties" || new[] { "skin/", "img/", "holiday/" }.Any(name.StartsWith))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Dir, name)));
                    File.Copy(file, Path.Combine(Dir, name));
                }
            }
            Directory.CreateDirectory(Dir + "/task");
            Directory.CreateDirectory(Dir + "/memo");
            string start = Paths[typeof(Difinition).GetField("START_DIR")];
            foreach (var path in Paths.Where(p => p.Value.StartsWith(start)))
            {
                // Keeps the part after START_DIR, so a path START_DIR + X becomes Dir + X.
                path.Key.SetValue(null, Dir + path.Value.Substring(start.Length));
            }
            // The alarm files are set separately; the tests read them as timer.f and timer.m.
            Difinition.TIMER_FLGFILE = Dir + "/timer.f";
            Difinition.TIMER_MEMOFILE = Dir + "/timer.m";
        }

        public void Dispose()
        {
            // Copied to a list first, because disposing a form removes it from OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                f.Dispose();
            }
            Directory.Delete(Dir, true);
        }

        protected static T Show<T>(T form) where T : Form
        {
            form.Show();
            // DoEvents lets Load and pending messages run before the test inspects the form.
            Application.DoEvents();
            return form;
        }

        protected static T Opened<T>() where T : Form
        {
            // The most recently opened form of that type.
            return Application.OpenForms.OfType<T>().Last();
        }

        protected static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, Any).GetValue(o);
        }

        protected static object Call(object o, string method, params object[] args)
        {
            // A Type argument calls a static method; any other object gets an instance call.
            Type t = o as Type ?? o.GetType();
            return t.GetMethod(method, Any).Invoke(o is Type ? null : o, args);
        }

        /// <summary>A user's click on a control.</summary>
        protected static void Click(Control c)
        {
            // Invokes the protected OnClick so Click handlers run as for a real click, then
            // processes pending messages.
            typeof(Control).GetMethod("OnClick", Any).Invoke(c, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>A user's key press on a control (for example Keys.Control | Keys.S).</summary>
        protected static void Key(Control c, Keys keys)
        {
            typeof(Control).GetMethod("OnKeyDown", Any).Invoke(c, new object[] { new KeyEventArgs(keys) });
            Application.DoEvents();
        }

        protected static T Named<T>(Control parent, string name) where T : Control
        {
            // Single fails if the name is missing or repeated among direct children.
            return (T)parent.Controls.Find(name, false).Single();
        }

        protected string Read(string name)
        {
            return File.ReadAllText(Path.Combine(Dir, name), Sjis);
        }

        protected void Write(string name, string text)
        {
            File.WriteAllText(Path.Combine(Dir, name), text, Sjis);
        }
    }
}
