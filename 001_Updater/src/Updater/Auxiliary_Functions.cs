/*
 * Converts saved parameter, indication and patient XML files found under RootPath into the current
 * typed data-set formats and writes them under a Backup folder on USBPath. It also has helpers to
 * copy, count and delete folder trees. The version detectors search each file's raw text for tags,
 * and the converters switch on the number they return. FileCount and UpdateProgress are static and
 * shared, so GetFilesList sets the total that CopyDirectory's progress steps run against. Order
 * matters: Copy_DeviceCounter reads Backup\NonResettableParams.xml, which Clean_Backup deletes,
 * and Clean_Backup must run before the converters because a version-4 Params copy does not
 * overwrite an existing file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Updater.Datafiles.Params;
using Updater.Datafiles.Indications;
using Updater.Datafiles.Patients;

namespace Updater
{
    /// <summary>
    /// Holds the tree helpers and the backup converters. The two public fields are shared static
    /// state that every caller reads and writes, so overlapping operations would see each other's
    /// values.
    /// </summary>
    static class Auxiliary_Functions
    {
        /// <summary>
        /// Total number of files in a tree. GetFilesList sets it to the top folder's count and
        /// GetChildDetails adds each subfolder's; for example, 3 files at the top plus 2 and 4
        /// below gives 9.
        /// </summary>
        public static int FileCount = 0;
        /// <summary>
        /// When true, CopyDirectory moves the form's progress bar one step per copied file; when
        /// false the copy never touches the form.
        /// </summary>
        public static bool UpdateProgress = false;

        /// <summary>
        /// Copies depth-first: the files of the current folder first, then each subfolder into a
        /// folder of the same name under destination. FileInfo.CopyTo without the overwrite flag
        /// throws if a target file already exists, and that exception is not caught here, so it
        /// ends the whole copy.
        /// </summary>
        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo destination, Form1 Form)
        {
            if (!destination.Exists)
            {
                // Runs at every level, because the recursion passes a DirectoryInfo for a
                // subfolder that does not exist yet.
                destination.Create();
            }

            // Copy all files.
            FileInfo[] files = source.GetFiles();
            foreach (FileInfo file in files)
            {
                // The target path keeps the source file name inside the destination folder
                // currently being filled.
                file.CopyTo(Path.Combine(destination.FullName,file.Name));
                if (UpdateProgress)
                {
                    // The ProgressBar setter throws when Value would go past Maximum, and the
                    // empty catch keeps the copy running if the bar's range is smaller than the
                    // number of files. Refresh repaints the form so each step shows during the
                    // copy.
                    try { Form.progressBar.Value += 1; }
                    catch { };
                    Form.Refresh();
                }            
            }

            // Process subdirectories.
            DirectoryInfo[] dirs = source.GetDirectories();
            foreach (DirectoryInfo dir in dirs)
            {
                // Get destination directory.
                string destinationDir = Path.Combine(destination.FullName, dir.Name);

                // Call CopyDirectory() recursively.
                CopyDirectory(dir, new DirectoryInfo(destinationDir), Form);
            }
        }

        /// <summary>
        /// Entry point for counting. It assigns FileCount instead of adding to it, which resets any
        /// earlier total. It then walks the subfolders through GetChildDetails, which adds to the
        /// total, so it counts the same files that CopyDirectory copies from the same source.
        /// </summary>
        public static void GetFilesList(string strPath)
        {
            DirectoryInfo CurrentFolder = new DirectoryInfo(strPath);

            FileInfo[] thisFile = CurrentFolder.GetFiles();
            FileCount = thisFile.Length;

            foreach (DirectoryInfo d in CurrentFolder.GetDirectories())
            {
                GetChildDetails(d.FullName);
            }
        }

        /// <summary>
        /// Recursive worker that adds this folder's file count to FileCount. Called on its own, it
        /// adds to whatever total is already there instead of starting from zero.
        /// </summary>
        public static void GetChildDetails(string strPath)
        {
            DirectoryInfo CurrentFolder = new DirectoryInfo(strPath);

            FileInfo[] thisFile = CurrentFolder.GetFiles();
            FileCount += thisFile.Length;

            foreach (DirectoryInfo d in CurrentFolder.GetDirectories())
            {
                GetChildDetails(d.FullName);
            }
        }

        /// <summary>
        /// Clears the read-only and archive bits so File.Delete is not refused for a read-only
        /// file. All other attributes are left unchanged.
        /// </summary>
        public static void EnableFileAccess(string FileName)
        {
            FileInfo file = new FileInfo(FileName);
            file.Attributes &= ~FileAttributes.ReadOnly;
            file.Attributes &= ~FileAttributes.Archive;
        }

        /// <summary>
        /// Does for a folder what EnableFileAccess does for a file, and is used just before
        /// Directory.Delete.
        /// </summary>
        public static void EnableDirAccess(string DirName)
        {
            DirectoryInfo Dinfo = new DirectoryInfo(DirName);
            Dinfo.Attributes &= ~FileAttributes.ReadOnly;
            Dinfo.Attributes &= ~FileAttributes.Archive;
        }

        /// <summary>
        /// Empties the subfolders of dir and removes them, but leaves dir itself in place. Files go
        /// before their folders because Directory.Delete without the recursive flag fails on a
        /// folder that is not empty. IOExceptions from locked or in-use files are swallowed, so
        /// those files and the folders holding them stay without any error being reported.
        /// </summary>
        public static void RecursiveDelete(string dir)
        {
            string[] subs = Directory.GetDirectories(dir);
            for (int i = 0; i < subs.Length; i++)
            {
                string[] subfiles = Directory.GetFiles(subs[i]);
                string[] files = Directory.GetFiles(dir);
                foreach (string file in files)
                {
                    try
                    {
                        EnableFileAccess(file);
                        File.Delete(file);
                    }
                    catch (System.IO.IOException) { }
                }
                foreach (string file in subfiles)
                {
                    try
                    {
                        EnableFileAccess(file);
                        File.Delete(file);
                    }
                    catch (System.IO.IOException) { }
                }
                foreach (string directory in subs)
                {
                    // Descends first so each subfolder is emptied before the delete pass below
                    // tries to remove it.
                    RecursiveDelete(directory);
                }
            }
            // A subfolder that still holds a file that could not be deleted raises an IOException
            // on removal, and that exception is ignored.
            foreach (string directory in subs)
            {
                try
                {
                    // The read-only bit is cleared first, for the same reason as with files.
                    EnableDirAccess(directory);
                    Directory.Delete(directory);
                }
                catch (System.IO.IOException) { }
            }

        }

        /// <summary>
        /// Rebuilds the root NonResettableParams.xml from the built-in template and fills in its
        /// counters. DeviceCounter comes from the USBPath backup copy when it exists, and otherwise
        /// from the root Params.xml. CounterAtSWUpdate takes the root Params.xml DeviceCounter
        /// whenever that file exists. For example, a backup value of 1200 and a Params value of
        /// 1000 give DeviceCounter 1200 and CounterAtSWUpdate 1000; with neither file present, both
        /// keep their template values.
        /// </summary>
        public static void Copy_DeviceCounter(string RootPath, string USBPath)
        {
            Datafiles.Params._Params Params = new Updater.Datafiles.Params._Params();
            Datafiles.Params.NonResettableSoftwareParams NonRes_Params = new Updater.Datafiles.Params.NonResettableSoftwareParams();
            Datafiles.Params.NonResettableSoftwareParams Params_NEW = new Updater.Datafiles.Params.NonResettableSoftwareParams();

            // A missing file leaves the data set empty. The later branches test File.Exists again,
            // so Params[0] is only read when the file was loaded.
            if (File.Exists(RootPath + "\\Shockmaster500\\Datafiles\\Params.xml"))
                Params.ReadXml(RootPath + "\\Shockmaster500\\Datafiles\\Params.xml");
            
            if (File.Exists(USBPath + "\\Backup\\NonResettableParams.xml"))
                NonRes_Params.ReadXml(USBPath + "\\Backup\\NonResettableParams.xml");             
            
            // File.CreateText overwrites any existing file, so the root copy always starts from
            // the template text written character by character.
            using (StreamWriter writer = File.CreateText(RootPath + "\\Shockmaster500\\Datafiles\\NonResettableParams.xml"))
            {
                foreach (char letter in Updater.Properties.Resources.NonResettableParams_Template)
                {
                    writer.Write(letter);
                }
            }

            // Reading the template back gives a typed row at Params[0]. The template must contain
            // at least one Params row, or the assignments below throw.
            Params_NEW.ReadXml(RootPath + "\\Shockmaster500\\Datafiles\\NonResettableParams.xml");
            
            // The backup copy takes priority over the root Params.xml as the source of
            // DeviceCounter.
            if (File.Exists(USBPath + "\\Backup\\NonResettableParams.xml"))   // Copy DeviceCounter from Backup
                Params_NEW.Params[0].DeviceCounter = NonRes_Params.Params[0].DeviceCounter;
            else if (File.Exists(RootPath + "\\Shockmaster500\\Datafiles\\Params.xml"))   // Copy DeviceCounter from Params
                Params_NEW.Params[0].DeviceCounter = Params.Params[0].DeviceCounter;
           
            // This test is independent of the branch above, so with both files present
            // DeviceCounter comes from the backup while CounterAtSWUpdate comes from Params.xml.
            if (File.Exists(RootPath + "\\Shockmaster500\\Datafiles\\Params.xml"))
                Params_NEW.Params[0].CounterAtSWUpdate = Params.Params[0].DeviceCounter ;  // CounterAtSWUpdate = OldDeviceCounter

            // Overwrites the template file just written with the filled-in values.
            Params_NEW.WriteXml(RootPath + "\\Shockmaster500\\Datafiles\\NonResettableParams.xml");

            Params.Dispose();
            NonRes_Params.Dispose();
            Params_NEW.Dispose();            
        }

        /// <summary>
        /// Clears the backup area on USBPath before new backups are written. The Backup folder
        /// itself is kept. The two direct deletes remove the top-level parameter files in case
        /// RecursiveDelete left them in place.
        /// </summary>
        public static void Clean_Backup(string USBPath)
        {
            if (Directory.Exists(USBPath + "\\Backup")) // Backup Directory exist?
                RecursiveDelete(USBPath + "\\Backup");

            if (File.Exists(USBPath + "\\Backup\\Params.xml")) // Params Backup File Exist?
                File.Delete(USBPath + "\\Backup\\Params.xml");

            if (File.Exists(USBPath + "\\Backup\\NonResettableParams.xml")) // Params Backup File Exist?
                File.Delete(USBPath + "\\Backup\\NonResettableParams.xml");
        }

        /// <summary>
        /// Identifies the Params.xml layout by searching the raw text for tags rather than parsing
        /// the XML. The tests run in a fixed order. FileVersion means 4, before anything else is
        /// checked. Under Params, Min means 1; FadeInSpeed together with VersionNr means 3; neither
        /// Min nor FadeInSpeed means 2. FadeInSpeed without VersionNr, or no Params tag at all,
        /// falls through to -1, which the caller's switch ignores. Self-closing forms such as
        /// &lt;Min /&gt; count as present.
        /// </summary>
        public static Int32 GetParamsVersion(string XMLFile)
        {
            // The whole file is read into memory. A missing or unreadable file throws here, to the
            // caller.
            StreamReader fd = new StreamReader(XMLFile);
            String TEXT = fd.ReadToEnd();
            fd.Close();
            
            if (TEXT.IndexOf("<FileVersion>") >= 0 | TEXT.IndexOf("<FileVersion />") >= 0)
                return 4;
            else if (TEXT.IndexOf("<Params>") >= 0)
            {                
                // Trace: for a file with Params and FadeInSpeed but no Min, this test fails and
                // the next one succeeds, and the result is 3 only if VersionNr also appears.
                if (TEXT.IndexOf("<Min>") >= 0 | TEXT.IndexOf("<Min />") >= 0)
                    return 1;
                else if (TEXT.IndexOf("<FadeInSpeed>") >= 0)
                {
                    if (TEXT.IndexOf("<VersionNr>") >= 0)
                        return 3;
                }
                else
                    return 2;
            }
            return -1;
        }

        /// <summary>
        /// Uses the same tag search for indication files. FileVersion gives 5. A plural Indications
        /// tag means the single-file formats, 1 or 2, told apart by MusclePicPath. A singular
        /// Indication tag means 3 or 4, told apart by Triggerpoint. The singular tag with its
        /// closing bracket cannot match inside the plural one, so the two groups do not overlap.
        /// </summary>
        public static Int32 GetIndicationsVersion(string XMLFile)
        {
            StreamReader fd = new StreamReader(XMLFile);
            String TEXT = fd.ReadToEnd();
            fd.Close();

            if (TEXT.IndexOf("<FileVersion>") >= 0 | TEXT.IndexOf("<FileVersion />") >= 0)
                return 5;
            else if (TEXT.IndexOf("<Indications>") >= 0)
            {
                if (TEXT.IndexOf("<MusclePicPath>") >= 0 | TEXT.IndexOf("<MusclePicPath />") >= 0)
                    return 2;                
                return 1;
            }
            else if (TEXT.IndexOf("<Indication>") >= 0)
            {
                if (TEXT.IndexOf("<Triggerpoint>") >= 0 | TEXT.IndexOf("<Triggerpoint />") >= 0)
                    return 4;                
                return 3;
            } 
            return -1;
        }

        /// <summary>
        /// Tag search for patient files. FileVersion gives 4. Under a Patient tag, Country gives 3,
        /// Treadment gives 1, and anything else gives 2. Country is tested before Treadment, so a
        /// file containing both is version 3. Unlike the other two detectors, a read error here
        /// returns -1, but opening a missing file still throws from the StreamReader constructor.
        /// </summary>
        public static Int32 GetPatientsVersion(string XMLFile)
        {
            StreamReader fd = new StreamReader(XMLFile);
            String TEXT = "";

            // A read failure gives -1 so the file is skipped.
            try { TEXT = fd.ReadToEnd(); }
            catch { fd.Close(); return -1; }

            fd.Close();

            if (TEXT.IndexOf("<FileVersion>") >= 0 | TEXT.IndexOf("<FileVersion />") >= 0)
                return 4;
            else if (TEXT.IndexOf("<Patient>") >= 0)
            {
                if (TEXT.IndexOf("<Country>") >= 0 | TEXT.IndexOf("<Country />") >= 0)
                    return 3;
                else if (TEXT.IndexOf("<Treadment>") >= 0 | TEXT.IndexOf("<Treadment />") >= 0)
                    return 1;
                return 2;
            } 
            return -1;
        }

        /// <summary>
        /// Finds Params.xml in the newer data folder, or else in the older datafiles folder, and
        /// writes a current-format copy to Backup\Params.xml. Versions 1 to 3 are read with their
        /// own typed data set and re-added as one row of the current schema; version 4 is copied
        /// unchanged. Only Params[0] of an old file is carried over. Every branch swallows all
        /// exceptions, so an unreadable file or a missing Backup folder simply leaves no backup.
        /// </summary>
        public static void Convert_Backup_Params(string RootPath, string USBPath)
        {
            String Params_File = "";

            Updater.Datafiles.Params._Params Params_NEW = new Updater.Datafiles.Params._Params();           
            
            // The newer location wins if both files exist.
            if (File.Exists(RootPath + "\\Shockmaster500\\Datafiles\\Params.xml"))
                Params_File = RootPath + "\\Shockmaster500\\Datafiles\\Params.xml";    // Params.xml Path
            else if (File.Exists(RootPath + "\\datafiles\\Params.xml"))
                Params_File = RootPath + "\\datafiles\\Params.xml";     // Params.xml Path

            // An empty path means neither file was found, and nothing is written.
            if (Params_File != "")
            {
                switch (GetParamsVersion(Params_File))
                {
                    case 1: // VERSION 1
                        {
                            try
                            {
                                Updater.Datafiles.Params.Params_V1 Params_OLD = new Updater.Datafiles.Params.Params_V1();
                                Params_OLD.ReadXml(Params_File);
                                // Version 1 has no DeviceCounter field, so its three Total
                                // counters are summed to give the new device counter; for example,
                                // totals of 10, 20 and 5 give 35. The other counters are passed
                                // through Convert.ToInt32 as they were read.
                                Params_NEW.Params.AddParamsRow(Params_OLD.Params[0].LanguageID, Convert.ToInt32(Params_OLD.Params[0].HandpieceCounter1), Convert.ToInt32(Params_OLD.Params[0].HandpieceCounter2), Convert.ToInt32(Params_OLD.Params[0].VActorCounter), Convert.ToInt32(Params_OLD.Params[0].HandpieceCounter1Total) + Convert.ToInt32(Params_OLD.Params[0].HandpieceCounter2Total) + Convert.ToInt32(Params_OLD.Params[0].VActorCounterTotal), 5,4);
                                Params_NEW.WriteXml(USBPath + "\\Backup\\Params.xml");
                            }
                            catch { }
                        }
                    break;
                    case 2: // VERSION 2
                        {
                            try
                            {
                                Updater.Datafiles.Params.Params_V2 Params_OLD = new Updater.Datafiles.Params.Params_V2();
                                Params_OLD.ReadXml(Params_File);
                                // Versions 2 and 3 already have a DeviceCounter, which is copied
                                // directly. The trailing constants are the same as for version 1.
                                Params_NEW.Params.AddParamsRow(Params_OLD.Params[0].LanguageID, Convert.ToInt32(Params_OLD.Params[0].HandpieceCounter1), Convert.ToInt32(Params_OLD.Params[0].HandpieceCounter2), Convert.ToInt32(Params_OLD.Params[0].VactorCounter), Convert.ToInt32(Params_OLD.Params[0].DeviceCounter), 5,4);
                                Params_NEW.WriteXml(USBPath + "\\Backup\\Params.xml");
                            }
                            catch { }
                        }
                    break;
                    case 3: // VERSION 3
                        {
                            try
                            {
                                Updater.Datafiles.Params.Params_V3 Params_OLD = new Updater.Datafiles.Params.Params_V3();
                                Params_OLD.ReadXml(Params_File);
                                Params_NEW.Params.AddParamsRow(Params_OLD.Params[0].LanguageID, Convert.ToInt32(Params_OLD.Params[0].HandpieceCounter1), Convert.ToInt32(Params_OLD.Params[0].HandpieceCounter2), Convert.ToInt32(Params_OLD.Params[0].VactorCounter), Convert.ToInt32(Params_OLD.Params[0].DeviceCounter), 5,4);
                                Params_NEW.WriteXml(USBPath + "\\Backup\\Params.xml");
                            }
                            catch { }
                        }
                    break;
                    case 4: // VERSION 4
                        {
                            // Already in the current format, so the file is copied as is.
                            // File.Copy does not overwrite, so a stale backup file makes this copy
                            // fail silently unless the backup was cleared beforehand.
                            try { File.Copy(Params_File, USBPath + "\\Backup\\Params.xml"); } 
                            catch { }
                        }
                    break;
                }
            }
        }

        /// <summary>
        /// Turns custom indications into one file per indication under Backup\Indications, named
        /// Custom_Indication_ followed by the ID, with IDs counting up from 100. A single old-style
        /// Custom_Indications.xml in versions 1 to 3 is split row by row. A folder of
        /// per-indication files is converted if it is version 4, or copied if it is already version
        /// 5. Sequence and picture IDs keep rising across all indications, so no two output files
        /// share those IDs.
        /// </summary>
        public static void Convert_Backup_Indications(string RootPath, string USBPath)
        {            
            String Indications_File = "";
            Boolean MultipleFiles = false;

            // CreateDirectory also creates Backup if it is missing, and does nothing if the folder
            // already exists.
            Directory.CreateDirectory(USBPath + "\\Backup\\Indications\\");     // Create DIR Structur           

            // Lookup order: the single file in the newer folder, then the per-file folder, then
            // the older datafiles folder. The chain stops at the first location that exists, so an
            // existing but empty Indications folder means the older datafiles file is never
            // checked.
            if (File.Exists(RootPath + "\\Shockmaster500\\Datafiles\\Custom_Indications.xml"))
                Indications_File = RootPath + "\\Shockmaster500\\Datafiles\\Custom_Indications.xml";    // Indications.xml Path
            else if (Directory.Exists((RootPath + "\\Shockmaster500\\Datafiles\\Indications\\")))
            {
                if (Directory.GetFiles(RootPath + "\\Shockmaster500\\Datafiles\\Indications\\", "Custom_Indication_*.xml").Length != 0)
                    MultipleFiles = true;
            }
            else if (File.Exists(RootPath + "\\datafiles\\Custom_Indications.xml"))
                Indications_File = RootPath + "\\datafiles\\Custom_Indications.xml";    // Indications.xml Path
            
            // For example, three old rows become Custom_Indication_100.xml, _101.xml and _102.xml,
            // with sequence IDs 0, 1 and 2.
            Int32 IDCounter = 100;
            Int32 SequenceIDCounter = 0;
            Int32 TreatmentPicIDCounter = 0;
         
            if (Indications_File != "")
            {
                // Only versions 1 to 3 are handled for the single file; any other result writes
                // nothing.
                switch (GetIndicationsVersion(Indications_File))
                {
                    case 1:
                    case 2: // VERSION 1/2                         
                        {
                            try
                            {
                                // Read into an untyped DataSet, and each column is looked up by
                                // name.
                                DataSet Indication_Data = new DataSet();
                                Datafiles.Indications.Indications Indic = new Datafiles.Indications.Indications();

                                Indication_Data.ReadXml(Indications_File);
         
                                // Versions 1 and 2 keep their rows in a table named Indications.
                                // The version-3 branch below reads a table named Indication and is
                                // otherwise the same.
                                foreach (DataRow Ind in Indication_Data.Tables["Indications"].Rows)
                                {
                                    // The typed set is emptied after each file, so Indication[0]
                                    // is always the row just added, and the new sequence links to
                                    // it. Each old row becomes one indication with a single
                                    // sequence built from its phase-1 pressure, shocks and
                                    // frequency; the other arguments are fixed values.
                                    Indic.Indication.AddIndicationRow(((String)Ind["Name"]), "", ((String)Ind["Remarks"]), 3, false, 5).ID = IDCounter;
                                    // Convert.ToInt16 throws on non-numeric text or on values
                                    // outside -32768 to 32767. The catch then ends the whole loop,
                                    // but files already written stay in place.
                                    Indic.Sequence.AddSequenceRow(Indic.Indication[0], "Seq. 1", "", 1, 0, 0, 0, 0, Convert.ToInt16(Ind["PressurePh1"]), Convert.ToInt16(Ind["ShocksPh1"]), Convert.ToInt16(Ind["FrequencyPh1"]), 50, 9999, 35).ID = SequenceIDCounter;
                                    SequenceIDCounter++;
                                    Indic.AcceptChanges();
                                    Indic.WriteXml(USBPath + "\\Backup\\Indications\\Custom_Indication_" + IDCounter + ".xml");                                                                                
                                    // Clear followed by AcceptChanges empties the set, so the next
                                    // indication again sits at index 0.
                                    Indic.Clear(); Indic.AcceptChanges();
                                    IDCounter++;
                                }                                
                            }
                            catch { }
                        }
                        break;
                    case 3: // VERSION 3            
                        {
                            try
                            {
                                DataSet Indication_Data = new DataSet();
                                Datafiles.Indications.Indications Indic = new Datafiles.Indications.Indications();

                                Indication_Data.ReadXml(Indications_File);

                                // Same conversion as for versions 1 and 2; only the name of the
                                // source table differs.
                                foreach (DataRow Ind in Indication_Data.Tables["Indication"].Rows)
                                {
                                    Indic.Indication.AddIndicationRow(((String)Ind["Name"]), "", ((String)Ind["Remarks"]), 3, false, 5).ID = IDCounter;
                                    Indic.Sequence.AddSequenceRow(Indic.Indication[0], "Seq. 1", "", 1, 0, 0, 0, 0, Convert.ToInt16(Ind["PressurePh1"]), Convert.ToInt16(Ind["ShocksPh1"]), Convert.ToInt16(Ind["FrequencyPh1"]), 50, 9999, 35).ID = SequenceIDCounter;
                                    SequenceIDCounter++;
                                    Indic.AcceptChanges();
                                    Indic.WriteXml(USBPath + "\\Backup\\Indications\\Custom_Indication_" + IDCounter + ".xml");
                                    Indic.Clear(); Indic.AcceptChanges();
                                    IDCounter++;
                                }
                            }
                            catch { }
                        }
                        break;

                }
            }            
            else if (MultipleFiles)
            {
                // Each per-indication file is detected on its own, so one folder may mix versions
                // 4 and 5; files of any other version are skipped. IDCounter continues from 100,
                // so converted version-4 files get new numbers, while version-5 files keep their
                // names.
                foreach (string file in Directory.GetFiles(RootPath + "\\Shockmaster500\\Datafiles\\Indications\\", "Custom_Indication_*.xml"))
                {
                    switch (GetIndicationsVersion(file)) // Look for correct version
                    {
                        case 4: // VERSION 4
                        {    
                            // A failure abandons the rest of this one file. Output files already
                            // written stay, and the next file in the folder is still processed.
                            try // Convert to VERSION 5
                            {
                                Datafiles.Indications.Indications_V4 Indic_OLD = new Datafiles.Indications.Indications_V4();
                                Datafiles.Indications.Indications Indic_NEW = new Datafiles.Indications.Indications();

                                Indic_OLD.ReadXml(file);

                                // A version-4 file may hold several indications, and each one
                                // becomes its own output file.
                                foreach (Indications_V4.IndicationRow Indication in Indic_OLD.Indication)
                                {
                                    Indic_NEW.Indication.AddIndicationRow(Indication.Name, Indication.MusclePicPath, Indication.Remarks, 3, false, 5).ID = IDCounter;                                    
                                    // Sequences are looked up again through FindByID on every
                                    // pass. Because the new set is cleared per indication,
                                    // SequenceCounter is also the index of the matching new
                                    // sequence row, and the picture rows below depend on that.
                                    for (int SequenceCounter = 0; SequenceCounter < Indic_OLD.Indication.FindByID(Indication.ID).GetSequenceRows().Length; SequenceCounter++)
                                    {
                                        Indications_V4.SequenceRow Sequence = Indic_OLD.Indication.FindByID(Indication.ID).GetSequenceRows()[SequenceCounter];
                                        // Carries all the minimum, default and maximum settings
                                        // across, and links the sequence to Indication[0], the
                                        // only indication in the new set.
                                        Indic_NEW.Sequence.AddSequenceRow(Indic_NEW.Indication[0], Sequence.Name, Sequence.Info, Sequence.Applicator1, Sequence.Applicator2, Sequence.Pressure_Min, Sequence.Shocks_Min, Sequence.Frequency_Min, Sequence.Pressure_Default, Sequence.Shocks_Default, Sequence.Frequency_Default, Sequence.Pressure_Max, Sequence.Shocks_Max, Sequence.Frequency_Max).ID = SequenceIDCounter;
                                        for (int TreatmentPicCounter = 0; TreatmentPicCounter < Sequence.GetTreatmentPicRows().Length; TreatmentPicCounter++)   // Count each TreatmentPic of a Sequence
                                        {
                                            // Picture IDs come from a counter that is never reset
                                            // in this method; for example, two sequences with 2
                                            // and 3 pictures get IDs 0 to 1 and 2 to 4.
                                            Indic_NEW.TreatmentPic.AddTreatmentPicRow(TreatmentPicIDCounter, Indic_NEW.Sequence[SequenceCounter], Sequence.GetTreatmentPicRows()[TreatmentPicCounter].TreatmentPicPath);
                                            TreatmentPicIDCounter++;
                                        }                                        
                                        SequenceIDCounter++;
                                    }

                                    Indic_NEW.AcceptChanges();
                                    Indic_NEW.WriteXml(USBPath + "\\Backup\\Indications\\Custom_Indication_" + IDCounter + ".xml");
                                    Indic_NEW.Clear(); Indic_NEW.AcceptChanges();
                                    IDCounter++;
                                }
                                
                            }
                            catch {}                                                   
                        }
                        break;

                        case 5: // VERSION 5
                        {
                            try 
                            {
                                // Directory.GetFiles returns paths built from the folder string it
                                // was given, so removing that prefix leaves the bare file name.
                                String Filename = file.Substring((RootPath + "\\Shockmaster500\\Datafiles\\Indications\\").Length);
                                // Copied unchanged. If the target already exists, File.Copy throws
                                // and this file is skipped.
                                File.Copy(file, USBPath + "\\Backup\\Indications\\" + Filename); 
                            }
                            catch { }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one current-format file per patient, named Patient_ followed by the ID. Active
        /// patients go under Backup\Patients first, then archived patients under
        /// Backup\Patients\Archive. A single Patients.xml is converted only if it is version 1.
        /// Per-patient folders are converted from versions 2 and 3, and copied if they are version
        /// 4. The conversions of versions 1 to 3 have no try block, so a read or conversion error
        /// propagates to the caller and stops the rest of the backup.
        /// </summary>
        public static void Convert_Backup_Patients(string RootPath, string USBPath) 
        {
            String Patients_File = "";
            Boolean MultipleFiles = false;
            String Searchstring = "";

            Directory.CreateDirectory(USBPath + "\\Backup\\Patients\\");     // Create DIR Structur           

            if (File.Exists(RootPath + "\\Shockmaster500\\Datafiles\\Patients.xml"))
                Patients_File = RootPath + "\\Shockmaster500\\Datafiles\\Patients.xml";    // Patients.xml Path
            else if (Directory.Exists((RootPath + "\\Shockmaster500\\Datafiles\\Patients\\")))
            {                
                // Patient_*.xml files take priority. Patients_*.xml is used only when none of the
                // former exist, so the two patterns are never mixed in one pass.
                if (Directory.GetFiles(RootPath + "\\Shockmaster500\\Datafiles\\Patients\\", "Patient_*.xml").Length != 0)
                {
                    MultipleFiles = true;
                    Searchstring = "Patient_*.xml";
                }
                else if (Directory.GetFiles(RootPath + "\\Shockmaster500\\Datafiles\\Patients\\", "Patients_*.xml").Length != 0)
                {
                    MultipleFiles = true;
                    Searchstring = "Patients_*.xml";
                }
            }
            else if (File.Exists(RootPath + "\\datafiles\\Patients.xml"))
                Patients_File = RootPath + "\\datafiles\\Patients.xml";    // Patients.xml Path            

            // IDs start at 0 and rise across every patient in this pass; for example, two patients
            // with 3 treatments and 1 treatment get treatment IDs 0 to 2 and 3.
            Int32 PatientIDCounter = 0;
            Int32 TreatmentIDCounter = 0;
            Int32 SequenceIDCounter = 0;
            Int32 TreatmentPicCounter = 0;

            if (Patients_File != "")
            {
                // Only version 1 is converted from a single file; any other result writes nothing
                // for active patients.
                if (GetPatientsVersion(Patients_File) == 1)
                {
                    {
                        Datafiles.Patients.Patients_V1 Patient_OLD = new Datafiles.Patients.Patients_V1();
                        Datafiles.Patients.Patients Patient_NEW = new Datafiles.Patients.Patients();
                        Patient_OLD.ReadXml(Patients_File);       
                    
                        foreach (Patients_V1.PatientRow Patient in Patient_OLD.Patient)
                        {                                         
                            // Fields that the old schema lacks are filled with empty strings, and
                            // the old single name goes into the first-name position.
                            Patient_NEW.Patient.AddPatientRow(Patient.Name, "", Patient.BirthDay, Patient.Tel, Patient.Address, "", "", "", "", Patient.Remarks, "", 4).ID = PatientIDCounter;
                            // Patient_NEW is cleared after each patient, so Patient[0] is the
                            // current patient and TreatmentCounter indexes its new treatments.
                            for (int TreatmentCounter = 0; TreatmentCounter < Patient_OLD.Patient.FindByID(Patient.ID).GetTreadmentRows().Length; TreatmentCounter++) 
                            { 
                                Patients_V1.TreadmentRow Treatment = Patient_OLD.Patient.FindByID(Patient.ID).GetTreadmentRows()[TreatmentCounter];
                                Patient_NEW.Treatment.AddTreatmentRow(Patient_NEW.Patient[0], Treatment.Name, Treatment.Date, "", Treatment.Vas, false).ID = TreatmentIDCounter;
                                // Builds one sequence per treatment from the treatment's own Bar,
                                // Shocks and Freq values, with the final flag set to true.
                                Patient_NEW.Sequence.AddSequenceRow(Patient_NEW.Patient[0].GetTreatmentRows()[TreatmentCounter], "Seq. 1", 0, Treatment.Bar, Treatment.Shocks, Treatment.Freq, true).ID = SequenceIDCounter;     // Create Sequence and link to treatment for later use
                                SequenceIDCounter ++;
                                TreatmentIDCounter ++;     
                            }  
                            Patient_NEW.AcceptChanges();
                            Patient_NEW.WriteXml(USBPath + "\\Backup\\Patients\\Patient_" + PatientIDCounter + ".xml");                                                                                
                            Patient_NEW.Clear(); Patient_NEW.AcceptChanges();
                            PatientIDCounter ++;
                        }                                
                    }
                }
            }
            else if (MultipleFiles)
            {
                // Each matching file is detected on its own. Files that come back as version 1 or
                // -1 are skipped in this folder.
                foreach (string file in Directory.GetFiles(RootPath + "\\Shockmaster500\\Datafiles\\Patients\\", Searchstring))
                {
                    switch (GetPatientsVersion(file)) // Look for correct version
                    {
                        // Same mapping as for version 1; only the old row type names differ.
                        case 2:             // VERSION 2
                                // Convert to VERSION 4
                                {
                                    Datafiles.Patients.Patients_V2 Patient_OLD = new Datafiles.Patients.Patients_V2();
                                    Datafiles.Patients.Patients Patient_NEW = new  Datafiles.Patients.Patients();
                                    Patient_OLD.ReadXml(file);
                                   
                                    foreach (Patients_V2.PatientRow Patient in Patient_OLD.Patient)
                                    {
                                        Patient_NEW.Patient.AddPatientRow(Patient.Name, "", Patient.BirthDay, Patient.Tel, Patient.Address, "", "", "", "", Patient.Remarks, "", 4).ID = PatientIDCounter;
                                        for (int TreatmentCounter = 0; TreatmentCounter < Patient_OLD.Patient.FindByID(Patient.ID).GetTreatmentRows().Length; TreatmentCounter++)
                                        {
                                            Patients_V2.TreatmentRow Treatment = Patient_OLD.Patient.FindByID(Patient.ID).GetTreatmentRows()[TreatmentCounter];
                                            Patient_NEW.Treatment.AddTreatmentRow(Patient_NEW.Patient[0], Treatment.Name, Treatment.Date, "", Treatment.Vas, false).ID = TreatmentIDCounter;
                                            Patient_NEW.Sequence.AddSequenceRow(Patient_NEW.Patient[0].GetTreatmentRows()[TreatmentCounter], "Seq. 1", 0, Treatment.Bar, Treatment.Shocks, Treatment.Freq, true).ID = SequenceIDCounter;     // Create Sequence and link to treatment for later use
                                            SequenceIDCounter++;
                                            TreatmentIDCounter++;
                                        }
                                        Patient_NEW.AcceptChanges();
                                        Patient_NEW.WriteXml(USBPath + "\\Backup\\Patients\\Patient_" + PatientIDCounter + ".xml");
                                        Patient_NEW.Clear(); Patient_NEW.AcceptChanges();
                                        PatientIDCounter++;
                                    }     
                                }
                        break;

                        case 3:  // VERSION 3
                        {
                                // Convert to VERSION 4
                                {
                                    Datafiles.Patients.Patients_V3 Patient_OLD = new Datafiles.Patients.Patients_V3();
                                    Datafiles.Patients.Patients Patient_NEW = new Datafiles.Patients.Patients();
                                    Patient_OLD.ReadXml(file);

                                    foreach (Patients_V3.PatientRow Patient in Patient_OLD.Patient)
                                    {
                                        // Version 3 already has separate name and address fields,
                                        // so all of them are carried across.
                                        Patient_NEW.Patient.AddPatientRow(Patient.First_Name, Patient.Last_Name, Patient.BirthDay, Patient.Tel, Patient.Street, Patient.Number, Patient.Town, Patient.Postcode, Patient.Country, Patient.Remarks, Patient.Other, 4).ID = PatientIDCounter;
                                        for (int TreatmentCounter = 0; TreatmentCounter < Patient_OLD.Patient.FindByID(Patient.ID).GetTreatmentRows().Length; TreatmentCounter++)
                                        {
                                            Patients_V3.TreatmentRow Treatment = Patient_OLD.Patient.FindByID(Patient.ID).GetTreatmentRows()[TreatmentCounter];
                                            // The muscle picture path and free mode come from the
                                            // old treatment instead of the defaults used for older
                                            // versions.
                                            Patient_NEW.Treatment.AddTreatmentRow(Patient_NEW.Patient[0], Treatment.Name, Treatment.Date, Treatment.MusclePicPath, Treatment.Vas, Treatment.Free_Mode).ID = TreatmentIDCounter;                                         
                                            for (int SequenceCounter = 0; SequenceCounter < Patient_OLD.Patient.FindByID(Patient.ID).GetTreatmentRows()[TreatmentCounter].GetSequenceRows().Length; SequenceCounter++)
                                            {
                                                Patients_V3.SequenceRow Sequence = Patient_OLD.Patient.FindByID(Patient.ID).GetTreatmentRows()[TreatmentCounter].GetSequenceRows()[SequenceCounter];
                                                Patient_NEW.Sequence.AddSequenceRow(Patient_NEW.Patient[0].GetTreatmentRows()[TreatmentCounter], Sequence.Name, Sequence.Applicator, Sequence.Pressure, Sequence.Shocks, Sequence.Frequency, Sequence.Finished).ID = SequenceIDCounter;     // Create Sequence and link to treatment for later use                                                
                                                for (int PicCounter = 0; PicCounter < Patient_OLD.Patient.FindByID(Patient.ID).GetTreatmentRows()[TreatmentCounter].GetSequenceRows()[SequenceCounter].GetTreatmentPicRows().Length ; PicCounter++)   // Count each TreatmentPic of a Sequence
                                                {
                                                    // FindByID(SequenceIDCounter) finds the sequence
                                                    // added just above, because the counter only
                                                    // increases after that sequence's pictures are
                                                    // linked. Picture IDs keep rising across all
                                                    // patients in the pass.
                                                    Patient_NEW.TreatmentPic.AddTreatmentPicRow(TreatmentPicCounter, Patient_NEW.Sequence.FindByID(SequenceIDCounter), Sequence.GetTreatmentPicRows()[PicCounter].TreatmentPicPath); // Create TreatmentPic and link to Sequence                                                    
                                                    TreatmentPicCounter++;
                                                }                                
                                                SequenceIDCounter++;
                                            }
                                            TreatmentIDCounter++;                                            
                                        }
                                        Patient_NEW.AcceptChanges();
                                        Patient_NEW.WriteXml(USBPath + "\\Backup\\Patients\\Patient_" + PatientIDCounter + ".xml");
                                        Patient_NEW.Clear(); Patient_NEW.AcceptChanges();
                                        PatientIDCounter++;
                                    }                             
                                }
                        }
                        break;

                        case 4:
                            try
                            {
                                // Already in the current format, so the file is copied under its
                                // own name. Any copy error, including an existing target, skips
                                // the file.
                                String Filename = file.Substring((RootPath + "\\Shockmaster500\\Datafiles\\Patients\\").Length);
                                File.Copy(file, USBPath + "\\Backup\\Patients\\" + Filename);
                            }
                            catch { }
                        break;
                    }
                }
            }

            /*********** Import patient archive ************/
            Directory.CreateDirectory(USBPath + "\\Backup\\Patients\\Archive");     // Create DIR Structur           

            // The archive pass reuses the same variables. Resetting them stops a path or flag from
            // the active-patient pass from carrying over.
            Patients_File = "";
            MultipleFiles = false;

            // Same lookup order as above, one level down in the Archive folders. An existing but
            // empty Patients\Archive folder again stops the search before the older datafiles
            // location is checked.
            if (File.Exists(RootPath + "\\Shockmaster500\\Datafiles\\Archive\\Patients.xml"))
                Patients_File = RootPath + "\\Shockmaster500\\Datafiles\\Archive\\Patients.xml";    // Patients.xml Path
            else if (Directory.Exists((RootPath + "\\Shockmaster500\\Datafiles\\Patients\\Archive\\")))
            {
                if (Directory.GetFiles(RootPath + "\\Shockmaster500\\Datafiles\\Patients\\Archive\\", "Patient_*.xml").Length != 0)
                {
                    MultipleFiles = true;
                    Searchstring = "Patient_*.xml";
                }
                else if (Directory.GetFiles(RootPath + "\\Shockmaster500\\Datafiles\\Patients\\Archive\\", "Patients_*.xml").Length != 0)
                {
                    MultipleFiles = true;
                    Searchstring = "Patients_*.xml";
                }
            }
            else if (File.Exists(RootPath + "\\datafiles\\Archive\\Patients.xml"))
                Patients_File = RootPath + "\\datafiles\\Archive\\Patients.xml";    // Patients.xml Path            

            // The counters restart at 0 because archived patients go to a separate folder, so
            // Patient_0.xml can exist both in Backup\Patients and in its Archive subfolder.
            PatientIDCounter = 0;
            TreatmentIDCounter = 0;
            SequenceIDCounter = 0;
            TreatmentPicCounter = 0;

            if (Patients_File != "")
            {
                // From here the logic mirrors the active-patient pass, writing into the Archive
                // subfolder of the backup instead.
                if (GetPatientsVersion(Patients_File) == 1)
                {
                    {
                        Datafiles.Patients.Patients_V1 Patient_OLD = new Datafiles.Patients.Patients_V1();
                        Datafiles.Patients.Patients Patient_NEW = new Datafiles.Patients.Patients();
                        Patient_OLD.ReadXml(Patients_File);

                        foreach (Patients_V1.PatientRow Patient in Patient_OLD.Patient)
                        {
                            Patient_NEW.Patient.AddPatientRow(Patient.Name, "", Patient.BirthDay, Patient.Tel, Patient.Address, "", "", "", "", Patient.Remarks, "", 4).ID = PatientIDCounter;
                            for (int TreatmentCounter = 0; TreatmentCounter < Patient_OLD.Patient.FindByID(Patient.ID).GetTreadmentRows().Length; TreatmentCounter++)
                            {
                                Patients_V1.TreadmentRow Treatment = Patient_OLD.Patient.FindByID(Patient.ID).GetTreadmentRows()[TreatmentCounter];
                                Patient_NEW.Treatment.AddTreatmentRow(Patient_NEW.Patient[0], Treatment.Name, Treatment.Date, "", Treatment.Vas, false).ID = TreatmentIDCounter;
                                Patient_NEW.Sequence.AddSequenceRow(Patient_NEW.Patient[0].GetTreatmentRows()[TreatmentCounter], "Seq. 1", 0, Treatment.Bar, Treatment.Shocks, Treatment.Freq, true).ID = SequenceIDCounter;     // Create Sequence and link to treatment for later use
                                SequenceIDCounter++;
                                TreatmentIDCounter++;
                            }
                            Patient_NEW.AcceptChanges();
                            Patient_NEW.WriteXml(USBPath + "\\Backup\\Patients\\Archive\\Patient_" + PatientIDCounter + ".xml");
                            Patient_NEW.Clear(); Patient_NEW.AcceptChanges();
                            PatientIDCounter++;
                        }
                    }
                }
            }
            else if (MultipleFiles)
            {
                // Whenever MultipleFiles is true, Searchstring was set during this pass, so the
                // pattern belongs to this folder's files.
                foreach (string file in Directory.GetFiles(RootPath + "\\Shockmaster500\\Datafiles\\Patients\\Archive\\", Searchstring))
                {
                    switch (GetPatientsVersion(file)) // Look for correct version
                    {
                        case 2:             // VERSION 2
                            // Convert to VERSION 4
                            {
                                Datafiles.Patients.Patients_V2 Patient_OLD = new Datafiles.Patients.Patients_V2();
                                Datafiles.Patients.Patients Patient_NEW = new Datafiles.Patients.Patients();
                                Patient_OLD.ReadXml(file);

                                foreach (Patients_V2.PatientRow Patient in Patient_OLD.Patient)
                                {
                                    Patient_NEW.Patient.AddPatientRow(Patient.Name, "", Patient.BirthDay, Patient.Tel, Patient.Address, "", "", "", "", Patient.Remarks, "", 4).ID = PatientIDCounter;
                                    for (int TreatmentCounter = 0; TreatmentCounter < Patient_OLD.Patient.FindByID(Patient.ID).GetTreatmentRows().Length; TreatmentCounter++)
                                    {
                                        Patients_V2.TreatmentRow Treatment = Patient_OLD.Patient.FindByID(Patient.ID).GetTreatmentRows()[TreatmentCounter];
                                        Patient_NEW.Treatment.AddTreatmentRow(Patient_NEW.Patient[0], Treatment.Name, Treatment.Date, "", Treatment.Vas, false).ID = TreatmentIDCounter;
                                        Patient_NEW.Sequence.AddSequenceRow(Patient_NEW.Patient[0].GetTreatmentRows()[TreatmentCounter], "Seq. 1", 0, Treatment.Bar, Treatment.Shocks, Treatment.Freq, true).ID = SequenceIDCounter;     // Create Sequence and link to treatment for later use
                                        SequenceIDCounter++;
                                        TreatmentIDCounter++;
                                    }
                                    Patient_NEW.AcceptChanges();
                                    Patient_NEW.WriteXml(USBPath + "\\Backup\\Patients\\Archive\\Patient_" + PatientIDCounter + ".xml");
                                    Patient_NEW.Clear(); Patient_NEW.AcceptChanges();
                                    PatientIDCounter++;
                                }
                            }
                            break;

                        case 3:  // VERSION 3
                            {
                                // Convert to VERSION 4
                                {
                                    Datafiles.Patients.Patients_V3 Patient_OLD = new Datafiles.Patients.Patients_V3();
                                    Datafiles.Patients.Patients Patient_NEW = new Datafiles.Patients.Patients();
                                    Patient_OLD.ReadXml(file);

                                    foreach (Patients_V3.PatientRow Patient in Patient_OLD.Patient)
                                    {
                                        Patient_NEW.Patient.AddPatientRow(Patient.First_Name, Patient.Last_Name, Patient.BirthDay, Patient.Tel, Patient.Street, Patient.Number, Patient.Town, Patient.Postcode, Patient.Country, Patient.Remarks, Patient.Other, 4).ID = PatientIDCounter;
                                        for (int TreatmentCounter = 0; TreatmentCounter < Patient_OLD.Patient.FindByID(Patient.ID).GetTreatmentRows().Length; TreatmentCounter++)
                                        {
                                            Patients_V3.TreatmentRow Treatment = Patient_OLD.Patient.FindByID(Patient.ID).GetTreatmentRows()[TreatmentCounter];
                                            Patient_NEW.Treatment.AddTreatmentRow(Patient_NEW.Patient[0], Treatment.Name, Treatment.Date, Treatment.MusclePicPath, Treatment.Vas, Treatment.Free_Mode).ID = TreatmentIDCounter;
                                            for (int SequenceCounter = 0; SequenceCounter < Patient_OLD.Patient.FindByID(Patient.ID).GetTreatmentRows()[TreatmentCounter].GetSequenceRows().Length; SequenceCounter++)
                                            {
                                                Patients_V3.SequenceRow Sequence = Patient_OLD.Patient.FindByID(Patient.ID).GetTreatmentRows()[TreatmentCounter].GetSequenceRows()[SequenceCounter];
                                                Patient_NEW.Sequence.AddSequenceRow(Patient_NEW.Patient[0].GetTreatmentRows()[TreatmentCounter], Sequence.Name, Sequence.Applicator, Sequence.Pressure, Sequence.Shocks, Sequence.Frequency, Sequence.Finished).ID = SequenceIDCounter;     // Create Sequence and link to treatment for later use                                                
                                                for (int PicCounter = 0; PicCounter < Patient_OLD.Patient.FindByID(Patient.ID).GetTreatmentRows()[TreatmentCounter].GetSequenceRows()[SequenceCounter].GetTreatmentPicRows().Length; PicCounter++)   // Count each TreatmentPic of a Sequence
                                                {
                                                    Patient_NEW.TreatmentPic.AddTreatmentPicRow(TreatmentPicCounter, Patient_NEW.Sequence.FindByID(SequenceIDCounter), Sequence.GetTreatmentPicRows()[PicCounter].TreatmentPicPath); // Create TreatmentPic and link to Sequence                                                    
                                                    TreatmentPicCounter++;
                                                }
                                                SequenceIDCounter++;
                                            }
                                            TreatmentIDCounter++;
                                        }
                                        Patient_NEW.AcceptChanges();
                                        Patient_NEW.WriteXml(USBPath + "\\Backup\\Patients\\Archive\\Patient_" + PatientIDCounter + ".xml");
                                        Patient_NEW.Clear(); Patient_NEW.AcceptChanges();
                                        PatientIDCounter++;
                                    }
                                }
                            }
                            break;

                        case 4:
                            try
                            {
                                // The prefix removed here includes Archive, matching the folder
                                // that the file list came from.
                                String Filename = file.Substring((RootPath + "\\Shockmaster500\\Datafiles\\Patients\\Archive\\").Length);
                                File.Copy(file, USBPath + "\\Backup\\Patients\\Archive\\" + Filename);
                            }
                            catch { }
                            break;

                    }
                }
            }

        }
    }

}
