/*
 * Shows the merged indication list and the archived indication list on a FormList base, drawing up
 * to seven visible rows and five archive rows from XmlData views at the current scroll offsets.
 * Mouse handlers hit-test fixed pixel regions to filter, create, view, edit, load, archive,
 * restore or delete indications. Each of these changes XmlData and then rebuilds counts and
 * selection through UpdateList or UpdateArchiveList before redrawing. Selection is held as row
 * positions, with -1 meaning none, so it must be recomputed whenever a view list is rebuilt.
 */
using System;
using System.Windows.Forms;
using Shockmaster.Datafiles;
using System.Drawing;

namespace Shockmaster
{
	/// <summary>
	/// Summary description for FormIndications.
	/// </summary>
	public class FormIndications : FormList
	{
		#region Sub Form Designer
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only sets the search box font and the form's size, scaling and borderless style; the
        /// list controls it uses are inherited from FormList.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Search_Box
            // 
            this.Search_Box.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            // 
            // FormIndications
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(800, 438);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormIndications";
            this.ResumeLayout(false);
        }
		#endregion

        public FormIndications()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Both counts are set before base.InitListForm runs, so the base form works from the
		/// current list sizes.
		/// </summary>
		public void InitIndicationsForm(FormMain FormMain)
		{
			TotalListItems = XmlData.XMLMergedIndicationsViewList.Indication.Rows.Count;
			Arch_TotalListItems = XmlData.XMLArchivedIndications.Indication.Rows.Count;
			base.InitListForm(FormMain);
		}

		public override void DrawFormElements()
		{
			base.DrawFormElements();
		}

		/// <summary>
		/// The title is drawn after the base drawing so it lands on top of the template image, and
		/// the Graphics object is released right away.
		/// </summary>
		public override void DrawMenuItems(bool LoadOnly)
		{
			base.DrawMenuItems(LoadOnly);
			Graphics g = Graphics.FromImage(Template_List.Image);
			g.DrawString(XmlData.XMLSelectedStringRow.Indications_txt, Globals.Font_Size_3_Bold, Globals.BrushFormTitleTxt, 19, 7);
			g.Dispose();
		}

		/// <summary>
		/// Fills the seven slots from ScrollIndex onward, skipping slots past the end, and marks a
		/// slot selected when SelItemIndex minus ScrollIndex equals its slot offset. With 10 rows
		/// and ScrollIndex 5, slots 1 to 5 show rows 5 to 9, slots 6 and 7 stay undrawn, and
		/// SelItemIndex 7 highlights slot 3.
		/// </summary>
		public override void DrawList()
		{
			if (TotalListItems - ScrollIndex > 0)	DrawListItem(PicList1, XmlData.XMLMergedIndicationsViewList.Indication[ScrollIndex].Name, SelItemIndex - ScrollIndex == 0, XmlData.XMLMergedIndicationsViewList.Indication[ScrollIndex].Type, false);
			if (TotalListItems - ScrollIndex > 1)	DrawListItem(PicList2, XmlData.XMLMergedIndicationsViewList.Indication[ScrollIndex + 1].Name, SelItemIndex - ScrollIndex == 1, XmlData.XMLMergedIndicationsViewList.Indication[ScrollIndex + 1].Type, false);
			if (TotalListItems - ScrollIndex > 2)	DrawListItem(PicList3, XmlData.XMLMergedIndicationsViewList.Indication[ScrollIndex + 2].Name, SelItemIndex - ScrollIndex == 2, XmlData.XMLMergedIndicationsViewList.Indication[ScrollIndex + 2].Type, false);
			if (TotalListItems - ScrollIndex > 3)	DrawListItem(PicList4, XmlData.XMLMergedIndicationsViewList.Indication[ScrollIndex + 3].Name, SelItemIndex - ScrollIndex == 3, XmlData.XMLMergedIndicationsViewList.Indication[ScrollIndex + 3].Type, false);
			if (TotalListItems - ScrollIndex > 4)	DrawListItem(PicList5, XmlData.XMLMergedIndicationsViewList.Indication[ScrollIndex + 4].Name, SelItemIndex - ScrollIndex == 4, XmlData.XMLMergedIndicationsViewList.Indication[ScrollIndex + 4].Type, false);
			if (TotalListItems - ScrollIndex > 5)	DrawListItem(PicList6, XmlData.XMLMergedIndicationsViewList.Indication[ScrollIndex + 5].Name, SelItemIndex - ScrollIndex == 5, XmlData.XMLMergedIndicationsViewList.Indication[ScrollIndex + 5].Type, false);
			if (TotalListItems - ScrollIndex > 6)	DrawListItem(PicList7, XmlData.XMLMergedIndicationsViewList.Indication[ScrollIndex + 6].Name, SelItemIndex - ScrollIndex == 6, XmlData.XMLMergedIndicationsViewList.Indication[ScrollIndex + 6].Type, false);
		}

