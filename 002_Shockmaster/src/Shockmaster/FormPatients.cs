/*
 * A patient list screen built on FormList. It draws current patients into seven row pictures and
 * archived patients into five, taking the names from the tables in XmlData. Touches on
 * Template_List are routed by coordinate bands: new, load and edit act in Mouse_Down, and delete
 * acts in Mouse_Up. Move_Left and Move_Right restore and archive patients. After each change,
 * UpdateArchiveList and UpdateList reread the XML data and recount the rows before handing over to
 * the base class. The selection is held as a row index (-1 for none), while UpdateList takes a
 * patient ID and converts it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Shockmaster.Datafiles;

namespace Shockmaster
{
    /// <summary>
    /// The patient list, sorted by last name: new, edit, load for a treatment, delete, archive,
    /// restore and delete from the archive.
    /// </summary>
    public class FormPatients : FormList
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Search_Box
            // 
            this.Search_Box.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            // 
            // FormPatients
            // 
            this.Name = "FormPatients";
            this.ResumeLayout(false);
        }

        public FormPatients()
        {
            InitializeComponent();
        }

        public void InitPatientsForm(FormMain FormMain)
        {
            // Both counts come from the tables already loaded in XmlData and are set before the
            // base initialisation runs.
            TotalListItems = XmlData.XMLPatientListFormData.Patient.Rows.Count;
            Arch_TotalListItems = XmlData.XMLArchivedPatients.Patient.Rows.Count;
            base.InitListForm(FormMain);
        }

        public override void DrawMenuItems(bool LoadOnly)
        {
            base.DrawMenuItems(LoadOnly);
            // Drawn after the base menu, so the cover and the title sit on top of what the base
            // drew into the same image.
            Graphics g = Graphics.FromImage(Template_List.Image);
            // Patients have no types, so the filter button is covered.
            g.DrawImage(Bitmaps.HideFilter, 560, 225);
            g.DrawString(XmlData.XMLSelectedStringRow.Patients_txt, Globals.Font_Size_3_Bold, Globals.BrushFormTitleTxt, 19, 7);
            g.Dispose();
        }

        private static string PatientName(Patients.PatientRow Patient)
        {
            return Patient.First_Name + " " + Patient.Last_Name;
        }

        public override void DrawList()
        {
            PictureBox[] Rows = { PicList1, PicList2, PicList3, PicList4, PicList5, PicList6, PicList7 };
            // Stops after seven rows or when the items run out. With TotalListItems 10 and
            // ScrollIndex 5, rows 0 to 4 are drawn and rows 5 and 6 are left as they were. With
            // SelItemIndex 7, row 2 is drawn as selected.
            for (int i = 0; (i < Rows.Length) && (TotalListItems - ScrollIndex > i); i++)
            {
                DrawListItem(Rows[i], PatientName(XmlData.XMLPatientListFormData.Patient[ScrollIndex + i]), SelItemIndex - ScrollIndex == i, 0, false);
            }
        }

        public override void DrawArchList()
        {
            PictureBox[] Rows = { Arch_PicList1, Arch_PicList2, Arch_PicList3, Arch_PicList4, Arch_PicList5 };
            // Same scheme as DrawList, but with five rows, the archive counters and the archive
            // flag set to true.
            for (int i = 0; (i < Rows.Length) && (Arch_TotalListItems - Arch_ScrollIndex > i); i++)
            {
                DrawListItem(Rows[i], PatientName(XmlData.XMLArchivedPatients.Patient[Arch_ScrollIndex + i]), Arch_SelItemIndex - Arch_ScrollIndex == i, 0, true);
            }
        }

        public override void UpdateList(int SelItemIndexID)
        {
            // Rereads the names and recounts, then turns the patient ID into its row index. An ID
            // of -1 clears the selection.
            XmlData.Read_Patient_Names();
            TotalListItems = XmlData.XMLPatientListFormData.Patient.Rows.Count;
            if (SelItemIndexID == -1) SelItemIndex = -1;
            else SelItemIndex = XmlData.XMLPatientListFormData.Patient.Rows.IndexOf(XmlData.XMLPatientListFormData.Patient.FindByID(SelItemIndexID));
            base.UpdateList(SelItemIndexID);
        }

        public override void UpdateArchiveList()
        {
            XmlData.Read_Archived_Patients();
            Arch_TotalListItems = XmlData.XMLArchivedPatients.Patient.Count;
            base.UpdateArchiveList();
        }

        public override void JumpToSearchString()
        {
            // Takes the first row, in table order, whose last or first name starts with the typed
            // text, ignoring case. An empty search box matches the first row, because StartsWith
            // with an empty string is true. If nothing matches, the selection and the list stay as
            // they were.
            foreach (Patients.PatientRow R in XmlData.XMLPatientListFormData.Patient.Rows)
            {
                if (R.Last_Name.StartsWith(Search_Box.Text, StringComparison.OrdinalIgnoreCase) || R.First_Name.StartsWith(Search_Box.Text, StringComparison.OrdinalIgnoreCase))
                {
                    SelItemIndex = XmlData.XMLPatientListFormData.Patient.Rows.IndexOf(R);
                    base.JumpToSearchString();
                    DrawList();
                    break;
                }
            }
        }

        public override void Mouse_Down(Object sender, MouseEventArgs e)
        {
            base.Mouse_Down(sender, e);
            // The strip right of x 625 holds the buttons in bands of y. New is 80 to 145 and opens
            // the keyboard with the next free ID (Max_Patient_ID + 1). Load is 220 to 285. Edit is
            // 300 to 360 and reads the patient's data before the keyboard opens. Delete, at 370 to
            // 430, is handled in Mouse_Up.
            if ((sender == Template_List) && (e.X > 625))
            {
                if ((e.Y > 80) && (e.Y < 145))
                {
                    SubFormKeyboard FormKeyboard = new SubFormKeyboard(this, SubFormKeyboard.Action.New, XmlData.Max_Patient_ID + 1);
                    FormKeyboard.Show();
                }
                if ((e.Y > 220) && (e.Y < 285) && (SelItemIndex >= 0))
                {
                    LoadPatient();
                }
                if ((e.Y > 300) && (e.Y < 360) && (SelItemIndex >= 0))
                {
                    int ID = XmlData.XMLPatientListFormData.Patient[SelItemIndex].ID;
                    XmlData.Read_Patient_Data(ID, false);
                    SubFormKeyboard FormKeyboard = new SubFormKeyboard(this, SubFormKeyboard.Action.Edit, ID);
                    FormKeyboard.Show();
                }
            }
            if ((sender == Move_Left) && (Arch_SelItemIndex != -1))
            {
                XmlData.Restore_Patient(XmlData.XMLArchivedPatients.Patient[Arch_SelItemIndex].ID);
                // After the restore, the patient with the highest ID is taken as the restored one,
                // and UpdateList selects it by that ID.
                int NewID = XmlData.Max_Patient_ID;
                // The archive selection is cleared before the archive list is reread, so the old
                // index cannot point at a shifted row.
                Arch_SelItemIndex = -1;
                UpdateArchiveList();
                UpdateList(NewID);
                Move_Left.Visible = false;
                Move_Right.Visible = true;
            }
            if ((sender == Move_Right) && (SelItemIndex != -1))
            {
                // The patient is written to the archive first and then removed from the list.
                // UpdateList(-1) leaves nothing selected.
                XmlData.Archive_Patient(XmlData.XMLPatientListFormData.Patient[SelItemIndex].ID);
                XmlData.Delete_Patient(XmlData.XMLPatientListFormData.Patient[SelItemIndex].ID);
                UpdateArchiveList();
                UpdateList(-1);
            }
            // The delete button on the archive template lies below y 385, between x 115 and 165.
            // It acts only after a Yes in the confirmation dialog, and the dialog is disposed
            // whatever the answer.
            if ((sender == Template_Archive) && (e.Y > 385) && (Arch_SelItemIndex != -1) && (e.X > 115) && (e.X < 165))
            {
                DialogBox FormDialogBox = new DialogBox(true, false, XmlData.XMLSelectedStringRow.Delete_txt, XmlData.XMLSelectedStringRow.DeletePatient_msg, PatientName(XmlData.XMLArchivedPatients.Patient[Arch_SelItemIndex]), true, false);
                if (FormDialogBox.ShowDialog() == DialogResult.Yes)
                {
                    XmlData.Delete_Archived_Patient(XmlData.XMLArchivedPatients.Patient[Arch_SelItemIndex].ID);
                    Arch_SelItemIndex = -1;
                    UpdateArchiveList();
                }
                FormDialogBox.Dispose();
            }
        }

        /// <summary>
        /// Delete acts on release, like the protocols list, and offers to archive the patient first.
        /// </summary>
        public override void Mouse_Up(Object sender, MouseEventArgs e)
        {
            base.Mouse_Up(sender, e);
            if ((sender == Template_List) && (e.X > 625) && (e.Y > 370) && (e.Y < 430) && (SelItemIndex != -1))
            {
                // The ID and the name are taken before any dialog opens. Deletion follows the
                // first Yes whether or not the patient is archived, and archiving happens only
                // after a second Yes.
                int TempID = XmlData.XMLPatientListFormData.Patient[SelItemIndex].ID;
                string Name = PatientName(XmlData.XMLPatientListFormData.Patient[SelItemIndex]);
                DialogBox FormDialogBox = new DialogBox(true, false, XmlData.XMLSelectedStringRow.Delete_txt, XmlData.XMLSelectedStringRow.DeletePatient_msg, Name, true, false);
                if (FormDialogBox.ShowDialog() == DialogResult.Yes)
                {
                    // The first dialog is disposed before the variable is reused. The Dispose
                    // after the block then disposes whichever dialog is current.
                    FormDialogBox.Dispose();
                    FormDialogBox = new DialogBox(true, false, XmlData.XMLSelectedStringRow.Archive_txt, XmlData.XMLSelectedStringRow.Archive_Pat_txt, Name, true, false);
                    if (FormDialogBox.ShowDialog() == DialogResult.Yes)
                    {
                        XmlData.Archive_Patient(TempID);
                        UpdateArchiveList();
                    }
                    XmlData.Delete_Patient(TempID);
                    UpdateList(-1);
                }
                FormDialogBox.Dispose();
            }
        }

        public override void PicList1_DoubleClick(object sender, EventArgs e) { DoubleClickLoad(0); }
        public override void PicList2_DoubleClick(object sender, EventArgs e) { DoubleClickLoad(1); }
        public override void PicList3_DoubleClick(object sender, EventArgs e) { DoubleClickLoad(2); }
        public override void PicList4_DoubleClick(object sender, EventArgs e) { DoubleClickLoad(3); }
        public override void PicList5_DoubleClick(object sender, EventArgs e) { DoubleClickLoad(4); }
        public override void PicList6_DoubleClick(object sender, EventArgs e) { DoubleClickLoad(5); }
        public override void PicList7_DoubleClick(object sender, EventArgs e) { DoubleClickLoad(6); }

        private void DoubleClickLoad(int Row)
        {
            // The row number only checks that the clicked row holds an item; the patient loaded is
            // the one at SelItemIndex. With TotalListItems 8, ScrollIndex 3 and Row 5, the test is
            // 8 > 8, so nothing loads.
            if (TotalListItems > ScrollIndex + Row)
            {
                LoadPatient();
            }
        }

        /// <summary>
        /// Reads the selected patient for the treatment and opens the choice of treatment. The ID
        /// is set after the read, because reloading the lists resets it.
        /// </summary>
        private void LoadPatient()
        {
            // The pending full-name box is hidden and its timer stopped, so it cannot appear over
            // the treatment choice.
            Comment.Hide();
            Comment_Delay.Enabled = false;
            int ID = XmlData.XMLPatientListFormData.Patient[SelItemIndex].ID;
            XmlData.Read_Patient_Data(ID, true);
            XmlData.XMLSelectedPatientID = ID;
            SubFormSelectIndicationForPatient FormSelect = new SubFormSelectIndicationForPatient(FormMain);
            FormSelect.Show();
        }
    }
}
