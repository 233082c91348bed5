/*
 * Tests the rules behind the data layer and the screens: recovery of the parameter file, the life
 * of custom protocol and patient files, tolerance of damaged files, list and slider navigation,
 * patient import from older file layouts, limits on keyboard input, the settings steps, and the
 * shape of the shipped data files. Each test seeds XML files through the base class helpers. It
 * then calls the static XmlData readers and writers, or taps controls on a started main form. It
 * checks both the in-memory data sets and the files on disk. Much state lives in static members of
 * XmlData and Globals, so the order of calls inside a test matters: readers run before merging or
 * building view lists.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shockmaster.Datafiles;
using Xunit;

namespace Shockmaster.Tests
{
    /// <summary>The rules, branches and error paths the jobs rest on, and the shipped data files.</summary>
    public class RuleTests : ScreenTest
    {
        /// <summary>
        /// Each row gives the kind of main and backup file (null means absent), the language the
        /// read must end with, and which copy the other one must equal. A valid main is kept and
        /// copied to the backup. A bad main is rebuilt from a valid backup. Otherwise the template
        /// is used, with language 0, and no backup remains.
        /// </summary>
        [Theory]
        [InlineData("valid", null, 1, "main")]          // valid: read and backed up
        [InlineData("broken", "valid", 1, "backup")]    // not XML: the backup
        [InlineData("invalid", "valid", 1, "backup")]
        [InlineData("broken", "broken", 0, null)]       // both broken: the template, the backup removed
        [InlineData(null, null, 0, null)]               // first start: the template
        public void Params_ValidBackedUp_BrokenRecoveredFromTheBackup_ElseFromTheTemplate(string main, string backup, int language, string backedUp)
        {
            // "valid" builds parameters with language 1 and counter1 5. "invalid" stays
            // well-formed XML but turns every element whose text is 1 into "one". Any other kind
            // is cut-off XML that cannot parse.
            Func<string, string> content = kind => kind == "valid" ? ParamsXml(1, counter1: 5)
                : kind == "invalid" ? ParamsXml(1).Replace(">1<", ">one<") : "<_Params><Params><LanguageID>1";
            // The live file sits in the data folder and the backup in the Backup folder of the
            // test directory, so each case can seed them separately.
            string file = Data + "/Params.xml", copy = Dir + "/Backup/Params.xml";
            if (main != null) Write(file, content(main));
            if (backup != null) Write(copy, content(backup));

            // The read being tested decides between main, backup and template and writes the
            // outcome back to disk.
            XmlData.Read_Parameter_File();

            Assert.Equal(language, XmlData.XMLParameters.Params[0].LanguageID);
            // The file on disk must carry the same language as memory, so a recovered or template
            // read also rewrites the main file.
            Assert.Equal(language, Read<_Params>(file).Params[0].LanguageID);
            // After a good read, the backup is an exact text copy of the main file.
            if (backedUp == "main") Assert.Equal(content(main), File.ReadAllText(copy));
            // Recovery puts the backup's text back verbatim rather than re-serialising it.
            if (backedUp == "backup") Assert.Equal(content(backup), File.ReadAllText(file));
            // With the template in use no backup is left: it is removed in the both-broken row and
            // never made on first start.
            if (backedUp == null) Assert.False(File.Exists(copy));
            // Only the template cases reach language 0, and their fade-in speed is the template
            // value 5.
            if (language == 0) Assert.Equal(5, XmlData.XMLParameters.Params[0].FadeInSpeed);
        }

        [Fact]
        public void CustomProtocols_OwnFiles_ArchiveRenumbers_RestoreKeepsIdsAt100AndAbove_Delete()
        {
            // Custom protocols live one per file in the Indications folder, and archived ones live
            // in its Archive subfolder.
            string dir = Data + "/Indications/", archive = dir + "Archive/";
            // Two custom protocols are seeded: ID 100 with sequences A and B, and ID 101 with
            // sequence C.
            Custom(100, "Knee own", "r", "A", "B");
            Custom(101, "Hip own", "", "C");
            Write(dir + "Custom_Indication_102.xml", "<Indications><Indic");           // damaged: skipped
            // The archived protocol 4 is made as an active file, its text is copied into the
            // archive, and the active copy is deleted.
            Write(archive + "Custom_Indication_4.xml", File.ReadAllText(Custom(4, "Old own", "", "D")));
            File.Delete(dir + "Custom_Indication_4.xml");
            XmlData.Read_Custom_Indications();
            XmlData.Read_Archived_Indications();
            // The damaged file 102 adds no row, so only the parseable protocols 100 and 101 are
            // loaded.
            Assert.Equal(new[] { 100, 101 }, Rows<Indications.IndicationRow>(XmlData.XMLCustomIndications.Indication).Select(r => r.ID).OrderBy(i => i));
            // The highest archived ID comes from the single archived file, 4.
            Assert.Equal(4, XmlData.Max_Indication_Archive_ID);

            // A single protocol is written from the in-memory set by its ID. The file holds only
            // that protocol and its own sequences.
            XmlData.XMLCustomIndications.Indication.FindByID(100).Name = "Knee changed";
            XmlData.Write_Custom_Indication(100);
            var own = Read<Indications>(dir + "Custom_Indication_100.xml");
            Assert.Equal("Knee changed", own.Indication[0].Name);
            Assert.Equal(new[] { "A", "B" }, Rows<Indications.SequenceRow>(own.Sequence).Select(s => s.Name));
            Assert.Equal(1, own.Indication.Count);

            // Archiving takes the highest archived ID plus one, 4 + 1 = 5. It rewrites both the
            // protocol ID and every sequence's IndicationID, and it leaves the active file in
            // place until it is deleted on purpose.
            XmlData.Archive_Custom_Indication(100);                                    // numbered after the highest archived
            var archived = Read<Indications>(archive + "Custom_Indication_5.xml");
            Assert.Equal(5, archived.Indication[0].ID);
            Assert.Equal(new[] { 5, 5 }, Rows<Indications.SequenceRow>(archived.Sequence).Select(s => s.IndicationID));
            Assert.True(File.Exists(dir + "Custom_Indication_100.xml"));
            XmlData.Delete_Custom_Indication(100);
            Assert.False(File.Exists(dir + "Custom_Indication_100.xml"));

            // Emptying the custom set makes the restore below see no loaded custom protocols.
            XmlData.XMLCustomIndications = new Indications();                         // as started without custom protocols
            // The restore returns the new ID. The archived copy had ID 5, yet it comes back as 100
            // because no custom protocols are loaded.
            Assert.Equal(100, XmlData.Restore_Indication(5));                         // the set's first ID, 0, moved to 100
            var restored = Read<Indications>(dir + "Custom_Indication_100.xml");
            Assert.Equal("Knee changed", restored.Indication[0].Name);
            // The restored sequences point at the new ID 100 and keep their names and default
            // pressures.
            Assert.Equal(new[] { "100 A 25", "100 B 35" }, Rows<Indications.SequenceRow>(restored.Sequence)
                .Select(s => s.IndicationID + " " + s.Name + " " + s.Pressure_Default));
            // Restoring moved file 5 out of the archive, so only the older file 4 is left for the
            // delete below.
            Assert.Equal(new[] { "Custom_Indication_4.xml" }, Files(archive));
            XmlData.Delete_Archived_Indication(4);
            Assert.Empty(Files(archive));
        }

        [Fact]
        public void Patients_ListedByLastNameWithTheHighestId_ArchiveAndRestoreRenumberPatientAndTreatments_Delete()
        {
            // Active patients are one file each in Patients, and archived ones are in its Archive
            // subfolder.
            string dir = Data + "/Patients/", archive = dir + "Archive/";
            // Treatment strings are name@date@value. Patient 2 has one knee treatment and patient
            // 7 has none.
            Patient(2, "Zed", "Young", "Knee@2020-01-01@500");
            Patient(7, "Amy", "Adams");
            // Patient_9.xml cannot be parsed, so it must be skipped.
            Write(dir + "Patient_9.xml", "<Patients><Pat");                         // damaged: skipped
            Write(archive + "Patient_3.xml", PatientXml(3, "Old", "Archived", "Hip@2019-01-01@100"));
            XmlData.Read_Patient_Names();
            XmlData.Read_Archived_Patients();
            // The list is sorted by last name, so ID 7 comes before ID 2.
            Assert.Equal(new[] { "Adams", "Young" }, Rows<Patients.PatientRow>(XmlData.XMLPatientListFormData.Patient).Select(p => p.Last_Name));
            // The highest ID is 7 and not 9: only readable patient files count, not file names.
            Assert.Equal(7, XmlData.Max_Patient_ID);
            Assert.Equal(3, XmlData.Max_Patient_Archive_ID);

            // Archiving takes the highest archived ID plus one, 3 + 1 = 4, and renumbers the
            // treatment's PatientID along with the patient.
            XmlData.Archive_Patient(2);
            var archived = Read<Patients>(archive + "Patient_4.xml");
            Assert.Equal(new[] { 4, 4 }, new[] { archived.Patient[0].ID, archived.Treatment[0].PatientID });
            Assert.True(File.Exists(dir + "Patient_2.xml"));
            // Deleting removes only Patient_2.xml. The damaged file stays untouched.
            XmlData.Delete_Patient(2);
            Assert.Equal(new[] { "Patient_7.xml", "Patient_9.xml" }, Files(dir));

            // Restoring assigns the highest active ID plus one, 7 + 1 = 8, even though a file
            // named Patient_9.xml exists.
            XmlData.Restore_Patient(3);                                                // the next free ID
            var restored = Read<Patients>(dir + "Patient_8.xml");
            Assert.Equal(new[] { 8, 8 }, new[] { restored.Patient[0].ID, restored.Treatment[0].PatientID });
            Assert.Equal("Hip", restored.Treatment[0].Name);
            // The restored file 3 has left the archive, and only the earlier archived 4 remains.
            Assert.Equal(new[] { "Patient_4.xml" }, Files(archive));
            XmlData.Delete_Archived_Patient(4);
            Assert.Empty(Files(archive));
        }

        [Fact]
        public void PatientList_AFileCutOffMidRead_TheOthersKeepTheirNamesAndIds()
        {
            // The patient is cut just before its first Sequence element, leaving a document that
            // cannot parse.
            string cut = PatientXml(5, "Cut", "Off", "Hip@2019-01-01@100");
            cut = cut.Substring(0, cut.IndexOf("<Sequence>"));                        // the write broke off
            // The two orders put the cut file first in one pass and second in the other, so a
            // failed read must not disturb rows read before or after it.
            foreach (string[] files in new[] { new[] { "1", "2" }, new[] { "2", "1" } })  // the cut one read first in one of them
            {
                // The same two file names are reused, so each pass overwrites the files of the
                // last one.
                Write(Data + "/Patients/Patient_" + files[0] + ".xml", cut);
                Write(Data + "/Patients/Patient_" + files[1] + ".xml", PatientXml(2, "Amy", "Adams"));
                XmlData.Read_Patient_Names();
                // In both orders only ID 2 is listed. The cut file's ID 5 neither appears nor
                // raises the highest ID.
                Assert.Equal(new[] { "2 Adams" }, Rows<Patients.PatientRow>(XmlData.XMLPatientListFormData.Patient).Select(p => p.ID + " " + p.Last_Name));
                Assert.Equal(2, XmlData.Max_Patient_ID);
            }
        }

        [Fact]
        public void PatientTreatment_ChoiceSliderDraggedBackAfterAnArrow_TheRowsFollowTheIndex()
        {
            // Six past treatments make the choice list longer than its visible rows, so the slider
            // has several positions.
            Patient(0, "Eva", "Test", "A@2020-01-01@1", "B@2020-01-01@1", "C@2020-01-01@1", "D@2020-01-01@1", "E@2020-01-01@1", "F@2020-01-01@1");
            FormMain main = StartProgram();
            // The menu and list taps select the first patient and open the protocol choice for it.
            Menu(main, 80, 330);
            Tap(main.FormPatients.PicList1, 5, 5);
            Tap(main.FormPatients.Template_List, 700, 250);
            var choice = Open<SubFormSelectIndicationForPatient>();
            Control slider = C(choice, "Slider");
            // The cursor is placed on the centre of the scroll button, 170 pixels below the form's
            // top, before the slider taps.
            Cursor.Position = new System.Drawing.Point(10, choice.Top + 170 + C(choice, "ScrollButton").Height / 2);
            Tap(slider, 10, 150);                                  // the button dragged to index 1 of 3
            Tap(slider, 10, 300);                                  // down: 2
            Tap(slider, 10, 150);                                  // dragged back: 1
            // Dragging down and back leaves the scroll index at 1 rather than at the last arrow
            // position.
            Assert.Equal(1, Field<int>(choice, "ScrollIndex"));
            string shown = Shown(C(choice, "PicInd1"));
            // DrawList is non-public and is called by reflection. Redrawing must show the same
            // first row, so the drawn rows match the stored index.
            typeof(SubFormSelectIndicationForPatient).GetMethod("DrawList", Any).Invoke(choice, null);
            Assert.Equal(shown, Shown(C(choice, "PicInd1")));
        }

        [Fact]
        public void Help_MedicalListShorterThanTheRows_AnEmptyRowOpensNothing()
        {
            // The medical info file holds just two rows, fewer than the help list shows.
            Write(Data + "/MedicalInfo_EN.xml", "<MedicalInfo>" + Row("Indication", "ID=0;Name=One;Info=first") + Row("Indication", "ID=1;Name=Two;Info=second") + "</MedicalInfo>");
            FormMain main = StartProgram();
            Menu(main, 200, 330);
            // This opens the medical info list, which fills two rows and leaves the rest empty.
            Tap(C(main.FormHelp, "HelpTemplate"), 700, 150);       // medical info: two rows
            // The fifth row is empty, and tapping it with nothing selected must open nothing.
            Tap(C(main.FormHelp, "PicList5"), 5, 5);               // nothing selected yet
            // The second row holds data and opens an info window. The test disposes of it.
            Tap(C(main.FormHelp, "PicList2"), 5, 5);
            Open<SubFormHelpInfo>().Dispose();
            // Tapping the empty row again must not reopen the row picked before.
            Tap(C(main.FormHelp, "PicList5"), 5, 5);               // not the row selected before either
            // No info window is left open, so neither empty-row tap showed one.
            Assert.Empty(Application.OpenForms.OfType<SubFormHelpInfo>().Where(f => !f.IsDisposed));
        }

        [Theory]
        [InlineData(false, true, false, true)]
        [InlineData(true, false, true, false)]
        public void Protocols_FixedAndCustomMergedSortedByName_ViewListKeepsOnlyTheShownTypes(bool normal, bool trigger, bool sports, bool custom)
        {
            // A single custom protocol with ID 150 and one sequence is added to the fixed ones.
            Custom(150, "Mmm own", "", "One");
            // Parameters and language are read first, then the fixed and custom protocols. Merging
            // needs both sets loaded.
            XmlData.Read_Parameter_File();
            XmlData.Read_Language_File();
            XmlData.Read_Fixed_Indications();
            XmlData.Read_Custom_Indications();
            XmlData.Merge_Sort_Indications();
            var merged = Rows<Indications.IndicationRow>(XmlData.XMLMergedIndications.Indication).ToList();
            // The fixed protocols plus the one custom protocol give 40 merged rows.
            Assert.Equal(40, merged.Count);
            // The order is case-insensitive and follows the culture named in the merged set's
            // Locale.
            Assert.Equal(merged.Select(r => r.Name).OrderBy(n => n, StringComparer.Create(XmlData.XMLMergedIndications.Locale, true)), merged.Select(r => r.Name));
            var sequence = XmlData.XMLMergedIndications.Indication.FindByID(150).GetSequenceRows().Single();
            // The custom sequence comes through the merge with applicator 1, 25 bar, 1000 shocks
            // and frequency 80.
            Assert.Equal("One 1 25 1000 80", sequence.Name + " " + sequence.Applicator1 + " " + sequence.Pressure_Default + " " + sequence.Shocks_Default + " " + sequence.Frequency_Default);

            Globals.Show_Normal_Indications = normal;
            Globals.Show_TriggerPoints_Indications = trigger;
            Globals.Show_Sports_Indications = sports;
            Globals.Show_Custom_Indications = custom;
            XmlData.Create_IndicationsViewList();
            // The flags are indexed by protocol Type: 0 normal, 1 trigger points, 2 sports, 3
            // custom.
            bool[] shown = { normal, trigger, sports, custom };
            // The view list keeps the merged order and drops every row whose type is switched off.
            Assert.Equal(merged.Where(r => shown[r.Type]).Select(r => r.ID), Rows<Indications.IndicationRow>(XmlData.XMLMergedIndicationsViewList.Indication).Select(r => r.ID));
        }

        /// <summary>
        /// The first layout is one document of all patients, with one Name field and a Treadment
        /// element whose Bar, Shocks and Freq sit on the treatment itself.
        /// </summary>
        const string V1 = "<NewDataSet><Patient><ID>0</ID><Name>Anna Eins</Name><BirthDay>1950</BirthDay><Tel>1</Tel><Address>Weg 1</Address>"
            + "<Remarks>r</Remarks></Patient><Treadment><ID>0</ID><PatientID>0</PatientID><Name>Knee</Name><Date>2010-01-02T00:00:00</Date>"
            + "<Vas>5</Vas><Bar>25</Bar><Shocks>2000</Shocks><Freq>10</Freq></Treadment><Patient><ID>1</ID><Name>Emil Eins</Name>"
            + "<BirthDay>1951</BirthDay><Tel>5</Tel><Address>Weg 5</Address><Remarks /></Patient></NewDataSet>";
        /// <summary>
        /// The second layout names the element Treatment but still keeps one Name field and
        /// per-treatment values.
        /// </summary>
        const string V2 = "<NewDataSet><Patient><ID>0</ID><Name>Bert Zwei</Name><BirthDay>1955</BirthDay><Tel>2</Tel><Address>Weg 2</Address>"
            + "<Remarks>r</Remarks></Patient><Treatment><ID>0</ID><PatientID>0</PatientID><Name>Elbow</Name><Date>2011-02-03T00:00:00</Date>"
            + "<Vas>4</Vas><Bar>22</Bar><Shocks>1800</Shocks><Freq>8</Freq></Treatment></NewDataSet>";
        /// <summary>
        /// The third layout splits names and address, adds Free_Mode and MusclePicPath, and holds
        /// separate Sequence and TreatmentPic tables.
        /// </summary>
        const string V3 = "<NewDataSet><Patient><ID>3</ID><First_Name>Cleo</First_Name><Last_Name>Drei</Last_Name><BirthDay>1960</BirthDay>"
            + "<Tel>3</Tel><Street>Hauptstr</Street><Number>7</Number><Town>Bonn</Town><Postcode>53111</Postcode><Country>DE</Country>"
            + "<Remarks>r</Remarks><Other>o</Other></Patient><Treatment><ID>0</ID><PatientID>3</PatientID><Name>Heel</Name>"
            + "<Date>2012-03-04T00:00:00</Date><MusclePicPath>heel.png</MusclePicPath><Vas>6</Vas><Free_Mode>true</Free_Mode></Treatment>"
            + "<Sequence><ID>0</ID><TreatmentID>0</TreatmentID><Name>S1</Name><Applicator>2</Applicator><Pressure>30</Pressure>"
            + "<Shocks>1500</Shocks><Frequency>12</Frequency><Finished>false</Finished></Sequence>"
            + "<TreatmentPic><ID>0</ID><SequenceID>0</SequenceID><TreatmentPicPath>p.png</TreatmentPicPath></TreatmentPic></NewDataSet>";

        /// <summary>Each row of the patient's tables as its values, comma-separated, without the IDs.</summary>
        static string Content(Patients set) => string.Join("|", set.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>()
            .Select(r => string.Join(",", t.Columns.Cast<DataColumn>().Where(c => !c.ColumnName.EndsWith("ID")).Select(c => r[c] is DateTime d ? d.ToString("yyyy-MM-dd") : r[c].ToString())))));

        [Fact]
        public void PatientImport_VersionFromTheTags_V1V2V3Converted_CurrentCopied_NothingWithoutAStick()
        {
            // The import methods are called on a FormSettings built here directly, without the
            // main form.
            using (var settings = new FormSettings())
            {
                string dir = Data + "/Patients/";
                // Looks up the imported patient by first name, because import renumbers files.
                Func<string, Patients> patient = name => Files(dir).Select(f => Read<Patients>(dir + f)).Single(p => p.Patient[0].First_Name == name);
                // Version detection reads only the tags: the three older layouts give 1 to 3, the
                // current one gives 4, and an unknown root gives -1.
                Assert.Equal(new[] { 1, 2, 3, 4, -1 }, new[] { V1, V2, V3, PatientXml(5, "Dora", "Vier"), "<Other />" }
                    .Select(text => settings.GetPatientsVersion(Write(Dir + "/version.xml", text))));
                Patient(9, "Local", "Nine");
                // With no stick present the import does nothing, and the local patient stays.
                settings.Import_Normal_Patients();                                     // no stick: kept
                Assert.Equal(new[] { "Patient_9.xml" }, Files(dir));

                using (new Stick())
                {
                    // A first-layout file in the stick's root is split into one file per patient,
                    // IDs 0 and 1, and the local Patient_9 is replaced.
                    Write(Stick.Root + "/Patients.xml", V1);
                    settings.Import_Normal_Patients();
                    Assert.Equal(new[] { "Patient_0.xml", "Patient_1.xml" }, Files(dir));
                    // The whole old name goes into the first name and the last name stays empty.
                    // Bar, Shocks and Freq move into a new finished sequence "Seq. 1" with
                    // applicator 0.
                    Assert.Equal("Anna Eins,,1950,1,Weg 1,,,,,r,,4|Knee,2010-01-02,,5,False|Seq. 1,0,25,2000,10,True", Content(patient("Anna Eins")));

                    File.Delete(Stick.Root + "/Patients.xml");
                    // Files in the stick's Patients folder are detected one by one, so second,
                    // third and current layouts can mix.
                    Write(Stick.Root + "/Patients/Patient_0.xml", V2);
                    Write(Stick.Root + "/Patients/Patient_1.xml", V3);
                    string current = Write(Stick.Root + "/Patients/Patient_5.xml", PatientXml(5, "Dora", "Vier"));
                    settings.Import_Normal_Patients();
                    // The second layout converts the same way as the first: a whole name, plus a
                    // generated finished sequence built from the treatment values.
                    Assert.Equal("Bert Zwei,,1955,2,Weg 2,,,,,r,,4|Elbow,2011-02-03,,4,False|Seq. 1,0,22,1800,8,True", Content(patient("Bert Zwei")));
                    // Third-layout fields map across: split name and address, picture path, free
                    // mode True, the sequence S1 unfinished, and its picture row.
                    Assert.Equal("Cleo,Drei,1960,3,Hauptstr,7,Bonn,53111,DE,r,o,4|Heel,2012-03-04,heel.png,6,True|S1,2,30,1500,12,False|p.png",
                        Content(patient("Cleo")));
                    // A current-layout file is copied verbatim, not rebuilt.
                    Assert.Equal(File.ReadAllText(current), File.ReadAllText(dir + "Patient_5.xml"));
                    // The earlier import's files are gone: only the three files from the stick
                    // remain.
                    Assert.Equal(3, Files(dir).Length);

                    string archived = Write(Stick.Root + "/Patients/Archive/Patient_2.xml", PatientXml(2, "Otto", "Alt"));
                    settings.Import_Archived_Patients();
                    // Archived current-layout files are copied verbatim into the local archive.
                    Assert.Equal(File.ReadAllText(archived), File.ReadAllText(dir + "Archive/Patient_2.xml"));
                }
            }
        }

        [Fact]
        public void PatientImport_ArchivedV3_ConvertedIntoTheArchive_ActivePatientsKept()
        {
            using (var settings = new FormSettings())
            using (new Stick())
            {
                Write(Stick.Root + "/Patients/Patient_0.xml", PatientXml(0, "Active", "One"));
                // The stick holds an active and an archived file with the same number, and the
                // archived one is in the third layout.
                Write(Stick.Root + "/Patients/Archive/Patient_0.xml", V3);
                settings.Import_Normal_Patients();
                settings.Import_Archived_Patients();
                // Importing the archive after the active patients must not overwrite the active
                // Patient_0.
                Assert.Equal("Active", Read<Patients>(Data + "/Patients/Patient_0.xml").Patient[0].First_Name);
                // The converted archived patient is the only file in the local archive.
                Assert.Equal("Cleo", Read<Patients>(Data + "/Patients/Archive/" + Files(Data + "/Patients/Archive").Single()).Patient[0].First_Name);
            }
        }

        [Fact]
        public void List_RowTapSelects_ArrowsStopAtTheEnds_UpdateKeepsTheSelectionInView_SearchJumps()
        {
            FormMain main = StartProgram();
            Menu(main, 80, 90);
            FormIndications list = main.FormIndications;
            var ids = Rows<Indications.IndicationRow>(XmlData.XMLMergedIndicationsViewList.Indication).Select(r => r.ID).ToList();
            Func<string> selected = () => XmlData.XMLMergedIndicationsViewList.Indication[list.SelItemIndex].Name;
            // The highest scroll index, with seven rows shown per page.
            int last = list.TotalListItems - 7;

            // The up arrow at the top leaves the index at 0.
            Tap(list.Template_List, 490, 60);                     // up at the top
            Assert.Equal(0, list.ScrollIndex);
            // This taps one more time than needed, and the down arrow stops at the last page.
            for (int i = 0; i <= last; i++) Tap(list.Template_List, 490, 350);
            Assert.Equal(last, list.ScrollIndex);
            Tap(list.PicList2, 5, 5);
            // The second visible row is selected, one below the scroll index.
            Assert.Equal(last + 1, list.SelItemIndex);

            // Item 20 lies below the view, so scrolling moves to 20 - 6 = 14 and the item becomes
            // the seventh, last visible row.
            list.UpdateList(ids[20]);                         // the selection becomes the last row in view
            Assert.Equal(new[] { 20, 14 }, new[] { list.SelItemIndex, list.ScrollIndex });
            // Selecting item 3 from scroll index 14 sets the index to 0.
            list.UpdateList(ids[3]);
            Assert.Equal(new[] { 3, 0 }, new[] { list.SelItemIndex, list.ScrollIndex });

            list.Search_Box.Text = "PLA";                          // the first name starting so, at the top
            Assert.Equal("Plantar fasciitis", selected());
            Assert.Equal(list.SelItemIndex, list.ScrollIndex);
            // A prefix that matches nothing keeps the previous selection.
            list.Search_Box.Text = "PLAX";                         // no match: unchanged
            Assert.Equal("Plantar fasciitis", selected());
            // A match near the end cannot reach the top, so the list stops at the last page.
            list.Search_Box.Text = "v";                            // near the end: the last page
            Assert.Equal("Vastus lateralis trigger points", selected());
            Assert.Equal(last, list.ScrollIndex);

            // The custom list is empty, so a row tap leaves no selection.
            Menu(main, 200, 210);                                  // custom protocols: none
            Tap(list.PicList1, 5, 5);
            Assert.Equal(-1, list.SelItemIndex);
            Menu(main, 80, 90);
            // Selecting a fixed protocol and tapping edit opens no keyboard.
            Tap(list.PicList1, 5, 5);                              // a fixed protocol cannot be edited
            Tap(list.Template_List, 700, 330);
            Assert.Empty(Application.OpenForms.OfType<SubFormKeyboard>());
        }

        [Fact]
        public void PatientTreatment_CancelListFreeRepeat_ExitWithoutSaveLeavesTheFile()
        {
            // Two past treatments use the same protocol on different dates, and the later one has
            // 700 shocks.
            string file = Patient(0, "Eva", "Test", "Knee own@2020-01-01@500", "Knee own@2021-06-01@700", "Hip own@2019-01-01@300");
            string before = File.ReadAllText(file);
            FormMain main = StartProgram();
            FormTreatment treatment = main.FormTreatment;
            // Each call goes back to the patient list, opens the choice for the first patient and
            // taps the given row.
            Func<int, SubFormSelectIndicationForPatient> choose = row =>
            {
                Menu(main, 80, 330);
                Tap(main.FormPatients.PicList1, 5, 5);
                Tap(main.FormPatients.Template_List, 700, 250);
                var form = Open<SubFormSelectIndicationForPatient>();
                Tap(C(form, "PicInd" + row), 5, 5);
                return form;
            };

            var choice = choose(1);
            // Three fixed entries (list, body area, free) plus one per distinct past protocol: 3 +
            // 2 = 5.
            Assert.Equal(3 + 2, Field<int>(choice, "TotalListItems"));   // list, body area, free, then each past protocol once
            Tap(C(choice, "OK_Cancel"), 150, 20);                  // cancel
            Assert.True(choice.IsDisposed);
            // Cancelling closes the choice and clears the selected patient.
            Assert.Equal(-1, XmlData.XMLSelectedPatientID);

            // The list entry leads to the protocol list for loading only.
            Tap(C(choose(1), "OK_Cancel"), 30, 20);                // from the list: the list to load from only
            Assert.Equal(FormMain.MenuType.Indications, main.Current_Menu);
            // The new button there opens no keyboard.
            Tap(main.FormIndications.Template_List, 700, 110);     // no new one
            Assert.Empty(Application.OpenForms.OfType<SubFormKeyboard>());
            // Cancelling returns to the patient menu with no patient selected.
            Tap(main.FormIndications.Template_List, 700, 40);      // cancel
            Assert.Equal(FormMain.MenuType.Patients, main.Current_Menu);
            Assert.Equal(-1, XmlData.XMLSelectedPatientID);

            // Free mode starts without a selected protocol.
            Tap(C(choose(3), "OK_Cancel"), 30, 20);                // free
            Assert.Equal(-1, XmlData.XMLSelectedIndicationID);
            Tap(C(treatment, "Seq_Next"), 5, 5);                   // side
            Tap(C(treatment, "Seq_Next"), 5, 5);                   // VAS
            // Two Next taps pass the side and VAS steps and reach the applicator step.
            Assert.Equal(FormTreatment.SequenceType.Applicators, treatment.Current_Seq_Type);
            Tap(C(treatment, "Template_Applicators"), 300, 100);   // applicator 4
            // Next stays hidden until a sequence has run.
            Assert.False(C(treatment, "Seq_Next").Visible);
            // Running is simulated by setting the global flag around one parameter update. Next
            // must then show up within the wait.
            Globals.TreatmentRunning = true;
            treatment.UpdateParameters();
            Globals.TreatmentRunning = false;
            Assert.True(Wait(() => C(treatment, "Seq_Next").Visible));   // once a sequence has run
            Tap(C(treatment, "Seq_Next"), 5, 5);                   // a new sequence is added
            var free = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(treatment.MaxTreatmentID).GetSequenceRows();
            // The finished sequence keeps applicator 4, and the new one starts unfinished with
            // applicator 1.
            Assert.Equal(new[] { "True 4", "False 1" }, free.Select(s => s.Finished + " " + s.Applicator));
            AnswerDialogs(DialogResult.Yes);
            // Confirming the exit dialog leaves without saving and clears the patient.
            Tap(C(treatment, "Template_Sequence"), 40, 400);       // exit without saving
            Assert.Equal(-1, XmlData.XMLSelectedPatientID);

            // Row 4 repeats the first past protocol from its latest treatment.
            Tap(C(choose(4), "OK_Cancel"), 30, 20);                // repeat "Knee own": its latest treatment
            Assert.True(treatment.TempIndication);
            Assert.Equal(FormTreatment.SequenceType.Vas, treatment.Current_Seq_Type);
            // The temporary protocol takes its shocks from the 2021 treatment (700), not from the
            // 2020 one (500).
            Assert.Equal(700, XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[0].Shocks_Default);
            AnswerDialogs(DialogResult.No);
            // Refusing the exit dialog keeps the treatment and the patient open.
            Tap(C(treatment, "Template_Sequence"), 40, 400);       // not confirmed: stays
            Assert.Equal(0, XmlData.XMLSelectedPatientID);
            AnswerDialogs(DialogResult.Yes);
            Tap(C(treatment, "Template_Sequence"), 40, 400);
            Assert.Equal(-1, XmlData.XMLSelectedPatientID);
            // None of these paths changed the patient file.
            Assert.Equal(before, File.ReadAllText(file));
        }

        [Fact]
        public void ProtocolKeyboard_NameRequiredAndUnique_ValuesKeptInRange_SequencesAddedAndRemoved()
        {
            // A custom protocol named "hip" exists, so a new protocol may not reuse the name.
            Custom(100, "hip", "", "Seq 1");
            FormMain main = StartProgram();
            Menu(main, 80, 90);
            Tap(main.FormIndications.Template_List, 700, 110);
            SubFormKeyboard keyboard = Open<SubFormKeyboard>();
            Control ok = C(keyboard, "PictureKeyboard1");
            // OK with an empty name neither closes the keyboard nor writes a file.
            Tap(ok, 350, 290);                                     // no name: nothing
            TypeKeys(ok, "hip", Field<TextBox>(keyboard, "Indication_Name"));
            AnswerDialogs(DialogResult.OK);
            // A duplicate name brings up a dialog. The keyboard stays open and no second file
            // appears.
            Tap(ok, 350, 290);                                     // a name in use: refused
            Assert.False(keyboard.IsDisposed);
            Assert.Equal(new[] { "Custom_Indication_100.xml" }, Files(Data + "/Indications"));

            Field<TextBox>(keyboard, "Indication_Name").Text = "knee";
            Tap(C(keyboard, "TemplateIndication"), 760, 30);
            // Writes a text box, then reads the value the keyboard kept in the first slot of the
            // matching array, after clamping.
            Func<string, string, double> set = (box, text) =>
            {
                Field<TextBox>(keyboard, "Indication_" + box).Text = text;
                return Convert.ToDouble(Field<Array>(keyboard, box + "_Seq").GetValue(0));
            };
            // Pressure entries are clamped at both ends: 99 falls to the maximum and 0.5 rises to
            // 1.0.
            Assert.Equal(ShockwaveModule.Pressure_Max / 10.0, set("Pressure", "99"));
            Assert.Equal(1.0, set("Pressure", (0.5).ToString(Globals.CurrentCulture)));
            Assert.Equal(ShockwaveModule.Set_Shocks_Max, set("Shocks", "99999"));
            // The frequency limit depends on the applicator, and applicator 7 raises it.
            Assert.Equal(ShockwaveModule.Freq_Standard_Max / 10.0, set("Frequency", "99"));
            Tap(C(keyboard, "ApplicatorList"), 50, 190);           // applicator 7 allows the Vactor frequency
            Assert.Equal(ShockwaveModule.Freq_Vactor_Max / 10.0, set("Frequency", "99"));

            // The new-sequence tab is clicked through the non-public OnClick by reflection. This
            // adds a second sequence.
            typeof(Control).GetMethod("OnClick", Any).Invoke(C(keyboard, "Tab_Seq_New"), new object[] { EventArgs.Empty });
            Assert.Equal(2, Field<int>(keyboard, "NrOfSequences"));
            AnswerDialogs(DialogResult.Yes);
            // Confirming removal of the first, edited sequence leaves only the added one.
            Tap(C(keyboard, "Tab_Seq1"), 95, 10);                  // remove the first: the second moves up
            Assert.Equal(1, Field<int>(keyboard, "NrOfSequences"));
            Tap(C(keyboard, "PictureKeyboard2"), 350, 240);
            // The new protocol takes the next custom ID, 101.
            var saved = Read<Indications>(Data + "/Indications/Custom_Indication_101.xml");
            Assert.Equal("knee", saved.Indication[0].Name);
            Func<object[], int[]> ints = values => values.Select(v => Convert.ToInt32(v)).ToArray();
            // The saved sequence holds only defaults, which shows that the edited one was removed
            // and the default one stayed.
            Assert.Equal(ints(new object[] { ShockwaveModule.Pressure_default, ShockwaveModule.Shocks_default, ShockwaveModule.Frequency_default, ShockwaveModule.Applicator_default }),
                ints(new object[] { saved.Sequence[0].Pressure_Default, saved.Sequence[0].Shocks_Default, saved.Sequence[0].Frequency_Default, saved.Sequence[0].Applicator1 }));
            Assert.Equal(1, saved.Sequence.Count);
        }

        [Fact]
        public void Settings_LanguageAndResetNotConfirmed_Kept_FadeInSpeedInStepsOf10From5To100()
        {
            // Starts in language 0 with handpiece counter 11, so refused changes can be seen to
            // leave both alone.
            Write(Data + "/Params.xml", ParamsXml(0, counter1: 11));
            FormMain main = StartProgram();
            Control menu = C(main.FormTreatment, "TreatmentTemplate"), arrows = C(main.FormSettings, "ButtonLarge2");
            // A press and release on the treatment screen opens settings.
            Press(menu, 320, 330);
            Release(menu, 320, 330);
            Tap(C(main.FormSettings, "PicSettings2"), 5, 5);
            AnswerDialogs(DialogResult.No);
            Tap(C(main.FormSettings, "PicSettingsLanguage2"), 5, 5);
            // The language change was not confirmed, so the language stays 0.
            Assert.Equal(0, XmlData.XMLSelectedStringRow.ID);
            Tap(C(main.FormSettings, "PicSettings4"), 5, 5);
            AnswerDialogs(DialogResult.No);
            Tap(arrows, 70, 30);
            // The counter reset was not confirmed, so the count stays 11.
            Assert.Equal(11, XmlData.XMLParameters.Params[0].HandpieceCounter1);

            Tap(C(main.FormSettings, "PicSettings8"), 5, 5);
            Func<int> speed = () => XmlData.XMLParameters.Params[0].FadeInSpeed;
            // Fade-in speed does not go below 5.
            Tap(arrows, 30, 30);                                   // 5 is the least
            Assert.Equal(5, speed());
            // From 5 the first step up gives 10, nine more reach 100, and the eleventh is refused.
            for (int i = 0; i < 11; i++) Tap(arrows, 110, 30);     // 10, 20 ... 100, no higher
            Assert.Equal(100, speed());
            Tap(arrows, 30, 30);
            Assert.Equal(90, speed());
            // The timer interval is 10000 divided by the speed: 10000 / 90 = 111.1, kept as 111
            // ms.
            Assert.Equal(111, main.FormTreatment.FadeInTimer.Interval);   // 0.1 bar in 10000/speed ms
        }

        [Fact]
        public void ShippedDataFiles_ReadIntoTheirSets_EveryColumnPresent_TheRowsTheScreensNeed()
        {
            // Exactly one shipped file must start with each prefix, and its path is returned.
            Func<string, string> only = prefix => Assert.Single(Directory.GetFiles(Shipped, prefix + "*.*"));
            // Every cell of every table must be filled. The message names the set, table and
            // column.
            Action<DataSet> complete = set =>
            {
                foreach (DataTable table in set.Tables)
                    foreach (DataRow row in table.Rows)
                        foreach (DataColumn column in table.Columns)
                            Assert.False(row.IsNull(column), set.DataSetName + "." + table.TableName + "." + column.ColumnName + " missing");
            };
            var language = Read<LanguageStrings>(only("LanguageStrings"));
            complete(language);
            // The first two language rows are English and German.
            Assert.Equal(new[] { "English", "Deutsch" }, Rows<LanguageStrings.StringRow>(language.String).Take(2).Select(r => r.Lang_Name));
            // Language IDs run 0, 1, 2 … in row order. Row 0 also names the other data files.
            Assert.All(Enumerable.Range(0, language.String.Count), i => Assert.Equal(i, language.String[i].ID));
            var names = language.String[0];

            var fixedOnes = Read<Indications>(only(names.IndicationsXML_Name));
            complete(fixedOnes);
            // The fixed protocol IDs are exactly the values of the IndicationIDs enum.
            Assert.Equal(Enum.GetValues(typeof(XmlData.IndicationIDs)).Cast<int>(), Rows<Indications.IndicationRow>(fixedOnes.Indication).Select(r => r.ID).OrderBy(i => i));
            // Fixed protocols are types 0 to 2 only, and each has at least one sequence.
            Assert.All(Rows<Indications.IndicationRow>(fixedOnes.Indication), r => Assert.True(r.Type <= 2 && r.GetSequenceRows().Length > 0, r.Name));
            // Sequence applicators lie between 1 and 7.
            Assert.All(Rows<Indications.SequenceRow>(fixedOnes.Sequence), s => Assert.InRange((int)s.Applicator1, 1, 7));

            var treatment = Read<TreatmentInfo>(only(names.TreatmentInfoXML_Name));
            complete(treatment);
            // Applicator rows have IDs 0 to 6 in order.
            Assert.Equal(Enumerable.Range(0, 7), Rows<TreatmentInfo.ApplicatorRow>(treatment.Applicator).Select(r => r.ID));
            Assert.NotEmpty(treatment.Application);
            Assert.NotEmpty(treatment.SettingParameters);

            var medical = Read<MedicalInfo>(only(names.MedicalInfoXML_Name));
            complete(medical);
            Assert.True(medical.Indication.Count >= 8);

            var atlas = Read<AnatomicalLib>(only(names.AnatomicalXML_Name));
            complete(atlas);
            Assert.Equal(26, atlas.BodyArea.Count);
            // Twenty-six body areas, and each listed index must have explanation rows.
            Assert.All(new[] { 1, 3, 4, 5, 7, 8, 9, 10, 11, 12, 14, 16, 17, 18, 20, 21, 22, 23, 24, 25 }, i => Assert.NotEmpty(atlas.BodyArea[i].GetExplanationRows()));
            Assert.NotEmpty(atlas.Strings);

            var contra = Read<ContraIndications>(only(names.ContraIndicationsXML_Name));
            complete(contra);
            // The contraindications file holds exactly one content row.
            Assert.Equal(1, contra.Content.Count);
        }
    }
}