		/// <summary>
		/// Same scheme with five slots over the archived list; archived rows are drawn with type 0
		/// and the archive flag set.
		/// </summary>
		public override void DrawArchList()
		{
			if (Arch_TotalListItems - Arch_ScrollIndex > 0) DrawListItem(Arch_PicList1, XmlData.XMLArchivedIndications.Indication[Arch_ScrollIndex].Name, (Arch_SelItemIndex - Arch_ScrollIndex == 0), 0, true);
			if (Arch_TotalListItems - Arch_ScrollIndex > 1) DrawListItem(Arch_PicList2, XmlData.XMLArchivedIndications.Indication[Arch_ScrollIndex + 1].Name, (Arch_SelItemIndex - Arch_ScrollIndex == 1), 0, true);
			if (Arch_TotalListItems - Arch_ScrollIndex > 2) DrawListItem(Arch_PicList3, XmlData.XMLArchivedIndications.Indication[Arch_ScrollIndex + 2].Name, (Arch_SelItemIndex - Arch_ScrollIndex == 2), 0, true);
			if (Arch_TotalListItems - Arch_ScrollIndex > 3) DrawListItem(Arch_PicList4, XmlData.XMLArchivedIndications.Indication[Arch_ScrollIndex + 3].Name, (Arch_SelItemIndex - Arch_ScrollIndex == 3), 0, true);
			if (Arch_TotalListItems - Arch_ScrollIndex > 4) DrawListItem(Arch_PicList5, XmlData.XMLArchivedIndications.Indication[Arch_ScrollIndex + 4].Name, (Arch_SelItemIndex - Arch_ScrollIndex == 4), 0, true);
		}

		/// <summary>
		/// Rereads custom indications, merges and sorts them, and rebuilds the filtered view. It
		/// then turns the wanted ID back into a row position because positions shift on every
		/// rebuild; -1 clears the selection.
		/// </summary>
		public override void UpdateList(int SelItemIndexID)
		{
            XmlData.Read_Custom_Indications();
            XmlData.Merge_Sort_Indications();
			XmlData.Create_IndicationsViewList();
			
			TotalListItems = XmlData.XMLMergedIndicationsViewList.Indication.Rows.Count;
			if (SelItemIndexID == -1) SelItemIndex = -1;
			else SelItemIndex = XmlData.XMLMergedIndicationsViewList.Indication.Rows.IndexOf(XmlData.XMLMergedIndicationsViewList.Indication.FindByID(SelItemIndexID));
			base.UpdateList(SelItemIndexID);
		}

		public override void UpdateArchiveList()
		{
			XmlData.Read_Archived_Indications();
			Arch_TotalListItems = XmlData.XMLArchivedIndications.Indication.Count;
			base.UpdateArchiveList();
		}

		/// <summary>
		/// Selects the first row in view order whose name starts with the search text, ignoring
		/// case. Empty search text matches the first row, and no match leaves the selection
		/// unchanged.
		/// </summary>
		public override void JumpToSearchString()
		{
			foreach (Indications.IndicationRow R in XmlData.XMLMergedIndicationsViewList.Indication.Rows)
			{
				if (R.Name.StartsWith(Search_Box.Text,StringComparison.OrdinalIgnoreCase))
				{
					SelItemIndex = XmlData.XMLMergedIndicationsViewList.Indication.Rows.IndexOf(R);
					base.JumpToSearchString();
					DrawList();
					break;
				}
			}
		}
		
		/// <summary>
		/// Only rebuilds the view from data already loaded, so it calls base.UpdateList directly
		/// and skips this class's override and its reads. Selection is cleared because old
		/// positions no longer apply.
		/// </summary>
		public override void FilterList()
		{
			XmlData.Create_IndicationsViewList();
			TotalListItems = XmlData.XMLMergedIndicationsViewList.Indication.Rows.Count;
			SelItemIndex = -1;
			base.UpdateList(-1);
		}

