using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Shockmaster.Tests
{
    /// <summary>
    /// A fresh copy of the shipped data files per test, with the program's folders pointed at it, and
    /// the means to use the screens as a finger does: taps are mouse events at the coordinates the
    /// screens test, raised on the control so that its wired handler runs.
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        protected const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        protected static readonly string Shipped = Path.Combine(Path.GetDirectoryName(typeof(FormMain).Assembly.Location), "Datafiles");
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "shockmaster-tests-" + Guid.NewGuid().ToString("N"));
        protected string Data => Dir + "/Datafiles";

        protected ProgramTest()
        {
            Directory.CreateDirectory(Data);
            foreach (string file in Directory.GetFiles(Shipped, "*.xml"))
            {
                File.Copy(file, Path.Combine(Data, Path.GetFileName(file)));
            }
            Globals.CurrentDir = Dir;
            Globals.DatafilesDir = Dir + @"\Datafiles\";
            Globals.CustomIndicationsDir = Globals.DatafilesDir + @"Indications\";
            Globals.PatientsDir = Globals.DatafilesDir + @"Patients\";
            Globals.PatientsArchiveDir = Globals.DatafilesDir + @"Patients\Archive\";
            Globals.IndicationsArchiveDir = Globals.DatafilesDir + @"Indications\Archive\";
            Globals.BackupDir = Dir + @"\Backup\";
            XmlData.XMLSelectedIndicationID = -1;
            XmlData.XMLSelectedPatientID = -1;
        }

        /// <summary>Starts the program as Program.Main does, with its screens initialised.</summary>
        protected FormMain StartProgram()
        {
            FormMain main = new FormMain();
            main.Show();
            Pump(300);
            return main;
        }

        /// <summary>A finger on the control at (x, y) of the control, pressed and lifted.</summary>
        protected static void Tap(Control control, int x, int y)
        {
            Press(control, x, y);
            Release(control, x, y);
        }

        protected static void Press(Control control, int x, int y)
        {
            typeof(Control).GetMethod("OnMouseDown", Any).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        protected static void Release(Control control, int x, int y)
        {
            typeof(Control).GetMethod("OnMouseUp", Any).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>A control of a form by its field name.</summary>
        protected static T Field<T>(object form, string name)
        {
            for (Type type = form.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null) return (T)field.GetValue(form);
            }
            throw new ArgumentException(name);
        }

        /// <summary>Lets the message loop run: timers tick, paints and synthesised keys arrive.</summary>
        protected static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Answers the next DialogBox (shown modally) with a tap on its Yes, No or OK button; the
        /// timer ticks inside the dialog's own message loop.
        /// </summary>
        protected static void AnswerDialogs(params DialogResult[] answers)
        {
            int next = 0;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                DialogBox box = Application.OpenForms.OfType<DialogBox>().FirstOrDefault(f => f.Visible);
                if (box == null) return;
                int x = answers[next] == DialogResult.Yes ? 165 : answers[next] == DialogResult.No ? 315 : 235;
                Tap(Field<Control>(box, "DialogTemplate"), x, 130);
                if (++next == answers.Length) timer.Dispose();
            };
            timer.Start();
        }

        public virtual void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
            Directory.Delete(Dir, true);
        }
    }
}
