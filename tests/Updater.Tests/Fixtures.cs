/*
 * Builds the XML text of each data-file format as strings from two helpers, Row for one element of
 * fields and Set for a root element around rows. Tests pick a fixture by its field name through
 * Get and put it on the temporary device with Write. Converted output is read back as a typed
 * DataSet with Read and flattened by Content, so a whole file can be compared as one string.
 * Content prints a column missing from the file as an empty value, which is where the empty slots
 * in the tests' expected strings come from.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Data;

namespace Updater.Tests
{
    /// <summary>
    /// Small data files imitating each old format, written so that the updater's detectors see them as that version
    /// (gaps-data.md): V1 Params hold Min and VActorCounter, V1 patients Treadment, V3 patients Country, V4 protocols
    /// Triggerpoint and no bare Indications tag, current formats FileVersion.
    /// </summary>
    static class Fx
    {
        /// <summary>"A=1;B=x" -> &lt;tag&gt;&lt;A&gt;1&lt;/A&gt;&lt;B&gt;x&lt;/B&gt;&lt;/tag&gt;</summary>
        public static string Row(string tag, string fields) =>
            "<" + tag + ">" + string.Concat(fields.Split(';').Select(f => f.Split('='))
                .Select(kv => "<" + kv[0] + ">" + kv[1] + "</" + kv[0] + ">")) + "</" + tag + ">";

        /// <summary>
        /// The root name counts towards version detection. ParamsV3 and ParamsV4 differ in their
        /// root, NewDataSet against _Params, as well as in their last field. With no rows the
        /// result is an empty element such as &lt;name&gt;&lt;/name&gt;.
        /// </summary>
        public static string Set(string name, params string[] rows) => "<" + name + ">" + string.Concat(rows) + "</" + name + ">";

        /// <summary>
        /// Only the id, name and default pressure vary. IndicationID is always 1 and the
        /// applicators are always 2 and 3, so IndicationsV4's sequences A and B differ only in
        /// pressure, 20 against 30.
        /// </summary>
        static string Seq(int id, string name, int pressure) => Row("Sequence", "ID=" + id + ";IndicationID=1;Name=" + name
            + ";Info=i;Applicator1=2;Applicator2=3;Pressure_Min=10;Shocks_Min=100;Frequency_Min=5;Pressure_Default=" + pressure
            + ";Shocks_Default=1000;Frequency_Default=10;Pressure_Max=40;Shocks_Max=3000;Frequency_Max=15");

        /// <summary>
        /// Ends in ';' so the next field can be appended directly. It must always be followed by at
        /// least one field: a trailing empty piece has no '=', and Row's kv[1] would throw
        /// IndexOutOfRangeException.
        /// </summary>
        public const string Counters = "LanguageID=1;HandpieceCounter1=10;HandpieceCounter2=20;";

        /// <summary>
        /// Values must not contain ';' or '=', because Row splits on both and would drop or
        /// misplace the rest. These fields have to stay public static for Get to find them. Unknown
        /// matches none of the formats and is expected to give -1.
        /// </summary>
        public static readonly string
            Unknown = "<Something><Else>1</Else></Something>",
            ParamsV1 = Set("NewDataSet", Row("Params", Counters + "VActorCounter=30;HandpieceCounter1Total=100;"
                + "HandpieceCounter2Total=250;VActorCounterTotal=30;Min=0")),
            ParamsV2 = Set("NewDataSet", Row("Params", Counters + "VactorCounter=30;DeviceCounter=1180")),
            ParamsV3 = Set("NewDataSet", Row("Params", Counters + "VactorCounter=30;DeviceCounter=1180;FadeInSpeed=45;VersionNr=3.2")),
            ParamsV4 = Set("_Params", Row("Params", Counters + "VactorCounter=30;DeviceCounter=1180;FadeInSpeed=45;FileVersion=4")),
            NonResettable = Set("NonResettableSoftwareParams", Row("Params", "DeviceCounter=1200;CounterAtSWUpdate=7")),

            IndicationsV1 = Set("NewDataSet", Row("Indications", "Name=Knee;Remarks=r1;PressurePh1=25;ShocksPh1=2000;FrequencyPh1=10"),
                Row("Indications", "Name=Hip;Remarks=r2;PressurePh1=30;ShocksPh1=1500;FrequencyPh1=12")),
            IndicationsV2 = Set("NewDataSet", Row("Indications", "Name=Knee;MusclePicPath=k.png;Remarks=r1;PressurePh1=25;ShocksPh1=2000;FrequencyPh1=10"),
                Row("Indications", "Name=Hip;MusclePicPath=h.png;Remarks=r2;PressurePh1=30;ShocksPh1=1500;FrequencyPh1=12")),
            IndicationsV3 = Set("NewDataSet", Row("Indication", "Name=Knee;Remarks=r1;PressurePh1=25;ShocksPh1=2000;FrequencyPh1=10"),
                Row("Indication", "Name=Hip;Remarks=r2;PressurePh1=30;ShocksPh1=1500;FrequencyPh1=12")),
            IndicationsV4 = Set("Indications_V4", Row("Indication", "ID=1;Name=Shoulder;MusclePicPath=sh.png;Remarks=r4;Triggerpoint=true"),
                Seq(1, "A", 20), Seq(2, "B", 30), Row("TreatmentPic", "ID=1;SequenceID=2;TreatmentPicPath=b.png")),
            IndicationsV5 = Set("Indications", Row("Indication", "ID=150;Name=Own;MusclePicPath=o.png;Remarks=r5;Type=3;FreeMode=false;FileVersion=5")),

            PatientsV1 = Set("NewDataSet", Row("Patient", "ID=0;Name=Anna Eins;BirthDay=1950;Tel=1;Address=Weg 1;Remarks=r"),
                Row("Treadment", "ID=0;PatientID=0;Name=Knee;Date=2010-01-02T00:00:00;Vas=5;Bar=25;Shocks=2000;Freq=10"),
                Row("Patient", "ID=1;Name=Emil Eins;BirthDay=1951;Tel=5;Address=Weg 5;Remarks=")),
            PatientsV2 = Set("NewDataSet", Row("Patient", "ID=0;Name=Bert Zwei;BirthDay=1955;Tel=2;Address=Weg 2;Remarks=r"),
                Row("Treatment", "ID=0;PatientID=0;Name=Elbow;Date=2011-02-03T00:00:00;Vas=4;Bar=22;Shocks=1800;Freq=8")),
            PatientsV3 = Set("NewDataSet", Row("Patient", "ID=3;First_Name=Cleo;Last_Name=Drei;BirthDay=1960;Tel=3;Street=Hauptstr;"
                    + "Number=7;Town=Bonn;Postcode=53111;Country=DE;Remarks=r;Other=o"),
                Row("Treatment", "ID=0;PatientID=3;Name=Heel;Date=2012-03-04T00:00:00;MusclePicPath=heel.png;Vas=6;Free_Mode=true"),
                Row("Sequence", "ID=0;TreatmentID=0;Name=S1;Applicator=2;Pressure=30;Shocks=1500;Frequency=12;Finished=false"),
                Row("TreatmentPic", "ID=0;SequenceID=0;TreatmentPicPath=p.png")),
            PatientsV4 = Set("Patients", Row("Patient", "ID=5;First_Name=Dora;Last_Name=Vier;BirthDay=1970;Tel=4;Street=S;"
                + "Number=1;Town=T;Postcode=P;Country=C;Remarks=R;Other=O;FileVersion=4"));

        /// <summary>
        /// Type.GetField(string) finds only public members. For a name that is not a field it
        /// returns null, and GetValue then throws NullReferenceException. The tests pass
        /// nameof(...) so their names stay in step with the fields.
        /// </summary>
        public static string Get(string name) => (string)typeof(Fx).GetField(name).GetValue(null);

        /// <summary>
        /// The new() constraint lets the typed set be created here. ReadXml fills its tables from
        /// the file, and the typed schema decides the column order that Content prints.
        /// </summary>
        public static T Read<T>(string path) where T : DataSet, new()
        {
            var set = new T();
            set.ReadXml(path);
            return set;
        }

        /// <summary>Every row of every table, values comma-separated, rows separated by '|'.</summary>
        public static string Content(DataSet set) => string.Join("|", set.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>())
            .Select(r => string.Join(",", r.ItemArray.Select(v => string.Format(CultureInfo.InvariantCulture, "{0}", v)))));

        /// <summary>
        /// Returns the path so a call can be used directly as an argument, as in
        /// GetParamsVersion(Write(...)).
        /// </summary>
        public static string Write(string path, string text)
        {
            // Makes nested folders such as Patients/Archive first; if the folder already exists
            // this does nothing.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Overwrites any existing file.
            File.WriteAllText(path, text);
            return path;
        }
    }
}