		/// <summary>
		/// Hit areas are in Template_List pixels, with stacked buttons in the column right of x
		/// 625. LoadOnly true enables only the return-to-patients button, while false enables new,
		/// info and edit; load and the filter toggle work in both modes.
		/// </summary>
		public override void Mouse_Down(Object sender,MouseEventArgs e)
		{
			base.Mouse_Down(sender,e);
			if (sender == Template_List)
			{
				if ((e.X > 560) && ((e.X < 615)) && (e.Y > 225) && (e.Y < 285))
				{
					Panel_Filter.Visible = true;
					Panel_Filter.BringToFront();
				}
				if (e.X > 625)
				{
					if ((e.Y > 10) && (e.Y < 75) && (LoadOnly==true))
					{
						XmlData.XMLSelectedPatientID = -1;
						FormMain.GotoMenu(FormMain.MenuType.Patients);
					}
					if ((e.Y > 80) && (e.Y < 145) && (LoadOnly==false))
					{
						SubFormKeyboard FormKeyboard = new SubFormKeyboard(this, SubFormKeyboard.Action.New,0);
						FormKeyboard.Show();
					}
					if ((e.Y > 150) && (e.Y < 215) && (SelItemIndex >= 0) && (LoadOnly==false))
					{
						SubFormIndicationInfo FormIndicationInfo= new SubFormIndicationInfo(XmlData.XMLMergedIndicationsViewList.Indication[SelItemIndex].ID);
						FormIndicationInfo.Show();
					}
					if ((e.Y > 220) && (e.Y < 285) && (SelItemIndex >= 0))
					{
						// The ID is stored first so it is already set when Initialise_Sequences
						// runs and the treatment menu opens.
						XmlData.XMLSelectedIndicationID = XmlData.XMLMergedIndicationsViewList.Indication[SelItemIndex].ID;
						FormMain.FormTreatment.Initialise_Sequences(false);
						FormMain.GotoMenu(FormMain.MenuType.Treatment);
					}
					// Only rows with an ID of at least 100 can be edited, archived or deleted from
					// this form.
					if ((e.Y > 300) && (e.Y < 360) && (SelItemIndex >= 0) && (XmlData.XMLMergedIndicationsViewList.Indication[SelItemIndex].ID >= 100) && (LoadOnly==false))
					{
						SubFormKeyboard FormKeyboard = new SubFormKeyboard(this, SubFormKeyboard.Action.Edit,XmlData.XMLMergedIndicationsViewList.Indication[SelItemIndex].ID);
						FormKeyboard.Show();
					}
				}
			}
			if ((sender==Move_Left) && (Arch_SelItemIndex!=-1))
			{
				// Restore returns the row's ID in the main list, and the main list is rebuilt
				// around that ID so the restored row stays selected. The archive list is refreshed
				// first because its positions change too.
				int NewID=XmlData.Restore_Indication(XmlData.XMLArchivedIndications.Indication[Arch_SelItemIndex].ID);
				Arch_SelItemIndex=-1;
				UpdateArchiveList();
				UpdateList(NewID);
				Move_Left.Visible=false;
				Move_Right.Visible=true;
			}		
			if ((sender==Move_Right) && (SelItemIndex!=-1) && XmlData.XMLMergedIndicationsViewList.Indication[SelItemIndex].ID>=100)
			{
				// The row is archived before it is deleted. Both calls read the ID from the
				// current selection, which stays valid until UpdateList runs.
				XmlData.Archive_Custom_Indication(XmlData.XMLMergedIndicationsViewList.Indication[SelItemIndex].ID);
				XmlData.Delete_Custom_Indication(XmlData.XMLMergedIndicationsViewList.Indication[SelItemIndex].ID);
				UpdateArchiveList();
				UpdateList(-1);
			}
			// Permanent deletion of an archived row needs a confirmation, and the dialog is
			// disposed whatever the answer.
			if ((sender==Template_Archive) && (e.Y > 385) && (Arch_SelItemIndex!=-1) && (e.X > 115) && (e.X < 165))
			{
				DialogBox FormDialogBox = new DialogBox(true,false,XmlData.XMLSelectedStringRow.Delete_txt,XmlData.XMLSelectedStringRow.DeleteIndication_msg,XmlData.XMLArchivedIndications.Indication[Arch_SelItemIndex].Name,true,false);
				if (FormDialogBox.ShowDialog() == DialogResult.Yes)
				{
					XmlData.Delete_Archived_Indication(XmlData.XMLArchivedIndications.Indication[Arch_SelItemIndex].ID);
					Arch_SelItemIndex=-1;
					UpdateArchiveList();
				}
				FormDialogBox.Dispose();
			}
			// Each switch pair sets one Globals visibility flag, the _Disable control setting it
			// true and the _Enable control setting it false, then rebuilds the view through
			// FilterList.
			if ((sender==Switch1_Disable))
			{
				Globals.Show_Normal_Indications=true;
				FilterList();
			}
			if ((sender==Switch1_Enable))
			{
				Globals.Show_Normal_Indications=false;
				FilterList();
			}
			if ((sender==Switch2_Disable))
			{
				Globals.Show_TriggerPoints_Indications=true;
				FilterList();
			}
			if ((sender==Switch2_Enable))		
			{
				Globals.Show_TriggerPoints_Indications=false;
				FilterList();
			}
			if ((sender==Switch3_Disable))
			{
				Globals.Show_Sports_Indications=true;
				FilterList();
			}
			if ((sender==Switch3_Enable))
			{
				Globals.Show_Sports_Indications=false;
				FilterList();
			}
			if ((sender==Switch4_Disable))
			{
				Globals.Show_Custom_Indications=true;
				FilterList();
			}
			if ((sender==Switch4_Enable))
			{
				Globals.Show_Custom_Indications=false;
				FilterList();
			}
		}

