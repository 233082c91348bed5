/*
 * Calls Auxiliary_Functions' detectors and converters directly on fixture files in a fresh
 * temporary device, with no form involved. The version theories write a fixture to Dir/f.xml and
 * compare the detected number, with -1 expected for Unknown. The conversion tests put old data
 * under Data and read the result from the stick's Backup through Content. Each expected string
 * therefore lists column values in schema order, with tables and rows joined by '|'.
 */
using System.IO;
using System.Linq;
using Updater.Datafiles.Indications;
using Updater.Datafiles.Params;
using Updater.Datafiles.Patients;
using Xunit;
using static Updater.Tests.Fx;

namespace Updater.Tests
{
    /// <summary>The rules the jobs rest on: version detection, each conversion path, the device counter.</summary>
    public class RuleTests : TempDevice
    {
        /// <summary>
        /// Each InlineData case runs in a new test instance with its own Dir, so reusing f.xml is
        /// harmless.
        /// </summary>
        [Theory]
        [InlineData(nameof(ParamsV1), 1)]
        [InlineData(nameof(ParamsV2), 2)]
        [InlineData(nameof(ParamsV3), 3)]
        [InlineData(nameof(ParamsV4), 4)]
        [InlineData(nameof(Unknown), -1)]
        public void ParamsVersion(string fixture, int version) =>
            Assert.Equal(version, Auxiliary_Functions.GetParamsVersion(Write(Dir + "/f.xml", Get(fixture))));

        [Theory]
        [InlineData(nameof(IndicationsV1), 1)]
        [InlineData(nameof(IndicationsV2), 2)]
        [InlineData(nameof(IndicationsV3), 3)]
        [InlineData(nameof(IndicationsV4), 4)]
        [InlineData(nameof(IndicationsV5), 5)]
        [InlineData(nameof(Unknown), -1)]
        public void IndicationsVersion(string fixture, int version) =>
            Assert.Equal(version, Auxiliary_Functions.GetIndicationsVersion(Write(Dir + "/f.xml", Get(fixture))));

        [Theory]
        [InlineData(nameof(PatientsV1), 1)]
        [InlineData(nameof(PatientsV2), 2)]
        [InlineData(nameof(PatientsV3), 3)]
        [InlineData(nameof(PatientsV4), 4)]
        [InlineData(nameof(Unknown), -1)]
        public void PatientsVersion(string fixture, int version) =>
            Assert.Equal(version, Auxiliary_Functions.GetPatientsVersion(Write(Dir + "/f.xml", Get(fixture))));

        // LanguageID, HandpieceCounter1, HandpieceCounter2, VactorCounter, DeviceCounter, FadeInSpeed, FileVersion
        [Theory]
        [InlineData(nameof(ParamsV1), "1,10,20,30,380,5,4")] // device counter = sum of the three totals
        [InlineData(nameof(ParamsV2), "1,10,20,30,1180,5,4")]
        [InlineData(nameof(ParamsV3), "1,10,20,30,1180,5,4")]
        [InlineData(nameof(ParamsV4), "1,10,20,30,1180,45,4")] // copied as it is
        public void Params_BackedUpInCurrentFormat(string fixture, string expected)
        {
            Write(Data + "/Params.xml", Get(fixture));
            // The backup folder is made by the test here, not left to the converter.
            Directory.CreateDirectory(Backup);

            Auxiliary_Functions.Convert_Backup_Params(Root, Usb);

            // For V1, DeviceCounter is 100 + 250 + 30 = 380. FadeInSpeed comes out as 5 for V1 to
            // V3, V3's 45 included, and only V4 keeps its 45.
            Assert.Equal(expected, Content(Read<_Params>(Backup + "/Params.xml")));
        }

        [Theory]
        [InlineData(nameof(IndicationsV1))]
        [InlineData(nameof(IndicationsV2))]
        [InlineData(nameof(IndicationsV3))]
        public void OneFileProtocols_OneFileEachFrom100(string fixture)
        {
            Write(Data + "/Custom_Indications.xml", Get(fixture));

            Auxiliary_Functions.Convert_Backup_Indications(Root, Usb);

            // The second row, Hip, becomes ID 101, because numbering starts at 100 in row order.
            Assert.Equal(new[] { "Custom_Indication_100.xml", "Custom_Indication_101.xml" },
                Directory.GetFiles(Backup + "/Indications").Select(Path.GetFileName).OrderBy(n => n));
            // Hip becomes Type 3, FreeMode False and FileVersion 5 with an empty picture path. Its
            // one sequence, "Seq. 1", takes defaults 30/1500/12 from the Ph1 values, uses
            // applicator 1 and minimums of 0, and has maximums of 50/9999/35.
            Assert.Equal("101,Hip,,r2,3,False,5|1,101,Seq. 1,,1,0,0,0,0,30,1500,12,50,9999,35",
                Content(Read<Indications>(Backup + "/Indications/Custom_Indication_101.xml")));
        }

