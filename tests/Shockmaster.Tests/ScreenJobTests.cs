/*
 * Drives the main program screen by screen through its jobs, M1 and M5 to M14, one test each. Each
 * test first writes the data files the job needs, because StartProgram reads them when it starts.
 * The test then taps at form coordinates, answering any dialog in advance with AnswerDialogs
 * before the tap that raises it. Results are checked in three places: the static XmlData,
 * ShockwaveModule and Globals state, private form fields read through Field, and the XML files
 * read back from disk. Stderr captures native output by redirecting file descriptor 2 through
 * libc, and the USB test mounts a tiny tmpfs to simulate a full stick.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace Shockmaster.Tests
{
    /// <summary>The main program's jobs M1, M5-M14: one run each, started as Program.Main does and used by taps.</summary>
    public class ScreenJobTests : ScreenTest
    {
        /// <summary>
        /// Startup recovery: a Params.xml that cannot be parsed is replaced from the backup, and a
        /// missing NonResettableParams.xml is created anew. The language ID stored in the backup
        /// then selects the texts, the protocols and the screen that opens first.
        /// </summary>
        [Fact]
        public void M1_Start_RecoversTheSettings_TextsInTheSavedLanguage_HeaderAndTreatmentScreen()
        {
            // Language 1 and counter 77 differ from any fresh default, so finding them later
            // proves the values came from the backup.
            string backup = Write(Dir + "/Backup/Params.xml", ParamsXml(language: 1, counter1: 77));
            // The string stops in the middle of a tag, so reading this file must fail at startup.
            Write(Data + "/Params.xml", "<_Params><Params><LanguageID>0</Langu");   // broken; NonResettableParams.xml missing

            FormMain main = StartProgram();

            // Matching text shows that the data file was replaced by the backup's contents.
            Assert.Equal(File.ReadAllText(backup), File.ReadAllText(Data + "/Params.xml"));
            Assert.Equal(77, XmlData.XMLParameters.Params[0].HandpieceCounter1);
            // The missing file is recreated with its device counter at 0.
            Assert.Equal(0, Read<Datafiles.NonResettableSoftwareParams>(Data + "/NonResettableParams.xml").Params[0].DeviceCounter);
            Assert.Equal("Deutsch", XmlData.XMLSelectedStringRow.Lang_Name);
            // The tables are loaded in the restored language, and their row counts are pinned. No
            // custom protocol is written in this test, so the merged list holds only what the
            // program ships.
            Assert.Equal(39, XmlData.XMLMergedIndications.Indication.Count);
            Assert.Equal(7, XmlData.XMLTreatment.Applicator.Count);
            Assert.Equal(26, XmlData.XMLAnatomical.BodyArea.Count);
            // The header string begins with today's date in the current culture, followed by two
            // spaces.
            Assert.StartsWith(DateTime.Now.ToString("d", Globals.CurrentCulture) + "  ", Field<string>(main, "Date_Time_String"));
            // Startup ends on the treatment screen, with the protocol list hidden.
            Assert.Equal(FormMain.MenuType.Treatment, main.Current_Menu);
            Assert.True(main.FormTreatment.Visible);
            Assert.False(main.FormIndications.Visible);
        }

        /// <summary>
        /// Each protocol-type button in the main menu sets its own filter on the list. The filter
        /// panel, the scroll, the search and the load button are then checked in turn.
        /// </summary>
        [Fact]
        public void M5_ProtocolList_TypeButtonFilterPanelScrollSearch_LoadsIntoTreatment()
        {
            // A single custom protocol with ID 100 makes type 3 appear. Without it, the custom
            // button would show an empty type string.
            Custom(100, "Aaa own", "", "Seq 1");
            FormMain main = StartProgram();
            FormIndications list = main.FormIndications;
            // Distinct and OrderBy make the result independent of row order. Concatenating the
            // sorted bytes turns the "all" case into "0123".
            Func<byte[]> types = () => Rows<Datafiles.Indications.IndicationRow>(XmlData.XMLMergedIndicationsViewList.Indication).Select(r => r.Type).Distinct().OrderBy(t => t).ToArray();

            // all, normal, trigger points, custom, sports: the types shown (0 normal, 1 trigger points, 2 sports, 3 custom)
            foreach (var button in new[] { new { x = 80, y = 90, types = "0123" }, new { x = 200, y = 90, types = "0" },
                new { x = 320, y = 90, types = "1" }, new { x = 200, y = 210, types = "3" }, new { x = 80, y = 210, types = "2" } })
            {
                // The menu coordinates are relative to the main form. Every button must switch the
                // screen to Indications.
                Menu(main, button.x, button.y);
                Assert.Equal(FormMain.MenuType.Indications, main.Current_Menu);
                Assert.Equal(button.types, string.Concat(types()));
            }
            // A tap at this point on the list template opens the filter panel.
            Tap(list.Template_List, 580, 250);                     // filter panel
            Assert.True(list.Panel_Filter.Visible);
            // The previous button left only sports (2). Switching trigger points on adds type 1 to
            // that selection, giving {1, 2}.
            Tap(list.Switch2_Disable, 5, 5);                       // trigger points on
            Assert.Equal(new byte[] { 1, 2 }, types());
            // The switch shows its enabled picture and hides its disabled one.
            Assert.True(list.Switch2_Enable.Visible && !list.Switch2_Disable.Visible);
            // A tap inside the filter template closes the panel again.
            Tap(list.Template_Filter, 100, 280);
            Assert.False(list.Panel_Filter.Visible);
            // One scroll step moves ScrollIndex from 0 to 1.
            Tap(list.Template_List, 490, 350);                     // scroll down
            Assert.Equal(1, list.ScrollIndex);
            // Tapping the box first gives it the focus, so the typed keys land in it.
            Tap(list.Search_Box, 5, 5);
            TypeKeys(list.Template_Search, "so", list.Search_Box);
            Assert.Equal("so", list.Search_Box.Text);
            Assert.Equal("Soleus trigger points", XmlData.XMLMergedIndicationsViewList.Indication[list.SelItemIndex].Name);
            // Loading sets the selected indication ID and opens the treatment on a numbered
            // sequence.
            Tap(list.Template_List, 700, 250);                     // load
            Assert.Equal((int)XmlData.IndicationIDs.Shank_Soleus, XmlData.XMLSelectedIndicationID);
            Assert.Equal(FormMain.MenuType.Treatment, main.Current_Menu);
            Assert.Equal(FormTreatment.SequenceType.Seq_n, main.FormTreatment.Current_Seq_Type);
        }

        /// <summary>
        /// The info dialog has two screens. For a custom protocol, screen 1 is the sequence table
        /// and screen 2 is the remark text. For a fixed protocol, the dialog pages through
        /// sequences, pictures and applicators.
        /// </summary>
        [Fact]
        public void M6_ProtocolInfo_FixedSequencesPicturesApplicators_CustomTableAndRemarks()
        {
            // The remark and the two sequences give the custom protocol a second info screen to
            // check.
            Custom(100, "Aaa own", "Rest a day", "Seq 1", "Seq 2");
            FormMain main = StartProgram();
            Menu(main, 80, 90);
            FormIndications list = main.FormIndications;

            Tap(list.PicList1, 5, 5);                              // Aaa own
            Tap(list.Template_List, 700, 180);                     // info
            SubFormIndicationInfo info = Open<SubFormIndicationInfo>();
            // CurrentScreen counts from 1, so the dialog opens on the table.
            Assert.Equal(1, Field<int>(info, "CurrentScreen"));    // the table of sequences
            Tap(info.ButtonNext, 5, 5);
            Assert.Equal(2, Field<int>(info, "CurrentScreen"));
            Assert.Equal("Rest a day", Field<TextBox>(info, "Indication_Info").Text);
            // Tapping inside the template at this point closes and disposes the dialog.
            Tap(C(info, "IndicationInfoTemplate"), 400, 400);      // close
            Assert.True(info.IsDisposed);

            Tap(list.PicList2, 5, 5);                              // Achilles tendinopathy: 3 sequences, 2 pictures, 2 applicators
            Tap(list.Template_List, 700, 180);
            info = Open<SubFormIndicationInfo>();
            // With two pictures, one tap moves the picture index from 0 to 1.
            Tap(C(info, "SeqPicture"), 5, 5);
            Assert.Equal(1, Field<int>(info, "CurrentTreatmentPicture"));
            // Tapping the applicator picture switches Applicator to the protocol's other
            // applicator, 4 here.
            Tap(C(info, "AppPicture"), 5, 5);
            Assert.Equal(4, Field<int>(info, "Applicator"));
            // Two Next taps move from sequence 0 to sequence 2, the last of three, so Next is then
            // hidden.
            Tap(info.ButtonNext, 5, 5);
            Tap(info.ButtonNext, 5, 5);
            Assert.Equal(2, Field<int>(info, "Seq_Number"));
            Assert.False(info.ButtonNext.Visible);
            // Tapping the picture of a sequence that has no pictures must not throw.
            Tap(C(info, "SeqPicture"), 5, 5);                      // a sequence without pictures
            Tap(info.ButtonPrevious, 5, 5);
            Assert.Equal(1, Field<int>(info, "Seq_Number"));
        }

        /// <summary>
        /// A custom protocol is created on the keyboard's two pages. It is saved as
        /// Custom_Indication_100.xml, since no custom file exists yet. Editing it afterwards must
        /// keep its name and its single sequence.
        /// </summary>
        [Fact]
        public void M7_CustomProtocol_CreatedWithTheKeyboard_ThenEdited()
        {
            FormMain main = StartProgram();
            Menu(main, 80, 90);
            FormIndications list = main.FormIndications;

            // "New" opens the keyboard dialog on the name page.
            Tap(list.Template_List, 700, 110);                     // new
            SubFormKeyboard keyboard = Open<SubFormKeyboard>();
            TypeKeys(C(keyboard, "PictureKeyboard1"), "knee", Field<TextBox>(keyboard, "Indication_Name"));
            // The tap at the template's top right goes to the values page, where the shocks field
            // has the focus.
            Tap(C(keyboard, "TemplateIndication"), 760, 30);       // next: the values, shocks focused
            TypeDigits(C(keyboard, "PictureKeyboard2"), "1500", Field<TextBox>(keyboard, "Indication_Shocks"));
            TextBox pressure = Field<TextBox>(keyboard, "Indication_Pressure");
            // SelectAll lets the typed digits replace the pressure field's current text instead of
            // adding to it.
            pressure.Focus();
            pressure.SelectAll();
            TypeDigits(C(keyboard, "PictureKeyboard2"), "2,5", pressure);  // the pad's only separator
            Tap(C(keyboard, "PictureKeyboard2"), 350, 240);        // OK

            string file = Data + "/Indications/Custom_Indication_100.xml";
            var saved = Read<Datafiles.Indications>(file);
            Assert.Equal("knee", saved.Indication[0].Name);
            Assert.Equal(1, saved.Sequence.Count);
            Assert.Equal(1500, saved.Sequence[0].Shocks_Default);
            // "2,5" is stored as 25, so the pressure is kept in tenths and the comma is read as
            // the decimal separator.
            Assert.Equal(25, saved.Sequence[0].Pressure_Default);
            // After saving, the new protocol is the selected row in the list.
            Assert.Equal(100, XmlData.XMLMergedIndicationsViewList.Indication[list.SelItemIndex].ID);

            Tap(list.Template_List, 700, 330);                     // edit the selected one
            keyboard = Open<SubFormKeyboard>();
            Tap(C(keyboard, "TemplateIndication"), 760, 30);
            // On editing, the stored 25 is shown again as "2,5".
            Assert.Equal("2,5", Field<TextBox>(keyboard, "Indication_Pressure").Text);
            TypeDigits(C(keyboard, "PictureKeyboard2"), "2000", Field<TextBox>(keyboard, "Indication_Shocks"));
            Tap(C(keyboard, "PictureKeyboard2"), 350, 240);
            saved = Read<Datafiles.Indications>(file);
            Assert.Equal("knee", saved.Indication[0].Name);
            Assert.Equal(1, saved.Sequence.Count);
            // The saved 2000 shows the typed digits replaced the earlier 1500, while the name and
            // the sequence count stay as they were.
            Assert.Equal(2000, saved.Sequence[0].Shocks_Default);
            Assert.True(keyboard.IsDisposed);
        }

        /// <summary>
        /// Deleting a loaded protocol is refused. Otherwise, two Yes answers delete it and keep a
        /// copy in the archive. The copy is then restored, archived again and finally deleted from
        /// the archive, leaving both folders empty.
        /// </summary>
        [Fact]
        public void M8_CustomProtocol_DeleteRefusedWhileLoaded_Archived_Restored_DeletedFromTheArchive()
        {
            Custom(100, "Aaa own", "", "Seq 1");
            FormMain main = StartProgram();
            FormIndications list = main.FormIndications;
            string custom = Data + "/Indications", archive = custom + "/Archive";

            Menu(main, 80, 90);
            Tap(list.PicList1, 5, 5);
            // Loading makes this protocol the treatment's current one, which is what blocks the
            // deletion below.
            Tap(list.Template_List, 700, 250);                     // load it
            Menu(main, 80, 90);
            Tap(list.PicList1, 5, 5);
            // The single OK answers the refusal message raised by the next tap.
            AnswerDialogs(DialogResult.OK);
            Tap(list.Template_List, 700, 400);                     // delete: refused
            Assert.Equal(new[] { "Custom_Indication_100.xml" }, Files(custom));

            // Leaving the protocol on the treatment screen lifts the block, so the same delete tap
            // now asks its questions.
            Tap(C(main.FormTreatment, "Template_Sequence"), 40, 400);   // leave the protocol
            Menu(main, 80, 90);
            Tap(list.PicList1, 5, 5);
            // The two answers are consumed in order by the two questions the delete tap raises.
            AnswerDialogs(DialogResult.Yes, DialogResult.Yes);                       // delete? keep it in the archive?
            Tap(list.Template_List, 700, 400);
            Assert.Empty(Files(custom));
            // The archived copy is numbered 1, its number in the empty archive, and not by its ID
            // of 100.
            Assert.Equal("Aaa own", Read<Datafiles.Indications>(archive + "/Custom_Indication_1.xml").Indication[0].Name);
            // The protocol disappears from the list at once, not only from disk.
            Assert.DoesNotContain(Rows<Datafiles.Indications.IndicationRow>(XmlData.XMLMergedIndicationsViewList.Indication), r => r.Name == "Aaa own");

            Tap(list.Template_List, 580, 320);                     // the archive
            Tap(list.Arch_PicList1, 5, 5);
            // Move_Left restores the first archived entry to the custom folder.
            Tap(list.Move_Left, 5, 5);                             // restore
            Assert.Empty(Files(archive));
            int id = XmlData.XMLMergedIndicationsViewList.Indication[list.SelItemIndex].ID;
            // Only the custom range (100 and above) is checked; the exact new ID is not pinned.
            Assert.True(id >= 100);
            Assert.Equal("Aaa own", Read<Datafiles.Indications>(custom + "/Custom_Indication_" + id + ".xml").Indication[0].Name);

            Tap(list.Move_Right, 5, 5);                            // archive the selected one
            // Archived again, the protocol again gets number 1, since the archive was empty.
            Assert.Equal(new[] { "Custom_Indication_1.xml" }, Files(archive));
            Tap(list.Arch_PicList1, 5, 5);
            AnswerDialogs(DialogResult.Yes);
            // The Yes answers the delete question. Afterwards neither folder holds a file.
            Tap(list.Template_Archive, 140, 400);                  // delete from the archive
            Assert.Empty(Files(archive));
            Assert.Empty(Files(custom));
        }

        /// <summary>
        /// Each of the nine body areas opens a selection dialog listing its protocols, and every
        /// listed ID must exist among the fixed indications. All lists together, sorted, must equal
        /// the IndicationIDs values in the order GetValues returns them, so each protocol is listed
        /// exactly once across the areas.
        /// </summary>
        [Fact]
        public void M9_BodyArea_EachOfTheNineAreasListsItsFixedProtocols_OneIsLoaded()
        {
            FormMain main = StartProgram();
            Menu(main, 320, 210);
            Assert.Equal(FormMain.MenuType.BodyArea, main.Current_Menu);
            Control template = C(main.FormBodyArea, "BodyAreaTemplate");
            var listed = new System.Collections.Generic.List<int>();

            // The first four areas lie in a column at x=120 and the other five in a column at
            // x=710. The tuple's y is the row.
            foreach (var area in new[] { 100, 180, 260, 330 }.Select(y => new { x = 120, y }).Concat(new[] { 60, 130, 210, 285, 360 }.Select(y => new { x = 710, y })))
            {
                Tap(template, area.x, area.y);
                SubFormSelectIndication select = Open<SubFormSelectIndication>();
                int[] ids = Field<int[]>(select, "IndicationsIDs");
                // IDs are looked up in XMLIndications, the fixed table, rather than in the merged
                // list.
                Assert.All(ids, id => Assert.NotNull(XmlData.XMLIndications.Indication.FindByID(id)));
                listed.AddRange(ids);
                // At the knee, the third protocol is loaded. The menu is then reopened so the loop
                // can tap the next area.
                if (area.y == 285)                                 // knee: the third protocol
                {
                    Tap(C(select, "PicIndication3"), 5, 5);
                    Tap(C(select, "SelectIndicationTemplate"), 250, 380);
                    Assert.Equal((int)XmlData.IndicationIDs.Knee_LCL, XmlData.XMLSelectedIndicationID);
                    Assert.Equal(FormMain.MenuType.Treatment, main.Current_Menu);
                    Menu(main, 320, 210);
                }
                else Tap(C(select, "SelectIndicationTemplate"), 450, 380);   // back
                // Loading or going back both dispose the dialog.
                Assert.True(select.IsDisposed);
            }
            Assert.Equal(Enum.GetValues(typeof(XmlData.IndicationIDs)).Cast<int>(), listed.OrderBy(i => i));
        }

        /// <summary>
        /// A fixed protocol is stepped through: the picture wraps, the applicator name pops up, and
        /// each sequence sets the module's values. A custom protocol with overlong names then
        /// checks that titles too long to fit are shown in full when tapped.
        /// </summary>
        [Fact]
        public void M10_GuidedTreatment_StepsThroughSequences_Pictures_Applicator_FullTitle()
        {
            // Five repetitions make the name far longer than the header can show. The sequence
            // name is likewise longer than its title field.
            Custom(100, "Aaa own " + string.Concat(Enumerable.Repeat("protocol with a very long name ", 5)), "",
                "A sequence name far too long for the title of the sequence");
            FormMain main = StartProgram();
            FormTreatment treatment = main.FormTreatment;
            Control sequence = C(treatment, "Template_Sequence");
            Menu(main, 320, 210);
            Tap(C(main.FormBodyArea, "BodyAreaTemplate"), 120, 260);        // ankle
            SubFormSelectIndication select = Open<SubFormSelectIndication>();
            Tap(C(select, "PicIndication2"), 5, 5);                          // plantar fasciitis: 3 sequences, 2 pictures
            Tap(C(select, "SelectIndicationTemplate"), 250, 380);
            // The loaded protocol's sequence rows supply the expected values for every step below.
            var rows = XmlData.XMLMergedIndications.Indication.FindByID((int)XmlData.IndicationIDs.Ankle_Plantar).GetSequenceRows();

            Assert.Equal(FormTreatment.SequenceType.Seq_n, treatment.Current_Seq_Type);
            // Loading already applies the first sequence's pressure to the module.
            Assert.Equal(rows[0].Pressure_Default, ShockwaveModule.Set_Pressure);
            Assert.False(C(treatment, "Seq_Prev").Visible);
            // With two pictures, the index goes 0, 1, 0, so the second tap wraps around.
            Tap(sequence, 200, 200);                                         // the picture: next one
            Assert.Equal(1, Field<int>(treatment, "CurrentTreatmentPicture"));
            Tap(sequence, 200, 200);
            Assert.Equal(0, Field<int>(treatment, "CurrentTreatmentPicture"));
            Tap(sequence, 30, 70);                                           // the applicator: its name
            Assert.True(treatment.Comment.Visible);
            // A title that fits shows no popup, and the tap also hides the applicator popup left
            // open above.
            Tap(sequence, 200, 20);                                          // a title that fits: no popup
            Assert.False(treatment.Comment.Visible);
            // Each Next applies that sequence's pressure, shocks, frequency and first applicator.
            // For example, step 1 must equal rows[1].
            foreach (int step in new[] { 1, 2 })
            {
                Tap(C(treatment, "Seq_Next"), 5, 5);
                Assert.Equal(step, Field<int>(treatment, "Current_Seq_Number"));
                Assert.Equal(rows[step].Pressure_Default, ShockwaveModule.Set_Pressure);
                Assert.Equal(rows[step].Shocks_Default, ShockwaveModule.Set_Shocks);
                Assert.Equal(rows[step].Frequency_Default, ShockwaveModule.Frequency);
                Assert.Equal((int)rows[step].Applicator1, Field<int>(treatment, "CurrentApplicator"));
            }
            // Sequence 2 is the last of three, so Next is hidden.
            Assert.False(C(treatment, "Seq_Next").Visible);
            Tap(C(treatment, "Seq_Prev"), 5, 5);
            Assert.Equal(1, Field<int>(treatment, "Current_Seq_Number"));

            // Loading the long-named custom protocol from the first row of the list.
            Menu(main, 80, 90);
            Tap(main.FormIndications.PicList1, 5, 5);
            Tap(main.FormIndications.Template_List, 700, 250);
            Tap(sequence, 200, 20);                                          // a title too long: in full
            Assert.True(treatment.Comment.Visible);
            // The header popup belongs to the main form, separate from the treatment's own popup.
            Tap(C(main, "Header"), 100, 20);                                 // the shortened protocol name: in full
            Assert.True(main.Comment.Visible);
        }

        /// <summary>
        /// A patient with ID 4 already exists, so the new patient gets ID 5. The duplicate check,
        /// editing, search, archiving, restoring and deleting from the archive are then run in
        /// sequence.
        /// </summary>
        [Fact]
        public void M11_Patients_NewEditSearch_DeleteArchiveRestore_DeleteFromTheArchive()
        {
            Patient(4, "Eva", "Zeta");
            FormMain main = StartProgram();
            FormPatients list = main.FormPatients;
            string dir = Data + "/Patients", archive = dir + "/Archive";
            Menu(main, 80, 330);
            Assert.Equal(FormMain.MenuType.Patients, main.Current_Menu);

            SubFormKeyboard keyboard = NewPatient(list, "ann", "smith");
            Assert.True(keyboard.IsDisposed);
            var ann = Read<Datafiles.Patients>(dir + "/Patient_5.xml").Patient[0];
            Assert.Equal(new[] { "ann", "smith" }, new[] { ann.First_Name, ann.Last_Name });
            // "smith" sorts before "Zeta", so the new patient is row 0.
            Assert.Equal(0, list.SelItemIndex);                    // sorted by last name

            // The OK answers the refusal message. The keyboard stays open, so it is cancelled by
            // hand.
            AnswerDialogs(DialogResult.OK);                        // the same name again: refused
            keyboard = NewPatient(list, "ann", "smith");
            Assert.False(keyboard.IsDisposed);
            Tap(C(keyboard, "PictureKeyboard1"), 500, 290);        // cancel
            Assert.Equal(new[] { "Patient_4.xml", "Patient_5.xml" }, Files(dir));

            Tap(list.Template_List, 700, 330);                     // edit ann
            keyboard = Open<SubFormKeyboard>();
            // The focus moves the keyboard's input to the phone field.
            Field<TextBox>(keyboard, "Patient_Tel").Focus();
            TypeKeys(C(keyboard, "PictureKeyboard1"), "tel", Field<TextBox>(keyboard, "Patient_Tel"));
            Tap(C(keyboard, "PictureKeyboard1"), 350, 290);
            Assert.Equal("tel", Read<Datafiles.Patients>(dir + "/Patient_5.xml").Patient[0].Tel);

            Tap(list.Search_Box, 5, 5);
            TypeKeys(list.Template_Search, "z", list.Search_Box);
            // Typing "z" selects the matching row, index 1.
            Assert.Equal(1, list.SelItemIndex);                    // Eva Zeta
            AnswerDialogs(DialogResult.Yes, DialogResult.Yes);
            Tap(list.Template_List, 700, 400);                     // delete, keep in the archive
            Assert.Equal(new[] { "Patient_5.xml" }, Files(dir));
            // The archived copy is numbered 1 in the empty archive, whatever its ID was.
            Assert.Equal("Zeta", Read<Datafiles.Patients>(archive + "/Patient_1.xml").Patient[0].Last_Name);

            Tap(list.Template_List, 580, 320);
            Tap(list.Arch_PicList1, 5, 5);
            // ID 4 is free again, yet the restored patient gets 6, one above the highest ID in
            // use, 5.
            Tap(list.Move_Left, 5, 5);                             // restore: the next free ID
            Assert.Empty(Files(archive));
            Assert.Equal("Zeta", Read<Datafiles.Patients>(dir + "/Patient_6.xml").Patient[0].Last_Name);
            Tap(list.Move_Right, 5, 5);                            // archive the selected one
            Assert.Equal(new[] { "Patient_5.xml" }, Files(dir));
            Tap(list.Arch_PicList1, 5, 5);
            AnswerDialogs(DialogResult.Yes);
            Tap(list.Template_Archive, 140, 400);                  // delete from the archive
            Assert.Empty(Files(archive));
        }

        /// <summary>
        /// Opens the new-patient keyboard and checks that OK with empty names does nothing. It then
        /// types both names and presses OK. The keyboard is returned so the caller can check it was
        /// disposed (accepted) or is still open (refused).
        /// </summary>
        private static SubFormKeyboard NewPatient(FormPatients list, string first, string last)
        {
            Tap(list.Template_List, 700, 110);
            SubFormKeyboard keyboard = Open<SubFormKeyboard>();
            Control pad = C(keyboard, "PictureKeyboard1");
            Tap(pad, 350, 290);                                    // OK without a name: nothing
            Assert.False(keyboard.IsDisposed);
            TypeKeys(pad, first, Field<TextBox>(keyboard, "Patient_First_Name"));
            // The focus has to move before typing, or the last name would be added to the first
            // name's field.
            Field<TextBox>(keyboard, "Patient_Last_Name").Focus();
            TypeKeys(pad, last, Field<TextBox>(keyboard, "Patient_Last_Name"));
            Tap(pad, 350, 290);
            return keyboard;
        }

        /// <summary>
        /// A patient treatment started by body area runs through the side step, the VAS step and
        /// the numbered sequences. Its result is saved into the patient's file next to an earlier
        /// treatment that must stay intact.
        /// </summary>
        [Fact]
        public void M12_PatientTreatment_ByBodyArea_SideVasSequences_SavedToThePatientsFile()
        {
            // The third @-separated part, 900, comes back at the end as the old treatment's shock
            // count.
            Patient(0, "Eva", "Test", "Old one@2020-01-01@900");
            FormMain main = StartProgram();
            FormTreatment treatment = main.FormTreatment;
            Menu(main, 80, 330);
            Tap(main.FormPatients.PicList1, 5, 5);
            Tap(main.FormPatients.Template_List, 700, 250);        // load
            // Loading a patient first asks how to choose the protocol.
            SubFormSelectIndicationForPatient choice = Open<SubFormSelectIndicationForPatient>();
            Tap(C(choice, "PicInd2"), 5, 5);                       // by body area
            Tap(C(choice, "OK_Cancel"), 30, 20);
            Tap(C(main.FormBodyArea, "BodyAreaTemplate"), 120, 260);
            SubFormSelectIndication select = Open<SubFormSelectIndication>();
            Tap(C(select, "PicIndication2"), 5, 5);
            Tap(C(select, "SelectIndicationTemplate"), 250, 380);
            // With a patient loaded, the treatment opens on the side step instead of a sequence.
            Assert.Equal(FormTreatment.SequenceType.Side, treatment.Current_Seq_Type);

            // Choosing the right side makes the saved name end in " - Right".
            Tap(C(treatment, "Template_Left_Right"), 100, 30);    // right
            Tap(C(treatment, "Seq_Next"), 5, 5);
            Assert.Equal(FormTreatment.SequenceType.Vas, treatment.Current_Seq_Type);
            // The cursor is put at the left before the tap, and the saved Vas of 0 confirms the
            // slider was set from it.
            Cursor.Position = new System.Drawing.Point(10, 300);
            Tap(C(treatment, "Template_Vas"), 100, 150);           // the slider to the left end
            Tap(C(treatment, "Seq_Next"), 5, 5);
            Assert.Equal(FormTreatment.SequenceType.Seq_n, treatment.Current_Seq_Type);
            // The flag is set only around UpdateParameters, so the 250 shocks are recorded for
            // sequence 0. It is cleared again before Next.
            Globals.TreatmentRunning = true;                       // the module reports a treatment of 250 shocks
            ShockwaveModule.Current_Shocks = 250;
            treatment.UpdateParameters();
            Globals.TreatmentRunning = false;
            Tap(C(treatment, "Seq_Next"), 5, 5);
            Assert.Equal(1, Field<int>(treatment, "Current_Seq_Number"));
            // The Yes confirms saving. Afterwards the selected patient is cleared to -1.
            AnswerDialogs(DialogResult.Yes);
            Tap(C(treatment, "SaveButton"), 5, 5);

            var saved = Read<Datafiles.Patients>(Data + "/Patients/Patient_0.xml");
            var done = Rows<Datafiles.Patients.TreatmentRow>(saved.Treatment).Single(t => t.Name == "Plantar fasciitis - Right");
            Assert.Equal(0, done.Vas);
            // Only the first sequence is marked finished, with 250 shocks. The other two stay
            // unfinished at 0.
            Assert.Equal(new[] { "True 250", "False 0", "False 0" }, done.GetSequenceRows().Select(s => s.Finished + " " + s.Shocks));
            Assert.Equal(900, Rows<Datafiles.Patients.TreatmentRow>(saved.Treatment).Single(t => t.Name == "Old one").GetSequenceRows()[0].Shocks);
            Assert.Equal(-1, XmlData.XMLSelectedPatientID);
        }

        /// <summary>
        /// Help pages: the applicator pictures are paged to the last one, a medical text opens
        /// after scrolling, the list slider is dragged, an atlas muscle is opened on its two
        /// screens, and the contraindications text is scrolled.
        /// </summary>
        [Fact]
        public void M13_Help_ApplicatorsPaged_MedicalText_AtlasMuscle_ContraindicationsScroll()
        {
            FormMain main = StartProgram();
            Menu(main, 200, 330);
            FormHelp help = main.FormHelp;
            Control template = C(help, "HelpTemplate");

            Tap(C(help, "PicList1"), 5, 5);                        // applicators
            SubFormHelpInfo info = Open<SubFormHelpInfo>();
            // Six Next taps go from applicator 0 to 6, the last of the seven treatment
            // applicators, so Next is hidden.
            for (int i = 0; i < 6; i++) Tap(info.ButtonNext, 5, 5);
            Assert.Equal(6, Field<int>(info, "Current_Applicator"));
            Assert.False(info.ButtonNext.Visible);
            Tap(C(info, "HelpInfoTemplate"), 400, 400);            // close
            Assert.True(info.IsDisposed);

            Tap(template, 700, 150);                               // medical info
            // After one scroll step, the first row shows Indication[1], whose text the info box
            // must hold.
            Tap(template, 580, 380);                               // scroll down
            Tap(C(help, "PicList1"), 5, 5);
            info = Open<SubFormHelpInfo>();
            Assert.Equal(XmlData.XMLMedical.Indication[1].Info, Field<TextBox>(info, "InfoTextbox").Text);
            Tap(C(info, "HelpInfoTemplate"), 400, 400);
            // The cursor is placed at the scroll button's vertical middle, relative to the help
            // form's top, so the following tap drags the slider.
            Cursor.Position = new System.Drawing.Point(590, help.Top + 178 + C(help, "ScrollButton").Height / 2);
            Tap(template, 590, 200);                               // the slider dragged to index 2
            Tap(template, 580, 380);                               // down: 3
            // Redrawing with DrawMedicalList changes nothing, which shows the drag already moved
            // the rows along with the index.
            Tap(template, 590, 200);                               // dragged back: 2, and the rows follow
            string shown = Shown(C(help, "PicList1"));
            help.DrawMedicalList();
            Assert.Equal(shown, Shown(C(help, "PicList1")));

            Tap(template, 700, 270);                               // anatomical atlas
            Tap(template, 190, 85);                                // posterior shoulder, left
            SubFormSelectMuscle muscles = Open<SubFormSelectMuscle>();
            var rows = Field<Datafiles.AnatomicalLib.ExplanationRow[]>(muscles, "Muscles");
            // The muscles offered are exactly the explanation rows of BodyArea[1].
            Assert.Equal(XmlData.XMLAnatomical.BodyArea[1].GetExplanationRows(), rows);
            Assert.NotEmpty(rows);
            Tap(C(muscles, "SelectMuscleTemplate"), 250, 380);     // open the first
            info = Open<SubFormHelpInfo>();
            Assert.Equal(rows[0].ID, Field<int>(info, "selected_ID"));
            // Screen_Number counts from 1. Next moves to the second screen.
            Assert.Equal(1, Field<int>(info, "Screen_Number"));    // origin, insertion, action
            Tap(info.ButtonNext, 5, 5);
            Assert.Equal(2, Field<int>(info, "Screen_Number"));    // innervation, supply

            Tap(template, 700, 390);                               // contraindications
            var content = XmlData.XMLContraIndications.Content[0];
            // The text is the three titles and texts joined with nothing in between.
            Assert.Equal(content.Title1 + content.Text1 + content.Title2 + content.Text2 + content.Title3 + content.Text3, help.ContraIndications.Text);
            ScrollBar bar = Field<ScrollBar>(help.ContraIndications, "vscroll");
            // The value before scrolling. One line up must lower it, and one line down must bring
            // it back.
            int end = bar.Value;
            Tap(template, 580, 30);                                // up: SendMessage(EM_LINESCROLL, -1)
            // Wait retries the condition instead of reading the value once.
            Assert.True(Wait(() => bar.Value < end));
            Tap(template, 580, 380);
            Assert.True(Wait(() => bar.Value == end));
        }

        /// <summary>
        /// Settings pages: info, language, date and time, the three counter resets and the fade-in
        /// speed. Each change is checked in memory or in the saved Params.xml.
        /// </summary>
        [Fact]
        public void M14_Settings_Info_Language_DateTime_CountersReset_FadeIn()
        {
            // The counters start at 11, 22 and 33 rather than 0, so the resets can be seen.
            Write(Data + "/Params.xml", ParamsXml(0, counter1: 11, counter2: 22, vactor: 33));
            FormMain main = StartProgram();
            Control menu = C(main.FormTreatment, "TreatmentTemplate");
            // Settings are reached by sending a separate press and release here, not through Tap.
            Press(menu, 320, 330);
            Release(menu, 320, 330);
            Assert.Equal(FormMain.MenuType.Settings, main.Current_Menu);
            FormSettings settings = main.FormSettings;
            Control arrows = C(settings, "ButtonLarge2");
            // Each call reads the file again, so it checks what was saved, not what is held in
            // memory.
            Func<Datafiles._Params.ParamsRow> saved = () => Read<Datafiles._Params>(Data + "/Params.xml").Params[0];

            Tap(C(settings, "PicSettings1"), 5, 5);
            Assert.Equal(FormSettings.SelItemIndex_Left.Info, settings.SelIndex_Left);

            // The old reference lets NotSame prove that switching the language reloaded the
            // treatment data.
            var treatmentInfo = XmlData.XMLTreatment;
            Tap(C(settings, "PicSettings2"), 5, 5);
            AnswerDialogs(DialogResult.Yes);
            Tap(C(settings, "PicSettingsLanguage2"), 5, 5);        // Deutsch, confirmed
            Assert.Equal(1, XmlData.XMLSelectedStringRow.ID);
            Assert.Equal(1, saved().LanguageID);
            Assert.NotSame(treatmentInfo, XmlData.XMLTreatment);

            Tap(C(settings, "PicSettings3"), 5, 5);                // date and time: each arrow sets the clock
            DateTime before = settings.DateTimeObject;
            // The year arrow adds exactly one year, and the clock is set through the native call,
            // whose stderr line is compared as text.
            string said = Stderr(() => Tap(arrows, 110, 30));      // year up
            Assert.Equal(before.AddYears(1), settings.DateTimeObject);
            Assert.Equal("SetLocalTime: " + before.AddYears(1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "\n", said);
            // Choosing the minute field makes the left arrow subtract one minute from the already
            // changed time.
            Tap(C(settings, "PicSettingsLanguage5"), 5, 5);        // minute down
            Tap(arrows, 30, 30);
            Assert.Equal(before.AddYears(1).AddMinutes(-1), settings.DateTimeObject);

            // Counter pages 4 to 6 each ask before resetting, and each reset is answered with Yes.
            foreach (string page in new[] { "PicSettings4", "PicSettings5", "PicSettings6" })
            {
                Tap(C(settings, page), 5, 5);
                AnswerDialogs(DialogResult.Yes);
                Tap(arrows, 70, 30);                               // reset
            }
            Assert.Equal(new[] { 0, 0, 0 }, new[] { saved().HandpieceCounter1, saved().HandpieceCounter2, saved().VactorCounter });

            // One step up gives the fade-in timer an interval of 1000, and FadeInSpeed is saved as
            // 10.
            Tap(C(settings, "PicSettings8"), 5, 5);                // fade-in speed
            Tap(arrows, 110, 30);
            Assert.Equal(1000, main.FormTreatment.FadeInTimer.Interval);
            Assert.True(Wait(() => saved().FadeInSpeed == 10));    // saved by the main timer
        }

        /// <summary>
        /// These calls work on process file descriptors, so native writes to stderr are caught as
        /// well, which Console.SetError would not reach.
        /// </summary>
        [DllImport("libc")] private static extern int open(string path, int flags, int mode);
        [DllImport("libc")] private static extern int dup(int fd);
        [DllImport("libc")] private static extern int dup2(int fd, int fd2);
        [DllImport("libc")] private static extern int close(int fd);

        /// <summary>What the action writes on this process's stderr, where the native stand-ins write.</summary>
        private string Stderr(Action action)
        {
            string path = Dir + "/stderr";
            // dup(2) keeps a copy of the real stderr so it can be put back afterwards.
            int file = open(path, 0x241, 420), saved = dup(2);     // O_WRONLY | O_CREAT | O_TRUNC, 0644
            // From here on, every write to descriptor 2 goes to the file.
            dup2(file, 2);
            try { action(); }
            finally { dup2(saved, 2); close(saved); close(file); }
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Patients and the archive are exported to the stick and imported back. An import replaces
        /// the current patients, a truncated file makes the import fail, and a full stick makes the
        /// export fail.
        /// </summary>
        [Fact]
        public void M14_Settings_PatientsExportedToAndImportedFromTheUsbStick()
        {
            using (new Stick())
            {
                Patient(0, "Eva", "Test");
                Write(Data + "/Patients/Archive/Patient_1.xml", PatientXml(1, "Old", "Archived"));
                FormMain main = StartProgram();
                Control menu = C(main.FormTreatment, "TreatmentTemplate");
                Press(menu, 320, 330);
                Release(menu, 320, 330);
                FormSettings settings = main.FormSettings;
                Tap(C(settings, "PicSettings7"), 5, 5);
                // Swapping in a red picture lets a single pixel tell whether a status picture
                // shows failure.
                var fail = new System.Drawing.Bitmap(4, 4);       // the fail pictures in red, to be seen
                System.Drawing.Graphics.FromImage(fail).Clear(System.Drawing.Color.Red);
                // The shipped pictures are kept so they can be put back at the end.
                var shipped = new[] { Bitmaps.Fail_Import, Bitmaps.Fail_Export1 };
                Bitmaps.Fail_Import = Bitmaps.Fail_Export1 = fail;
                // Only pixel (1, 1) is compared with the red one.
                Func<string, bool> failed = pic => ((System.Drawing.Bitmap)((PictureBox)C(settings, pic)).Image).GetPixel(1, 1).ToArgb() == fail.GetPixel(1, 1).ToArgb();

                Tap(C(settings, "ButtonLarge2"), 70, 30);          // export
                Assert.False(failed("PicSettingsLanguage6"));
                // The export copies both the active files and the archive files unchanged.
                Assert.Equal(File.ReadAllText(Data + "/Patients/Patient_0.xml"), File.ReadAllText(Stick.Root + "/Patients/Patient_0.xml"));
                Assert.Equal(File.ReadAllText(Data + "/Patients/Archive/Patient_1.xml"), File.ReadAllText(Stick.Root + "/Patients/Archive/Patient_1.xml"));

                // The stick is changed, with patient 0 removed and patients 3 and 2 added, so the
                // import's result can be told apart from the current state.
                File.Delete(Stick.Root + "/Patients/Patient_0.xml");
                Write(Stick.Root + "/Patients/Patient_3.xml", PatientXml(3, "Dora", "Vier"));
                Write(Stick.Root + "/Patients/Archive/Patient_2.xml", PatientXml(2, "Otto", "Alt"));
                AnswerDialogs(DialogResult.Yes);
                Tap(C(settings, "ButtonLarge1"), 70, 30);          // import: replaces the patients
                // Patient 0 is gone and only 3 remains. The archive holds both the exported 1 and
                // the stick's 2.
                Assert.Equal(new[] { "Patient_3.xml" }, Files(Data + "/Patients"));
                Assert.Equal(new[] { "Patient_1.xml", "Patient_2.xml" }, Files(Data + "/Patients/Archive"));
                // The in-memory patient list is reloaded to match.
                Assert.Equal("Vier", XmlData.XMLPatientListFormData.Patient[0].Last_Name);
                Assert.Equal(1, XmlData.XMLPatientListFormData.Patient.Count);
                Assert.False(failed("PicSettingsLanguage3"));

                // The file ends in the middle of the data, so reading it fails and the import
                // shows its fail picture.
                Write(Stick.Root + "/Patients/Patient_4.xml", "<NewDataSet><Patient><ID>0</ID><Country>DE</Country>"); // cut off
                AnswerDialogs(DialogResult.Yes);
                Tap(C(settings, "ButtonLarge1"), 70, 30);
                Assert.True(failed("PicSettingsLanguage3"));

                // A 4 KiB tmpfs mounted over the stick root leaves the export too little room, so
                // it must fail. It is unmounted again right after.
                System.Diagnostics.Process.Start("mount", "-t tmpfs -o size=4k tmpfs \"" + Stick.Root + "\"").WaitForExit(); // a full stick
                Tap(C(settings, "ButtonLarge2"), 70, 30);
                System.Diagnostics.Process.Start("umount", "\"" + Stick.Root + "\"").WaitForExit();
                Assert.True(failed("PicSettingsLanguage6"));
                // The shipped fail pictures are put back in place.
                Bitmaps.Fail_Import = shipped[0];
                Bitmaps.Fail_Export1 = shipped[1];
            }
        }
    }
}