		public override void Mouse_Up(Object sender,MouseEventArgs e)
		{
			base.Mouse_Up(sender,e);
			// Delete acts on mouse release at x above 625 and y 370 to 430, only for a selected
			// row with ID of at least 100 outside load-only mode.
			if ((e.X > 625) && (e.Y > 370) && (e.Y < 430) && (LoadOnly==false) && (SelItemIndex!=-1) && (XmlData.XMLMergedIndicationsViewList.Indication[SelItemIndex].ID>=100))	
			{
				DialogBox FormDialogBox;
				// The indication currently loaded for treatment cannot be deleted, so only an
				// information dialog is shown.
				if (XmlData.XMLMergedIndicationsViewList.Indication[SelItemIndex].ID == XmlData.XMLSelectedIndicationID)
				{
					FormDialogBox = new DialogBox(false,true,XmlData.XMLSelectedStringRow.Delete_txt,XmlData.XMLSelectedStringRow.Cannot_Delete_txt,XmlData.XMLSelectedStringRow.Currently_Loaded_txt,false,true);
					FormDialogBox.ShowDialog();
					FormDialogBox.Dispose();
				}
				else
				{
					FormDialogBox = new DialogBox(true,false,XmlData.XMLSelectedStringRow.Delete_txt,XmlData.XMLSelectedStringRow.DeleteIndication_msg,XmlData.XMLMergedIndicationsViewList.Indication[SelItemIndex].Name,true,false);
					// The ID is captured before the dialogs. After a yes to deleting, the second
					// dialog only decides whether a copy is archived, and the row is deleted
					// either way.
					int TempID=XmlData.XMLMergedIndicationsViewList.Indication[SelItemIndex].ID;
					if (FormDialogBox.ShowDialog() == DialogResult.Yes)
					{
						FormDialogBox.Dispose();
						FormDialogBox = new DialogBox(true,false,XmlData.XMLSelectedStringRow.Archive_txt,XmlData.XMLSelectedStringRow.Archive_Ind_txt,XmlData.XMLMergedIndicationsViewList.Indication[SelItemIndex].Name,true,false);
						if (FormDialogBox.ShowDialog() == DialogResult.Yes)
						{
							XmlData.Archive_Custom_Indication(TempID);
							UpdateArchiveList();
						}
						XmlData.Delete_Custom_Indication(XmlData.XMLMergedIndicationsViewList.Indication[SelItemIndex].ID);
						UpdateList(-1);
					}
					FormDialogBox.Dispose();
				}
			}
		}

		/// <summary>
		/// Each double-click handler only checks that the list holds more rows than its slot offset
		/// before loading.
		/// </summary>
		public override void PicList1_DoubleClick(object sender, EventArgs e)
		{
			if (TotalListItems > 0)
			{
				DoubleClickLoad();
			}
		}

		public override void PicList2_DoubleClick(object sender, EventArgs e)
		{
			if (TotalListItems > 1)
			{
				DoubleClickLoad();
			}
		}

		public override void PicList3_DoubleClick(object sender, EventArgs e)
		{
			if (TotalListItems > 2)
			{
				DoubleClickLoad();
			}
		}

		public override void PicList4_DoubleClick(object sender, EventArgs e)
		{
			if (TotalListItems > 3)
			{
				DoubleClickLoad();
			}
		}

		public override void PicList5_DoubleClick(object sender, EventArgs e)
		{
			if (TotalListItems > 4)
			{
				DoubleClickLoad();
			}
		}

		public override void PicList6_DoubleClick(object sender, EventArgs e)
		{
			if (TotalListItems > 5)
			{
				DoubleClickLoad();
			}
		}

		public override void PicList7_DoubleClick(object sender, EventArgs e)
		{
			if (TotalListItems > 6)
			{
				DoubleClickLoad();
			}
		}

		/// <summary>
		/// Loads the row at SelItemIndex rather than the clicked slot, using the same store,
		/// prepare and navigate steps as the load button.
		/// </summary>
		private void DoubleClickLoad()
		{
			Comment.Hide();                            // Handles wayward Delay_Comment timer.
			Comment_Delay.Enabled=false;
			XmlData.XMLSelectedIndicationID = XmlData.XMLMergedIndicationsViewList.Indication[SelItemIndex].ID;
			FormMain.FormTreatment.Initialise_Sequences(false);
			FormMain.GotoMenu(FormMain.MenuType.Treatment);
		}
	}
}
