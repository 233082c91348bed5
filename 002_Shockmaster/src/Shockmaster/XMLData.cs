/*
 * Loads, validates, backs up and writes the XML data sets the program keeps in static fields:
 * parameters, language strings, info texts, indications and patients. Parameter files are first
 * checked against an embedded schema. A valid file is copied to the backup directory; an invalid
 * one is replaced from a backup that validates, or else from an embedded template, before it is
 * read. Read_Parameter_File must run before Read_Language_File, which indexes the string table by
 * the stored LanguageID, and the info and indication readers then build their file patterns from
 * the selected string row. Custom indications and patients are kept one per file, gathered into
 * shared data sets, and moved between active and archive directories under renumbered IDs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Diagnostics;
using System.IO;

namespace Shockmaster
{
    /// <summary>
    /// Every member is static, so each data set below is a single instance shared by every caller
    /// in the process, and a reader that replaces or clears one changes what every form sees.
    /// </summary>
    public static class XmlData
    {
        // IDs of the fixed protocols listed per body area; custom protocols have IDs of 100 and above.
        public enum IndicationIDs
        {
            /// <summary>
            /// Values run from 1 to 39 without gaps.
            /// </summary>
            Elbow_Triceps = 1,
            Elbow_Tennis = 2,
            Elbow_Golf = 3,
            Wrist_Tennis = 4,
            Wrist_Golf = 5,
            Wrist_StyloHyoid = 6,
            Elbow_Radial = 7,
            Wrist_Radial = 8,
            Wrist_Ulnar = 9,
            Ankle_Talar = 10,
            Ankle_Plantar = 11,
            Ankle_Heel = 12,
            Ankle_Sprain = 13,
            Foot_Hallux = 14,
            Foot_Metatarso = 15,
            Shoulder_Subacromial = 16,
            Shoulder_Subacromial_Bicipital = 17,
            Shoulder_Deltoid = 18,
            Shoulder_Subscapularis = 19,
            Neck_Sternooccipetus = 20,
            Neck_Trapezius = 21,
            Hip_Gluteal = 22,
            Hip_Trochanter = 23,
            Thigh_Hamstrings = 24,
            Thigh_Quadriceps = 25,
            Thigh_Adductors = 26,
            Thigh_Exernum = 27,
            Knee_Patella = 28,
            Knee_MCL = 29,
            Knee_LCL = 30,
            Knee_TA_Medialis = 31,
            Knee_TA_Lateralis = 32,
            Thigh_Vastus_Lateralis = 33,
            Thigh_Vastus_Medialis = 34,
            Shank_Achilles = 35,
            Shank_Anterior_Tibialis = 36,
            Shank_Posterior_Tibialis = 37,
            Shank_Peroneus = 38,
            Shank_Soleus = 39
        }

        /// <summary>
        /// Each of these is assigned a new instance by its Read_ method and stays null until that
        /// method has run.
        /// </summary>
        public static Datafiles._Params XMLParameters;
        public static Datafiles.NonResettableSoftwareParams XMLNonResettableParameters;
        public static Datafiles.LanguageStrings XMLLanguageStrings;
        public static Datafiles.TreatmentInfo XMLTreatment;
        public static Datafiles.MedicalInfo XMLMedical;
        public static Datafiles.AnatomicalLib XMLAnatomical;
        public static Datafiles.ContraIndications XMLContraIndications;

        /// <summary>
        /// Row of the language table chosen by Params[0].LanguageID; its *_Name columns supply the
        /// file name prefixes used by the treatment, medical, anatomical, contra-indication and
        /// fixed indication readers.
        /// </summary>
        public static Datafiles.LanguageStrings.StringRow XMLSelectedStringRow;

        public static Process CurrentProcess;   // Used to exit the software

        /// <summary>
        /// Result of the most recent Validate_XML_File call. Read_Parameter_File and
        /// Recover_Xml_File test it right after validating, because the next validation resets it.
        /// </summary>
        public static bool XMLValid;          // For Validation routines

        /// <summary>
        /// ParamsVersion is written into Params[0].FileVersion after each parameter read; the other
        /// two are stored in every indication or patient row built in this class.
        /// </summary>
        public static short ParamsVersion = 4;
        public static short IndicationsVersion = 5;
        public static short PatientsVersion = 4;

        /// <summary>
        /// Fixed indications, custom indications, their sorted union, the filtered display list,
        /// archive names and one more set. Each is created once here and then cleared rather than
        /// replaced, except XMLMergedIndications, which Merge_Sort_Indications reassigns to a copy.
        /// </summary>
        public static Datafiles.Indications XMLIndications = new Datafiles.Indications();
        public static Datafiles.Indications XMLCustomIndications = new Datafiles.Indications();
        public static Datafiles.Indications XMLMergedIndications = new Datafiles.Indications();
        public static Datafiles.Indications XMLMergedIndicationsViewList = new Datafiles.Indications();
        public static Datafiles.Indications XMLArchivedIndications = new Datafiles.Indications();
        public static Datafiles.Indications XMLTempIndication = new Datafiles.Indications();
        /// <summary>
        /// Highest ID found in the indication archive. Archive_Custom_Indication increments it to
        /// name the next archive file, so Read_Archived_Indications must have scanned the archive
        /// directory before an archive is made.
        /// </summary>
        public static int Max_Indication_Archive_ID = 0;

        /// <summary>
        /// The treatment and patient forms each get their own set holding one full patient file,
        /// while the list and archive sets hold only ID and name rows for display.
        /// </summary>
        public static Datafiles.Patients XMLPatientTreatmentFormData = new Datafiles.Patients();
        public static Datafiles.Patients XMLPatientPatientFormData = new Datafiles.Patients();
        public static Datafiles.Patients XMLPatientListFormData = new Datafiles.Patients();
        public static Datafiles.Patients XMLArchivedPatients = new Datafiles.Patients();
        /// <summary>
        /// Highest active and archived patient IDs from the last directory scans. Restore_Patient
        /// and Archive_Patient increment them to name the next file.
        /// </summary>
        public static int Max_Patient_ID = 0;
        public static int Max_Patient_Archive_ID = 0;

        /// <summary>
        /// -1 means nothing is selected; both patient list readers reset the patient selection to
        /// -1 after rebuilding their lists.
        /// </summary>
        public static int XMLSelectedIndicationID = -1;
        public static int XMLSelectedPatientID = -1;
        public static byte Current_Patient_Vas_Score = 0;


//
// Paramater File I/O and Validation
//
        public static void Read_Parameter_File()
        {
            // A new instance, so a reread starts from an empty set instead of adding to rows
            // already loaded.
            XMLParameters = new Datafiles._Params();
            // Check the XML file Validity
            Validate_XML_File(Properties.Resources.Params_Scheme, Globals.DatafilesDir + "Params.xml");
            // If the File is Valid, save it. If the server overwrites the file, the last saved version will still be valid.
            if (XMLValid)
            {
                // Only a file that passed validation is copied, so the backup holds the last
                // version that validated at startup.
                Backup_XML_File(Globals.DatafilesDir, Globals.BackupDir, "Params.xml");
            }
            // If it is not valid, check if we have a previously saved version on the same device (CF Card Internal)
            // If we do have a backup, recover it and go on. If not, Create a new file, with standard parameters.
            else
            {
                // The template text is the last fallback; it is written only when the backup also
                // fails validation.
                Recover_Xml_File(Properties.Resources.Params_Scheme, Globals.DatafilesDir + "Params.xml", Globals.BackupDir + "Params.xml",
                   Properties.Resources.Params_Template);
            }
            // Once we get here, we have a valid XML parameter file; go on with reading.

            XMLParameters.ReadXml(Globals.DatafilesDir + "Params.xml");
            // FileVersion is overwritten with ParamsVersion whatever value the file held, and
            // AcceptChanges then marks the row as unchanged.
            XMLParameters.Params[0].FileVersion = ParamsVersion;
            XMLParameters.AcceptChanges();
        }

        public static void Read_NonResettable_Parameter_File()
        {
            // Same validate, back up or recover, then read sequence as Read_Parameter_File,
            // without a version field to set and without AcceptChanges.
            XMLNonResettableParameters = new Datafiles.NonResettableSoftwareParams();

            Validate_XML_File(Properties.Resources.NonResettableParams_Scheme, Globals.DatafilesDir + "NonResettableParams.xml");
            if (XMLValid)
            {
                Backup_XML_File(Globals.DatafilesDir, Globals.BackupDir, "NonResettableParams.xml");
            }
            else
            {
                Recover_Xml_File(Properties.Resources.NonResettableParams_Scheme, Globals.DatafilesDir + "NonResettableParams.xml", 
                    Globals.BackupDir + "NonResettableParams.xml", Properties.Resources.NonResettableParams_Template);
            }
            // Once we get here, we have a valid XML parameter file; go on with reading.
            XMLNonResettableParameters.ReadXml(Globals.DatafilesDir + "NonResettableParams.xml");
        }

        public static void Write_NonResettable_Parameter_File()
        {
            try
            {
                // Writes the in-memory set over the same path it was read from. Any exception is
                // swallowed, so the caller gets no sign that the write failed.
                XMLNonResettableParameters.WriteXml(Globals.DatafilesDir + "NonResettableParams.xml");
            }
            catch
            {
                // If the datafile could not be written, it is because closing was initiated using the software kill button
                // Then it is no big deal that the datafile could not be saved. So we can go on.
            }
        }

        public static void Write_Parameter_File()
        {
            try
            {
                // Same swallow-all write as the non-resettable file; the parameter set is written
                // as it stands in memory.
                XMLParameters.WriteXml(Globals.DatafilesDir + "Params.xml");
            }
            catch
            {
                // If the datafile could not be written, it is because closing was initiated using the software kill button
                // Then it is no big deal that the datafile could not be saved. So we can go on.
            }
        }
        
//
// Language File I/O and validation
//
        public static void Read_Language_File()
        {
            // A fresh set is created each time, so a reload does not merge with earlier strings.
            XMLLanguageStrings = new Datafiles.LanguageStrings();
            try
            {
                // Loads the first entry GetFiles returns for LanguageStrings*.*. An empty
                // directory makes files[0] throw inside the try, which leads to the message and
                // the kill.
                string[] files = Directory.GetFiles(Globals.DatafilesDir, "LanguageStrings*.*");
                XMLLanguageStrings.ReadXml(files[0]);
            }
            catch
            {
                // The box has only an OK button, and on OK the process is killed instead of
                // returning, so start-up does not continue without the texts.
                if (MessageBox.Show("Unable to load the text elements. \nUse the recovery stick to solve this problem."
                    , "Loading text elements failed!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    CurrentProcess = Process.GetCurrentProcess();
                    CurrentProcess.Kill();
                }
            }
            // Indexes the string table by position using LanguageID. For example, a LanguageID of
            // 2 selects the third String row in file order. This is why the parameter file must be
            // read first.
            XMLSelectedStringRow = XMLLanguageStrings.String[XMLParameters.Params[0].LanguageID];
        }
//
// Treatment Information File I/O and validation
//
        public static void Read_Treatment_Info_File()
        {
            // Same load-or-kill pattern as Read_Language_File. The file prefix comes from
            // TreatmentInfoXML_Name of the selected language row, so Read_Language_File must have
            // run.
            XMLTreatment = new Datafiles.TreatmentInfo();
            try
            {
                string[] files = Directory.GetFiles(Globals.DatafilesDir, XMLSelectedStringRow.TreatmentInfoXML_Name + "*.*");
                XMLTreatment.ReadXml(files[0]);
            }
            catch
            {
                if (MessageBox.Show("Unable to load the Treatment info file. \nUse the recovery stick to solve this problem."
                    , "Loading Treatment info file failed!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    CurrentProcess = Process.GetCurrentProcess();
                    CurrentProcess.Kill();
                }
            }
        }

//
// Medical Information File I/O and validation
//
        public static void Read_Medical_Info_File()
        {
            // Same load-or-kill pattern, using the MedicalInfoXML_Name prefix of the selected
            // language row.
            XMLMedical = new Datafiles.MedicalInfo();
            try
            {
                string[] files = Directory.GetFiles(Globals.DatafilesDir, XMLSelectedStringRow.MedicalInfoXML_Name + "*.*");
                XMLMedical.ReadXml(files[0]);
            }
            catch
            {
                if (MessageBox.Show("Unable to load the Medical info file. \nUse the recovery stick to solve this problem."
                    , "Loading Medical info file failed!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    CurrentProcess = Process.GetCurrentProcess();
                    CurrentProcess.Kill();
                }
            }
        }
//
// Anatomical File I/O and validation
//
        public static void Read_Anatomical_File()
        {
            // Same load-or-kill pattern, using the AnatomicalXML_Name prefix of the selected
            // language row.
            XMLAnatomical = new Datafiles.AnatomicalLib();
            try
            {
                string[] files = Directory.GetFiles(Globals.DatafilesDir, XMLSelectedStringRow.AnatomicalXML_Name + "*.*");
                XMLAnatomical.ReadXml(files[0]);
            }
            catch
            {
                if (MessageBox.Show("Unable to load the Anatomical file. \nUse the recovery stick to solve this problem."
                    , "Loading Anatomical file failed!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    CurrentProcess = Process.GetCurrentProcess();
                    CurrentProcess.Kill();
                }
            }
        }
        //
        // Contra Indications File I/O and validation
        //
      public static void Read_Contra_Indications_File()
      {
        // Same load-or-kill pattern, using the ContraIndicationsXML_Name prefix of the selected
        // language row.
        XMLContraIndications = new Datafiles.ContraIndications();
         try
         {
            string[] files = Directory.GetFiles(Globals.DatafilesDir, XMLSelectedStringRow.ContraIndicationsXML_Name + "*.*");
            XMLContraIndications.ReadXml(files[0]);
         }
         catch
         {
            if (MessageBox.Show("Unable to load the Contra Indications info file. \nUse the recovery stick to solve this problem."
               , "Loading Contra Indications file failed!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
            {
               CurrentProcess = Process.GetCurrentProcess();
               CurrentProcess.Kill();
            }
         }
      }
//
// Indications File I/O and validation
//
        public static void Read_Fixed_Indications()
        {
            // Clear instead of a new instance keeps the same object, so other code holding
            // XMLIndications sees the reload.
            XMLIndications.Clear();
            try
            {
                string[] files = Directory.GetFiles(Globals.DatafilesDir, XMLSelectedStringRow.IndicationsXML_Name + "*.*");
                XMLIndications.ReadXml(files[0]);
            }
            catch
            {
                if (MessageBox.Show("Unable to load the Indications file. \nUse the recovery stick to solve this problem."
                    , "Loading Indications file failed!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    CurrentProcess = Process.GetCurrentProcess();
                    CurrentProcess.Kill();
                }
            }
        }

        public static void Read_Custom_Indications()
        {
            // Each Custom_Indication_* file is read into a scratch set and merged into
            // XMLCustomIndications. If a read fails, that file is skipped, and the scratch set is
            // cleared so its partial rows do not carry over into the next file.
            XMLCustomIndications.Clear();
            Datafiles.Indications TempIndications = new Datafiles.Indications();
            // If the directory is missing, the custom set stays empty.
            if (Directory.Exists(Globals.CustomIndicationsDir)) 
            {
                string[] files = Directory.GetFiles(Globals.CustomIndicationsDir, "Custom_Indication_*");
                foreach (string file in files)
                {
                    try
                    {
                        TempIndications.ReadXml(file);
                        // Merge matches rows by primary key, so two files holding the same
                        // indication ID end up as one row with the later file's values.
                        XMLCustomIndications.Merge(TempIndications);
                        TempIndications.Clear();
                    }
                    catch { TempIndications.Clear(); }
                }
            }
            TempIndications.Dispose();
        }

        public static void Read_Archived_Indications()
        {
            // Builds a name-only list of archived indications and finds the largest archive ID
            // along the way; unreadable files are skipped.
            XMLArchivedIndications.Clear();
            Max_Indication_Archive_ID = 0;
            int tempid;
            Datafiles.Indications TempIndications = new Datafiles.Indications();
            if (Directory.Exists(Globals.IndicationsArchiveDir))
            {
                string[] files = Directory.GetFiles(Globals.IndicationsArchiveDir, "Custom_Indication_*");
                foreach (string file in files)
                {
                    try
                    {
                        TempIndications.ReadXml(file);
                        tempid = TempIndications.Indication[0].ID;
                        // Only the name of the first indication row is kept, typed as Custom. The
                        // row's ID is then set to the file's own ID, so list IDs match the archive
                        // file names that Restore_Indication opens.
                        XMLArchivedIndications.Indication.AddIndicationRow(TempIndications.Indication[0].Name, "", "", Convert.ToByte(Globals.IndicationType.Custom), 
                            false, IndicationsVersion).ID = tempid;
                        // For example, files with IDs 2, 7 and 4 leave Max_Indication_Archive_ID
                        // at 7, so the next archived indication becomes number 8.
                        if (tempid > Max_Indication_Archive_ID) Max_Indication_Archive_ID = tempid;
                        TempIndications.Clear();
                    }
                    catch { TempIndications.Clear(); }
                }
            }
            TempIndications.Dispose();
            // Sorted once, after every file has been added.
            Sort_ArchiveIndicationNames();
        }

        public static int Restore_Indication(int ID)
        {
            // Moves archived indication ID back into the custom set under a new ID and returns
            // that ID. The indication is read from the archive file named by the given ID.
            Datafiles.Indications TempIndications = new Datafiles.Indications();
            TempIndications.ReadXml(Globals.IndicationsArchiveDir + "Custom_Indication_" + ID.ToString() + ".xml");
            // The new row gets the ID the table assigns when it is added, not the archive ID.
            int tempid = XMLCustomIndications.Indication.AddIndicationRow(TempIndications.Indication[0].Name, "", TempIndications.Indication[0].Remarks, 
                TempIndications.Indication[0].Type, TempIndications.Indication[0].FreeMode, IndicationsVersion).ID;
            // Keeps custom IDs at 100 or above, apart from the fixed range; for example, an
            // assigned 7 becomes 107 in the row and in tempid.
            if (tempid < 100)
            {
                XMLCustomIndications.Indication.FindByID(tempid).ID = tempid + 100;
                tempid += 100;
            }
            // The loop counts the first indication's sequences but reads Sequence rows by table
            // position. The two agree because an archive file holds a single indication.
            for (int l = 0; l < TempIndications.Indication[0].GetSequenceRows().Length; l++)
            {
                // Each sequence is linked to the new custom row found by tempid, keeping its name,
                // applicator and default pressure, shocks and frequency from the archive.
                XMLCustomIndications.Sequence.AddSequenceRow(XMLCustomIndications.Indication.FindByID(tempid), TempIndications.Sequence[l].Name,
                    "", TempIndications.Sequence[l].Applicator1, 0, 0, 0, 0, TempIndications.Sequence[l].Pressure_Default,
                    TempIndications.Sequence[l].Shocks_Default, TempIndications.Sequence[l].Frequency_Default, 50, 9999, 35);
            }
            XMLCustomIndications.AcceptChanges();
            // The custom file is written before the archive file is deleted, so the data is on
            // disk in its new place before the archive copy goes.
            Write_Custom_Indication(tempid);
            Delete_Archived_Indication(ID);
            TempIndications.Dispose();
            return tempid;
        }


        public static void Write_Custom_Indication(int ID) 
        {
            // Copies one custom indication and its sequence rows into a fresh set and writes them
            // to their own Custom_Indication_<ID>.xml. This is the one-file-per-indication layout
            // that Read_Custom_Indications scans.
            Datafiles.Indications TempIndications = new Datafiles.Indications();
            if (!Directory.Exists(Globals.CustomIndicationsDir))
            {
                // Created on first use so WriteXml has a directory to write into.
                Directory.CreateDirectory(Globals.CustomIndicationsDir);
            }
            TempIndications.Indication.ImportRow(XMLCustomIndications.Indication.FindByID(ID));
            foreach (Datafiles.Indications.SequenceRow seq in XMLCustomIndications.Indication.FindByID(ID).GetSequenceRows())
            {
                TempIndications.Sequence.ImportRow(seq);
            }
            TempIndications.WriteXml(Globals.CustomIndicationsDir + "Custom_Indication_" + ID.ToString() + ".xml");
            TempIndications.Dispose();
        }

        public static void Archive_Custom_Indication(int ID) 
        {
            // Copies a custom indication file into the archive under the next archive number, and
            // rewrites the indication ID and each sequence's IndicationID to that number. The
            // custom file stays in place until Delete_Custom_Indication removes it.
            Datafiles.Indications TempIndications = new Datafiles.Indications();
            if (!Directory.Exists(Globals.IndicationsArchiveDir))
            {
                Directory.CreateDirectory(Globals.IndicationsArchiveDir);
            }
            // Incremented before the read, so a failed read still uses up the number. For example,
            // with 12 here the copy is written as Custom_Indication_13.xml.
            Max_Indication_Archive_ID++;
            TempIndications.ReadXml(Globals.CustomIndicationsDir + "Custom_Indication_" + ID.ToString() + ".xml");
            TempIndications.Indication[0].ID = Max_Indication_Archive_ID;
            foreach (Datafiles.Indications.SequenceRow seq in TempIndications.Sequence)
            {
                seq.IndicationID = Max_Indication_Archive_ID;
            }
            TempIndications.WriteXml(Globals.IndicationsArchiveDir + "Custom_Indication_" + Max_Indication_Archive_ID.ToString() + ".xml");
            TempIndications.Dispose();
        }
        public static void Delete_Custom_Indication(int ID) 
        {
            // Does nothing when the file is absent.
            if (File.Exists(Globals.CustomIndicationsDir + "Custom_Indication_" + ID.ToString() + ".xml")) 
            {
                File.Delete(Globals.CustomIndicationsDir + "Custom_Indication_" + ID.ToString() + ".xml");
            }
        }
        public static void Delete_Archived_Indication(int ID) 
        {
            // Does nothing when the file is absent.
            if (File.Exists(Globals.IndicationsArchiveDir + "Custom_Indication_" + ID.ToString() + ".xml")) 
            {
                File.Delete(Globals.IndicationsArchiveDir + "Custom_Indication_" + ID.ToString() + ".xml");
            }
        }


        public static void Merge_Sort_Indications()
        {
            // Starts from a full copy of the fixed indications, appends each custom indication
            // with its sequences, then puts the indication rows in name order.
            XMLMergedIndications.Clear();
            // Copy gives a separate data set, so adding custom rows and sorting never changes
            // XMLIndications.
            XMLMergedIndications = XMLIndications.Copy() as Datafiles.Indications;
            for (int i = 0; i < XMLCustomIndications.Indication.Rows.Count; i++)
            {
                // The merged row takes the custom ID, which is 100 or above, so it stays apart
                // from the fixed IDs copied in above.
                XMLMergedIndications.Indication.AddIndicationRow(XMLCustomIndications.Indication[i].Name, "", XMLCustomIndications.Indication[i].Remarks,
                    XMLCustomIndications.Indication[i].Type, XMLCustomIndications.Indication[i].FreeMode, IndicationsVersion).ID = XMLCustomIndications.Indication[i].ID;
                for (int j = 0; j < XMLCustomIndications.Indication[i].GetSequenceRows().Length; j++)
                {
                    XMLMergedIndications.Sequence.AddSequenceRow(XMLCustomIndications.Indication[i], XMLCustomIndications.Indication[i].GetSequenceRows()[j].Name,
                        "", XMLCustomIndications.Indication[i].GetSequenceRows()[j].Applicator1, 0, 0, 0, 0,
                        XMLCustomIndications.Indication[i].GetSequenceRows()[j].Pressure_Default, XMLCustomIndications.Indication[i].GetSequenceRows()[j].Shocks_Default, 
                        XMLCustomIndications.Indication[i].GetSequenceRows()[j].Frequency_Default, 50, 9999, 35);
                }
            }
            
            // Indications are sorted here
            DataView dv = new DataView();
            dv.Table = XMLMergedIndications.Indication;
            dv.Sort = XMLMergedIndications.Indication.NameColumn.ColumnName;  // Indication Name column sorted
            // ToTable builds the rows in the view's sort order. For example, names Knee, Ankle and
            // Hip come back as Ankle, Hip and Knee.
            DataTable dtview = dv.ToTable(XMLMergedIndications.Indication.TableName).Copy();
            // The table is emptied and refilled from those values. Its row positions then follow
            // the names, and the indexed loop in Create_IndicationsViewList sees the sorted order.
            XMLMergedIndications.Indication.Clear();
            foreach (DataRow item in dtview.Rows)
            {
                XMLMergedIndications.Indication.Rows.Add(item.ItemArray);
            }
            // Marks the re-added rows as unchanged.
            XMLMergedIndications.AcceptChanges();
        }


        public static void Create_IndicationsViewList()
        {
            // Copies into the view list each merged indication whose type is switched on. Each
            // nested test passes when the row is not of the type it checks, or when that type's
            // Globals.Show_ flag is set. Only name, type and ID are kept. Merge_Sort_Indications
            // must run first for the list to be complete and in name order.
            XMLMergedIndicationsViewList.Clear();
            for (int i = 0; i < XMLMergedIndications.Indication.Rows.Count; i++)
            {
                if ((XMLMergedIndications.Indication[i].Type != Convert.ToByte(Globals.IndicationType.Normal)) || (Globals.Show_Normal_Indications == true))
                {
                    if ((XMLMergedIndications.Indication[i].Type != Convert.ToByte(Globals.IndicationType.Triggerpoints)) || (Globals.Show_TriggerPoints_Indications == true))
                    {
                        // For example, with Show_Sports_Indications false, a Sports row fails here
                        // and is left out, while Normal, Triggerpoints and Custom rows pass this
                        // test. A type outside the four checked values passes every test.
                        if ((XMLMergedIndications.Indication[i].Type != Convert.ToByte(Globals.IndicationType.Sports)) || (Globals.Show_Sports_Indications == true))
                        {
                            if ((XMLMergedIndications.Indication[i].Type != Convert.ToByte(Globals.IndicationType.Custom)) || (Globals.Show_Custom_Indications == true))
                            {
                                XMLMergedIndicationsViewList.Indication.AddIndicationRow(XMLMergedIndications.Indication[i].Name, "", "",
                                   XMLMergedIndications.Indication[i].Type, false, IndicationsVersion).ID = XMLMergedIndications.Indication[i].ID;
                            }
                        }
                    }
                }
            }
        }

        public static void Sort_ArchiveIndicationNames()
        {
            // Indications are sorted here
            DataView dv = new DataView();
            // Same clear-and-refill sort by name as in Merge_Sort_Indications, applied to the
            // archived indication list.
            dv.Table = XMLArchivedIndications.Indication;
            dv.Sort = XMLArchivedIndications.Indication.NameColumn.ColumnName;  // Indication Name column sorted
            DataTable dtview = dv.ToTable(XMLArchivedIndications.Indication.TableName).Copy();
            XMLArchivedIndications.Indication.Clear();
            foreach (DataRow item in dtview.Rows)
            {
                XMLArchivedIndications.Indication.Rows.Add(item.ItemArray);
            }
            XMLArchivedIndications.AcceptChanges();
        }

//
// Patients File I/O and validation
//

//
// Read and process data from file (archive, restore, delete)
//
        public static void Read_Archived_Patients()
        {
            // Builds a name-only list of archived patients. Each Patient_* file gives its first
            // patient's first name, last name and ID, and unreadable files are skipped.
            XMLArchivedPatients.Clear();
            Max_Patient_Archive_ID = 0;
            int tempid;
            Datafiles.Patients TempPatients = new Datafiles.Patients();
            if (Directory.Exists(Globals.PatientsArchiveDir))
            {
                string[] files = Directory.GetFiles(Globals.PatientsArchiveDir, "Patient_*");
                foreach (string file in files)
                {
                    try
                    {
                        TempPatients.ReadXml(file);
                        tempid = TempPatients.Patient[0].ID;
                        XMLArchivedPatients.Patient.AddPatientRow(TempPatients.Patient[0].First_Name, TempPatients.Patient[0].Last_Name, "", 
                           "", "", "", "", "", "", "", "", PatientsVersion).ID = tempid;
                        // The largest archive ID is kept for Archive_Patient, which numbers the
                        // next archive file one higher.
                        if (tempid > Max_Patient_Archive_ID) Max_Patient_Archive_ID = tempid;
                        TempPatients.Clear();
                    }
                    catch { TempPatients.Clear(); }
                }
            }
            // The list is sorted by last name, and then the selection is cleared because row
            // positions have changed.
            Sort_ArchivePatientNames();
            XMLSelectedPatientID = -1;
        }

        public static void Read_Patient_Names()
        {
            // Same scan as Read_Archived_Patients, over the active patient directory, filling the
            // list form's set and Max_Patient_ID.
            XMLPatientListFormData.Clear();
            Max_Patient_ID = 0;
            int tempid;
            Datafiles.Patients TempPatients = new Datafiles.Patients();
            if (Directory.Exists(Globals.PatientsDir))
            {
                string[] files = Directory.GetFiles(Globals.PatientsDir, "Patient_*");
                foreach (string file in files)
                {
                    try
                    {
                        TempPatients.ReadXml(file);
                        tempid = TempPatients.Patient[0].ID;
                        XMLPatientListFormData.Patient.AddPatientRow(TempPatients.Patient[0].First_Name, TempPatients.Patient[0].Last_Name, "",
                          "", "", "", "", "", "", "", "", PatientsVersion).ID = tempid;
                        // For example, files with IDs 3, 9 and 5 leave Max_Patient_ID at 9, so
                        // Restore_Patient names the next restored patient 10.
                        if (tempid > Max_Patient_ID) Max_Patient_ID = tempid;
                        TempPatients.Clear();
                    }
                    catch { TempPatients.Clear(); }
                }
            }
            Sort_PatientNames();
            XMLSelectedPatientID = -1;
        }

        public static void Read_Patient_Data(int ID, bool Treatment)
        {
            // Treatment chooses which form's set receives the full patient file. A missing or
            // unreadable file leaves that set empty and raises no error.
            if (Treatment)
            {
                XMLPatientTreatmentFormData.Clear();
                try
                {
                    XMLPatientTreatmentFormData.ReadXml(Globals.PatientsDir + "Patient_" + ID.ToString() + ".xml");
                }
                catch { }
            }
            else
            {
                XMLPatientPatientFormData.Clear();
                try
                {
                    XMLPatientPatientFormData.ReadXml(Globals.PatientsDir + "Patient_" + ID.ToString() + ".xml");
                }
                catch { }
            }
        }

         public static void Write_Patient_Data(int ID, bool Treatment)
        {
            // Writes the chosen form's set over Patient_<ID>.xml and then clears it. The form must
            // call Read_Patient_Data again before it uses the data.
            if (!Directory.Exists(Globals.PatientsDir))
            {
                Directory.CreateDirectory(Globals.PatientsDir);
            }
            if (Treatment)
            {
                // AcceptChanges commits the form's edits before writing.
                XMLPatientTreatmentFormData.AcceptChanges();
                XMLPatientTreatmentFormData.WriteXml(Globals.PatientsDir + "Patient_" + ID.ToString() + ".xml");
                XMLPatientTreatmentFormData.Clear();
            }
            else
            {
                XMLPatientPatientFormData.AcceptChanges();
                XMLPatientPatientFormData.WriteXml(Globals.PatientsDir + "Patient_" + ID.ToString() + ".xml");
                XMLPatientPatientFormData.Clear();
            }
        }
        
        public static void Archive_Patient(int ID)
        {
            // Copies an active patient file to the archive under the next archive number, and
            // rewrites the patient ID and each treatment's PatientID to match. The active file
            // stays until Delete_Patient removes it.
            Datafiles.Patients TempPatients = new Datafiles.Patients();
            if (!Directory.Exists(Globals.PatientsArchiveDir))
            {
                Directory.CreateDirectory(Globals.PatientsArchiveDir);
            }
            // Incremented before the read, so the archive number is used up even if reading fails.
            Max_Patient_Archive_ID++;
            TempPatients.ReadXml(Globals.PatientsDir + "Patient_" + ID.ToString() + ".xml");
            TempPatients.Patient[0].ID = Max_Patient_Archive_ID;
            foreach (Datafiles.Patients.TreatmentRow seq in TempPatients.Treatment)
            {
                seq.PatientID = Max_Patient_Archive_ID;
            }
            TempPatients.WriteXml(Globals.PatientsArchiveDir + "Patient_" + Max_Patient_Archive_ID.ToString() + ".xml");
            TempPatients.Dispose();
        }

        public static void Restore_Patient(int ID)
        {
            // Reverse of Archive_Patient: the archived file is written back under Max_Patient_ID
            // plus one, and only then removed from the archive.
            Datafiles.Patients TempPatients = new Datafiles.Patients();
            // Depends on Read_Patient_Names having set Max_Patient_ID. For example, with 9 the
            // patient returns as Patient_10.xml whatever its archive number was.
            Max_Patient_ID++;
            TempPatients.ReadXml(Globals.PatientsArchiveDir + "Patient_" + ID.ToString() + ".xml");
            TempPatients.Patient[0].ID = Max_Patient_ID;
            foreach (Datafiles.Patients.TreatmentRow seq in TempPatients.Treatment)
            {
                seq.PatientID = Max_Patient_ID;
            }
            TempPatients.WriteXml(Globals.PatientsDir + "Patient_" + Max_Patient_ID.ToString() + ".xml");
            TempPatients.Dispose();
            Delete_Archived_Patient(ID);
        }

        public static void Delete_Patient(int ID)
        {
            // Does nothing when the file is absent.
            if (File.Exists(Globals.PatientsDir + "Patient_" + ID.ToString() + ".xml"))
            {
                File.Delete(Globals.PatientsDir + "Patient_" + ID.ToString() + ".xml");
            }
        }

        public static void Delete_Archived_Patient(int ID)
        {
            // Does nothing when the file is absent.
            if (File.Exists(Globals.PatientsArchiveDir + "Patient_" + ID.ToString() + ".xml"))
            {
                File.Delete(Globals.PatientsArchiveDir + "Patient_" + ID.ToString() + ".xml");
            }
        }

        public static void Sort_PatientNames()
        {
            // Patientlist is sorted here
            DataView dv = new DataView();
            // Same clear-and-refill sort as the indication lists, with Last_Name as the only sort
            // key.
            dv.Table = XMLPatientListFormData.Patient;
            dv.Sort = XMLPatientListFormData.Patient.Last_NameColumn.ColumnName;     // Patient Name column sorted
            DataTable dtview = dv.ToTable(XMLPatientListFormData.Patient.TableName).Copy();
            XMLPatientListFormData.Patient.Clear();
            foreach (DataRow item in dtview.Rows)
            {
                XMLPatientListFormData.Patient.Rows.Add(item.ItemArray);
            }
            XMLPatientListFormData.AcceptChanges();
        }

        public static void Sort_ArchivePatientNames()
        {
            // Patientlist is sorted here
            DataView dv = new DataView();
            // Archive counterpart of Sort_PatientNames, ordered by Last_Name alone.
            dv.Table = XMLArchivedPatients.Patient;
            dv.Sort = XMLArchivedPatients.Patient.Last_NameColumn.ColumnName;            // Patient Name column sorted
            DataTable dtview = dv.ToTable(XMLArchivedPatients.Patient.TableName).Copy();
            XMLArchivedPatients.Patient.Clear();
            foreach (DataRow item in dtview.Rows)
            {
                XMLArchivedPatients.Patient.Rows.Add(item.ItemArray);
            }
            XMLArchivedPatients.AcceptChanges();
        }

//
// Utility functions
//
        // Make a backup of a file
        public static void Backup_XML_File(string SourceDir, string DestinationDir, string FileName)
        {
            // The backup directory is created on first use.
            if (!Directory.Exists(DestinationDir))
            {
                Directory.CreateDirectory(DestinationDir);
            }
            // The old backup is removed first, because File.Copy without overwrite fails when the
            // target exists. RemoveFile also clears read-only and hidden so that delete can
            // succeed.
            RemoveFile(DestinationDir + FileName);
            File.Copy(SourceDir + FileName, DestinationDir + FileName);
        }

        // Try to recover an XML datafile after testing against the scheme
        public static void Recover_Xml_File(string XSD_Scheme_String, string XMLFile, string XMLBackupFile, string XMLTemplate)
        {
            // The backup is checked against the same schema. From here on, XMLValid describes the
            // backup, not the damaged live file.
            Validate_XML_File(XSD_Scheme_String, XMLBackupFile);
            if (XMLValid)
            {
                // A valid backup replaces the live file.
                RemoveFile(XMLFile);
                File.Copy(XMLBackupFile, XMLFile);
            }
            else
            {
                // Both copies are removed. With a template, the live file is rebuilt from its
                // text; with a null template, no file is created at XMLFile.
                RemoveFile(XMLFile);
                RemoveFile(XMLBackupFile);
                if (XMLTemplate != null)
                {
                    // The template is written one character at a time, and finally closes the
                    // writer even if a write throws.
                    StreamWriter sw = File.CreateText(XMLFile);
                    try
                    {
                        foreach (char strChar in XMLTemplate)
                        {
                            sw.Write(strChar);
                        }
                    }
                    finally
                    {
                        sw.Close();
                    }
                }
            }
        }
        // Test XML datafile against the scheme
        public static void Validate_XML_File(string XSD_Scheme_String, string XMLFile)
        {
            // The file is read line by line, and the lines are joined without newlines, so the
            // text validated is the file content with its line breaks removed.
            string temp = "";
            // Starts true. A read failure, a schema error or warning, or a parse exception sets it
            // false.
            XMLValid = true;
            try
            {
                using (StreamReader sr = new StreamReader(XMLFile))
                {
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        temp = temp + line;
                    }
                }
            }
            catch (Exception)
            {
                // A missing or unreadable file counts as invalid, which sends Read_Parameter_File
                // into recovery.
                XMLValid = false;
                return;
            }
            ValidationEventHandler eventHandler = new ValidationEventHandler(HandleValidationEvent);
            StringReader xsd = new StringReader(XSD_Scheme_String);
            // The same handler also receives errors from reading the schema text, so a faulty
            // schema also marks the file invalid.
            XmlSchema schema = XmlSchema.Read(xsd, eventHandler);
            XmlReaderSettings settings = new XmlReaderSettings();
            // Warnings are reported as well, and the handler treats them the same as errors.
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            settings.ValidationType = ValidationType.Schema;
            settings.ValidationEventHandler += eventHandler;
            settings.Schemas.Add(schema);
            StringReader source = new StringReader(temp);
            XmlReader reader = XmlReader.Create(source, settings);

            // Reading to the end drives the validation. Malformed XML throws an exception instead
            // of raising the event, which is why this catch is needed.
            try
            {
                while (reader.Read()) ;
            }
            catch
            {
                XMLValid = false;
            }
        }
        // Validation event handler
        private static void HandleValidationEvent(object sender, ValidationEventArgs args)
        {
            // Any error or warning marks the file invalid; the message itself is discarded.
            XMLValid = false;
        }

        // Remove R/O attrib
        private static void RemoveFile(string file)
        {
            // Does nothing when the file is absent. Read-only is cleared first because File.Delete
            // fails on a read-only file.
            if (File.Exists(file))
            {
                FileInfo fi = new FileInfo(file);
                fi.Attributes &= ~FileAttributes.ReadOnly;
                fi.Attributes &= ~FileAttributes.Hidden;
                File.Delete(file);
            }
        }

        // Recursively delete subdirectories and delete files in the subdir first (for a small part)
        // This strange construct is necessary because the CF cards has an unremovable hidden folder "System Volume Information"
        public static void RecursiveDelete(string dir)
        {
            // With no subdirectories, only the files in dir are deleted. Each IOException is
            // ignored so one locked file does not stop the rest, while other exception types
            // propagate. The directory dir itself is never deleted here.
            string[] subdirs = Directory.GetDirectories(dir);
            if (subdirs.Length == 0)
            {
                string[] ffiles = Directory.GetFiles(dir);
                foreach (string file in ffiles)
                {
                    try
                    {
                        EnableFileAccess(file);
                        File.Delete(file);
                    }
                    catch (IOException)
                    {
                    }
                }
            }
            else
            {
                // For each subdirectory, the files of dir and of that subdirectory are deleted,
                // and then every subdirectory is recursed into. For example, with three
                // subdirectories each one is recursed into three times, and later passes find the
                // files already gone.
                for (int ctr = 0; ctr < subdirs.Length; ctr++)
                {
                    string[] fsubfiles = Directory.GetFiles(subdirs[ctr]);
                    string[] ffiles = Directory.GetFiles(dir);
                    foreach (string file in ffiles)
                    {
                        try
                        {
                          EnableFileAccess(file);
                          File.Delete(file);
                        }
                        catch (IOException)
                        {
                        }
                    }
                    foreach (string subfile in fsubfiles)
                    {
                        try
                        {
                          EnableFileAccess(subfile);
                          File.Delete(subfile);
                        }
                        catch (IOException)
                        {
                        }
                    }
                    foreach (string subdir in subdirs)
                    {
                        RecursiveDelete(subdir);
                    }
                }
                // Directories are removed only after the loops. Directory.Delete without recursion
                // fails on a directory that still has entries, and that IOException is ignored, so
                // such a directory is left in place.
                foreach (string subdir in subdirs)
                {
                    try
                    {
                      EnableDirAccess(subdir);
                      Directory.Delete(subdir);
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        // Some small utility functions to enable read/write access
        public static void EnableFileAccess(string FileName)
        {
            // Clears read-only and hidden so a following File.Delete can proceed; all other
            // attributes are kept.
            FileInfo fi = new FileInfo(FileName);
            fi.Attributes &= ~FileAttributes.ReadOnly;
            fi.Attributes &= ~FileAttributes.Hidden;
        }

        public static void EnableDirAccess(string DirName)
        {
            // Directory counterpart, called before Directory.Delete in RecursiveDelete.
            DirectoryInfo di = new DirectoryInfo(DirName);
            di.Attributes &= ~FileAttributes.ReadOnly;
            di.Attributes &= ~FileAttributes.Hidden;
        }
    }
}