        [Fact]
        public void PerFileProtocols_V4ConvertedFrom100_V5Copied()
        {
            // The V4 file is number 1 but must come out as 100; its Triggerpoint=true row becomes
            // Type 3.
            Write(Data + "/Indications/Custom_Indication_1.xml", IndicationsV4);
            string v5 = Write(Data + "/Indications/Custom_Indication_150.xml", IndicationsV5);

            Auxiliary_Functions.Convert_Backup_Indications(Root, Usb);

            // The sequence IDs 1 and 2 become 0 and 1 under indication 100, and the picture's
            // SequenceID 2 follows B to become 1.
            Assert.Equal("100,Shoulder,sh.png,r4,3,False,5|0,100,A,i,2,3,10,100,5,20,1000,10,40,3000,15"
                + "|1,100,B,i,2,3,10,100,5,30,1000,10,40,3000,15|0,1,b.png",
                Content(Read<Indications>(Backup + "/Indications/Custom_Indication_100.xml")));
            // A V5 file is copied byte for byte and keeps its number, 150.
            Assert.Equal(File.ReadAllText(v5), File.ReadAllText(Backup + "/Indications/Custom_Indication_150.xml"));
        }

        // The same old data on the device and in its archive: both come out alike, in their own folders.
        [Theory]
        [InlineData(nameof(PatientsV1), "Patients.xml", "Archive/Patients.xml",
            "Patient_0.xml:0,Anna Eins,,1950,1,Weg 1,,,,,r,,4|0,0,Knee,01/02/2010 00:00:00,,5,False|0,0,Seq. 1,0,25,2000,10,True "
            + "Patient_1.xml:1,Emil Eins,,1951,5,Weg 5,,,,,,,4")]
        [InlineData(nameof(PatientsV2), "Patients/Patient_1.xml", "Patients/Archive/Patient_1.xml",
            "Patient_0.xml:0,Bert Zwei,,1955,2,Weg 2,,,,,r,,4|0,0,Elbow,02/03/2011 00:00:00,,4,False|0,0,Seq. 1,0,22,1800,8,True")]
        [InlineData(nameof(PatientsV3), "Patients/Patient_3.xml", "Patients/Archive/Patient_3.xml",
            "Patient_0.xml:0,Cleo,Drei,1960,3,Hauptstr,7,Bonn,53111,DE,r,o,4|0,0,Heel,03/04/2012 00:00:00,heel.png,6,True"
            + "|0,0,S1,2,30,1500,12,False|0,0,p.png")]
        [InlineData(nameof(PatientsV4), "Patients/Patient_5.xml", "Patients/Archive/Patient_5.xml", // copied as it is
            "Patient_5.xml:5,Dora,Vier,1970,4,S,1,T,P,C,R,O,4")]
        public void Patients_OneFilePerPatient_AlsoInArchive(string fixture, string live, string archived, string expected)
        {
            // The same fixture is placed at the live path and at the archive path.
            Write(Data + "/" + live, Get(fixture));
            Write(Data + "/" + archived, Get(fixture));

            Auxiliary_Functions.Convert_Backup_Patients(Root, Usb);

            // Converted files are numbered from Patient_0, except V4, which keeps Patient_5. V1's
            // whole Name goes into the first-name column and Address into Street. A V1 Treadment
            // becomes a Treatment plus a finished "Seq. 1" holding 25, 2000 and 10. Dates print in
            // invariant format: 2010-01-02 becomes 01/02/2010 00:00:00.
            Assert.Equal(expected, Converted(Backup + "/Patients"));
            Assert.Equal(expected, Converted(Backup + "/Patients/Archive"));
        }

        /// <summary>
        /// Sorted by path and written as name:content separated by spaces, so both the file names
        /// and their contents are checked.
        /// </summary>
        static string Converted(string dir) => string.Join(" ", Directory.GetFiles(dir).OrderBy(f => f)
            .Select(f => Path.GetFileName(f) + ":" + Content(Read<Patients>(f))));

        // DeviceCounter, CounterAtSWUpdate (backup 1200, Params.xml 1180)
        [Theory]
        [InlineData(true, true, "1200,1180")] // the backup wins; CounterAtSWUpdate from Params.xml
        [InlineData(false, true, "1180,1180")] // no backup: from Params.xml
        [InlineData(true, false, "1200,0")] // no Params.xml: CounterAtSWUpdate stays the template's 0
        public void DeviceCounter_CarriedOver(bool backup, bool parameters, string expected)
        {
            // Made even when Params.xml is not written, so NonResettableParams.xml has a folder to
            // go into.
            Directory.CreateDirectory(Data);
            if (backup) Write(Backup + "/NonResettableParams.xml", NonResettable);
            if (parameters) Write(Data + "/Params.xml", ParamsV4);

            Auxiliary_Functions.Copy_DeviceCounter(Root, Usb);

            // Backup 1200 against Params.xml 1180: the backup sets DeviceCounter, while
            // CounterAtSWUpdate comes from Params.xml.
            Assert.Equal(expected, Content(Read<NonResettableSoftwareParams>(Data + "/NonResettableParams.xml")));
        }
    }
}
