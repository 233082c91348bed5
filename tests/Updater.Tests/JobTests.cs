/*
 * Lays out files on a fresh temporary flash and stick, then runs one tick of Form1's start-up
 * timer through reflection. Each test then checks the returned label, the files left on the device
 * and the backup on the stick. Parallel runs are disabled for the assembly because the dialog
 * closer closes every modal form in Application.OpenForms, so concurrent tests would close each
 * other's dialogs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Updater.Datafiles.Params;
using Xunit;
using static Updater.Tests.Fx;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Updater.Tests
{
    /// <summary>The jobs U1-U5: one run of Form1's start-up timer each, as Program.Main's form does it.</summary>
    public class JobTests : TempDevice
    {
        /// <summary>
        /// USBPath, msgbox_text and StartupTimer_Tick are non-public instance members, so they are
        /// reached only through these flags.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Holds the text of the last dialog closed during RunUpdate; it stays null if none
        /// appeared.
        /// </summary>
        string box;

        /// <summary>Runs the update on Root and Usb and returns the label; a MessageBox is closed from a timer
        /// (it ticks in the box's modal loop) and its text kept in box.</summary>
        string RunUpdate()
        {
            using (var form = new Form1 { RootPath = Root })
            using (var closer = new Timer { Interval = 100 })
            {
                // Set before the tick so the job uses the test's stick folder.
                typeof(Form1).GetField("USBPath", Private).SetValue(form, Usb);
                // StartupTimer_Tick runs synchronously on this thread, so this handler can only
                // fire while a dialog's modal loop pumps messages. That is what lets a blocking
                // MessageBox be closed.
                closer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot, because closing a form changes OpenForms during the
                    // loop.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // Uses the private msgbox_text field when the dialog type has one; ?.
                        // gives null when it does not, and the window title is used instead. Each
                        // close overwrites the previous text.
                        box = (string)dialog.GetType().GetField("msgbox_text", Private)?.GetValue(dialog) ?? dialog.Text;
                        dialog.Close();
                    }
                };
                closer.Start();
                // Returns only after the whole job has run; an exception inside it arrives wrapped
                // in TargetInvocationException.
                typeof(Form1).GetMethod("StartupTimer_Tick", Private).Invoke(form, new object[] { null, EventArgs.Empty });
                return form.Controls["Label"].Text;
            }
        }

        [Fact]
        public void U1_IncompatibleOlderSoftware_Refused()
        {
            // An older install folder next to Autorun and a stick with Flash. The refusal must
            // leave Autorun in place and make no backup.
            Write(Root + "/Shockmaster300/Shockmaster300.exe", "old");
            Directory.CreateDirectory(Root + "/Autorun");
            Directory.CreateDirectory(Usb + "/Flash");

            Assert.StartsWith("UPDATE FAILED !", RunUpdate());
            Assert.True(Directory.Exists(Root + "/Autorun"));
            Assert.False(Directory.Exists(Backup));
        }

        [Fact]
        public void U2_Phase1_AutorunBecomesDeleteme_RestartTold()
        {
            Write(Root + "/Autorun/start.exe", "new");
            // DELETEME already holds files and a subfolder; afterwards only start.exe may remain
            // in it, so the old content goes and Autorun's content takes its place.
            Write(Root + "/DELETEME/old.exe", "old");
            Write(Root + "/DELETEME/Sub/old.txt", "old");

            string label = RunUpdate();

            Assert.False(Directory.Exists(Root + "/Autorun"));
            Assert.Equal(new[] { "start.exe" }, Directory.GetFileSystemEntries(Root + "/DELETEME").Select(Path.GetFileName));
            // Exact comparison, including the newlines and spaces.
            Assert.Equal("\nRestart the device \nDo NOT remove the USB stick !", label); // kernel major version 6
        }

        [Fact]
        public void U3U4_Phase2_OldDataConverted_NewSoftwareInstalled()
        {
            // Phase 2 input: V2 params, the one-file V3 protocols, a V3 live patient, a V2
            // archived patient, and a stick carrying the new exe and a language file.
            Write(Root + "/Shockmaster500/Shockmaster500.exe", "old");
            Write(Data + "/Params.xml", ParamsV2);
            Write(Data + "/Custom_Indications.xml", IndicationsV3);
            Write(Data + "/Patients/Patient_3.xml", PatientsV3);
            Write(Data + "/Patients/Archive/Patient_1.xml", PatientsV2);
            Write(Usb + "/Flash/Shockmaster500/Shockmaster500.exe", "new");
            Write(Usb + "/Flash/Shockmaster500/Datafiles/LanguageStrings.xml", "<Strings />");

            Assert.StartsWith("Update finished.", RunUpdate());

            Assert.Equal("new", File.ReadAllText(Root + "/Shockmaster500/Shockmaster500.exe"));
            // Sorted names, so both patient files appear, one in Patients and one in Archive. Each
            // is renamed Patient_0 whatever its old ID. The two V3 protocol rows become files 100
            // and 101, and Custom_Indications.xml is gone.
            Assert.Equal(new[] { "Custom_Indication_100.xml", "Custom_Indication_101.xml", "LanguageStrings.xml",
                    "NonResettableParams.xml", "Params.xml", "Patient_0.xml", "Patient_0.xml" },
                Directory.GetFiles(Data, "*", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(4, Auxiliary_Functions.GetParamsVersion(Data + "/Params.xml"));
            Assert.Equal(5, Auxiliary_Functions.GetIndicationsVersion(Data + "/Indications/Custom_Indication_101.xml"));
            Assert.Equal(4, Auxiliary_Functions.GetPatientsVersion(Data + "/Patients/Patient_0.xml"));
            Assert.Equal(4, Auxiliary_Functions.GetPatientsVersion(Data + "/Patients/Archive/Patient_0.xml"));
            // No earlier NonResettableParams backup existed, so ParamsV2's DeviceCounter, 1180,
            // fills both columns.
            Assert.Equal("1180,1180", Content(Read<NonResettableSoftwareParams>(Data + "/NonResettableParams.xml")));
            // GetFileSystemEntries throws if Backup is missing, so this also requires that the
            // folder still exists.
            Assert.Empty(Directory.GetFileSystemEntries(Backup));
        }

        [Fact]
        public void U3_PatientNotConverted_StopsBeforeTheWipe()
        {
            Write(Data + "/Params.xml", ParamsV2);
            // The file left on the device after a failure shows the wipe never started.
            Write(Data + "/Patients/Patient_1.xml", Set("NewDataSet", Row("Patient", "ID=0;Name=Bert Zwei;BirthDay=1955;Address=Weg 2;Remarks=r"))); // no Tel
            Write(Usb + "/Flash/Shockmaster500/Shockmaster500.exe", "new");

            Assert.StartsWith("UPDATE FAILED !", RunUpdate());
            Assert.True(File.Exists(Data + "/Patients/Patient_1.xml"));
            // Exact text comparison: Params.xml was not rewritten.
            Assert.Equal(ParamsV2, File.ReadAllText(Data + "/Params.xml"));
        }

        [Fact]
        public void U5_StickWithoutFlash_MessageAndStop()
        {
            Write(Data + "/Params.xml", ParamsV2);

            string label = RunUpdate();

            // The stick has no Flash folder.
            Assert.Equal("Check your USB stick.\n Can not find the Flash folder with the software update", box);
            Assert.DoesNotContain("Update finished.", label);
            Assert.False(File.Exists(Data + "/NonResettableParams.xml"));
            // The backup exists although the update stopped, so the backup runs before the Flash
            // check.
            Assert.True(File.Exists(Backup + "/Params.xml"));
            Assert.Equal(ParamsV2, File.ReadAllText(Data + "/Params.xml")); // the device is not wiped
        }
    }
}
