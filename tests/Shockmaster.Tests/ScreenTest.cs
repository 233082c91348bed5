using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Shockmaster.Tests
{
    /// <summary>
    /// ProgramTest with the state a freshly started program has (the statics outlive a test), the main menu, the
    /// on-screen keys, the data-file fixtures and the USB stick.
    /// </summary>
    public abstract class ScreenTest : ProgramTest
    {
        protected ScreenTest()
        {
            Globals.Show_Normal_Indications = Globals.Show_TriggerPoints_Indications = true;
            Globals.Show_Sports_Indications = Globals.Show_Custom_Indications = true;
            Globals.TreatmentRunning = Globals.FadeInStart = false;
            Globals.EnableParams = Globals.EnableStartStopTrig = true;
            XmlData.XMLCustomIndications = new Datafiles.Indications();
            XmlData.XMLTempIndication.Clear();
            Cursor.Position = new Point(400, 300);
        }

        protected static Control C(object form, string name) => Field<Control>(form, name);

        /// <summary>A main-menu button of the treatment screen: protocols (80,90), normal (200,90), trigger points
        /// (320,90), sports (80,210), custom (200,210), body area (320,210), patients (80,330), help (200,330),
        /// settings (320,330, acts on release).</summary>
        protected static void Menu(FormMain main, int x, int y) => Tap(C(main.FormTreatment, "TreatmentTemplate"), x, y);

        protected static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().Last(f => !f.IsDisposed);

        /// <summary>Letter keys of the on-screen keyboard (or the list's search keys) at SubFormKeyboard's key
        /// positions; they reach the focused text box through keybd_event and the X server.</summary>
        protected static void TypeKeys(Control pad, string letters, TextBox box) => PressKeys(pad, letters, box, "Keyb1", "ButtonCoord");

        /// <summary>Keys of the number pad that SubFormKeyboard shows for a protocol's values.</summary>
        protected static void TypeDigits(Control pad, string digits, TextBox box) => PressKeys(pad, digits, box, "Keyb5", "ButtonCoord_Num2");

        private static void PressKeys(Control pad, string text, TextBox box, string keys, string coords)
        {
            var chars = (char[])typeof(SubFormKeyboard).GetField(keys, Any).GetValue(null);
            var xy = (int[,])typeof(SubFormKeyboard).GetField(coords, Any).GetValue(null);
            Cursor.Position = pad.PointToScreen(new Point(pad.Width / 2, pad.Height / 2));
            foreach (int i in text.Select(c => Array.IndexOf(chars, c))) Tap(pad, xy[i, 0] + 30, xy[i, 1] + 30);
            Wait(() => box.Text.EndsWith(text));
        }

        /// <summary>Lets the message loop run until the condition holds (at most 5 s); returns it.</summary>
        protected static bool Wait(Func<bool> condition)
        {
            for (DateTime end = DateTime.Now.AddSeconds(5); !condition() && DateTime.Now < end;) Pump(20);
            return condition();
        }

        /// <summary>What a picture box shows, to compare two drawings of it.</summary>
        protected static string Shown(Control picture)
        {
            using (var stream = new MemoryStream())
            {
                ((PictureBox)picture).Image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        protected static string Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        protected static T Read<T>(string path) where T : System.Data.DataSet, new()
        {
            var set = new T();
            set.ReadXml(path);
            return set;
        }

        protected static System.Collections.Generic.IEnumerable<T> Rows<T>(System.Data.DataTable table) => table.Rows.Cast<T>();

        protected static string[] Files(string dir) =>
            Directory.Exists(dir) ? Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f).ToArray() : new string[0];

        /// <summary>"A=1;B=x" -> &lt;tag&gt;&lt;A&gt;1&lt;/A&gt;&lt;B&gt;x&lt;/B&gt;&lt;/tag&gt;</summary>
        protected static string Row(string tag, string fields) => "<" + tag + ">" + string.Concat(fields.Split(';')
            .Select(f => f.Split('=')).Select(kv => "<" + kv[0] + ">" + kv[1] + "</" + kv[0] + ">")) + "</" + tag + ">";

        protected static string ParamsXml(int language, int counter1 = 0, int counter2 = 0, int vactor = 0, int fade = 5) =>
            "<_Params>" + Row("Params", "LanguageID=" + language + ";HandpieceCounter1=" + counter1 + ";HandpieceCounter2=" + counter2
                + ";VactorCounter=" + vactor + ";DeviceCounter=4321;FadeInSpeed=" + fade + ";FileVersion=4") + "</_Params>";

        /// <summary>A custom protocol file: sequence i has applicator i+1, pressure 2.5 bar + i, 1000 shocks, 8 Hz.</summary>
        protected string Custom(int id, string name, string remarks, params string[] sequences) =>
            Write(Data + "/Indications/Custom_Indication_" + id + ".xml", "<Indications>" + Row("Indication", "ID=" + id + ";Name=" + name
                + ";MusclePicPath=;Remarks=" + remarks + ";Type=3;FreeMode=false;FileVersion=5") + string.Concat(sequences.Select((s, i) =>
                Row("Sequence", "ID=" + (id * 10 + i) + ";IndicationID=" + id + ";Name=" + s + ";Info=;Applicator1=" + (i + 1) + ";Applicator2=0;"
                + "Pressure_Min=0;Shocks_Min=0;Frequency_Min=0;Pressure_Default=" + (25 + 10 * i) + ";Shocks_Default=1000;Frequency_Default=80;"
                + "Pressure_Max=50;Shocks_Max=9999;Frequency_Max=35"))) + "</Indications>");

        /// <summary>A current-format patient; each treatment "Name@yyyy-MM-dd@shocks" gets one finished sequence.</summary>
        protected static string PatientXml(int id, string first, string last, params string[] treatments) =>
            "<Patients>" + Row("Patient", "ID=" + id + ";First_Name=" + first + ";Last_Name=" + last
                + ";BirthDay=1960;Tel=;Street=;Number=;Town=;Postcode=;Country=;Remarks=;Other=;FileVersion=4")
            + string.Concat(treatments.Select(t => t.Split('@')).Select((t, i) =>
                Row("Treatment", "ID=" + i + ";PatientID=" + id + ";Name=" + t[0] + ";Date=" + t[1] + "T10:00:00;MusclePicPath=;Vas=4;Free_Mode=false")
                + Row("Sequence", "ID=" + i + ";TreatmentID=" + i + ";Name=S;Applicator=2;Pressure=25;Shocks=" + t[2] + ";Frequency=80;Finished=true")))
            + "</Patients>";

        protected string Patient(int id, string first, string last, params string[] treatments) =>
            Write(Data + "/Patients/Patient_" + id + ".xml", PatientXml(id, first, last, treatments));

        /// <summary>
        /// The USB stick: the code's absolute \Hard Disk is /Hard Disk under MONO_IOMAP=all. It is made for the test and
        /// removed after; a /Hard Disk that these tests did not make is never touched (the test fails instead).
        /// </summary>
        protected sealed class Stick : IDisposable
        {
            public const string Root = "/Hard Disk";
            const string Mark = Root + "/.made-by-shockmaster-tests";

            public Stick()
            {
                if (File.Exists(Mark)) Directory.Delete(Root, true);
                if (Directory.Exists(Root)) throw new InvalidOperationException(Root + " exists: move it away to run this test");
                Write(Mark, "");
            }

            public void Dispose() => Directory.Delete(Root, true);
        }
    }
}
