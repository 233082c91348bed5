/*
 * Runs a full-screen help form with four screens: treatment info, medical indications, a body
 * chart and contraindications. Current_Screen selects the screen, and DrawFormElements paints its
 * template into HelpTemplate's bitmap and shows the controls it uses. List rows are seven
 * PictureBoxes, each painted through its own bitmap by DrawListItem. Mouse_Down hit-tests pixel
 * regions and selects rows. Mouse_Up opens a detail sub form. HoldDownTimer repeats Scroll_List
 * while an arrow is held, and the slider maps its pixel position to I_ScrollIndex. InitHelpForm
 * must run before any mouse input, because Mouse_Down calls into FormMain.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;




namespace Shockmaster
{
	/// <summary>
	/// Help screen with treatment info, medical info, anatomical view and contra indications.
	/// </summary>
	public class FormHelp : System.Windows.Forms.Form
	{
		#region Global Var & Arrays

		/// <summary>
		/// The side navigation bands in Mouse_Down map to these screens from top to bottom, in the
		/// order they are declared here.
		/// </summary>
		public enum ScreenType
		{
			Treatment_Info,
			Medical_Info,
			Anatomical,
			CI
		}

		/// <summary>
		/// The selection and scroll state below is kept when the screen changes, so returning to a
		/// list shows the same rows.
		/// </summary>
		public ScreenType Current_Screen = ScreenType.Treatment_Info;

		/// <summary>
		/// This is a row number in XmlData.XMLMedical.Indication, not an ID, and -1 means nothing
		/// is selected. DrawMedicalList highlights a slot only when this value minus I_ScrollIndex
		/// falls in 0..6.
		/// </summary>
		public int I_SelItemIndex = -1;			// index indicating the selected list item
		/// <summary>
		/// Mouse_Down adds the slot number to this value to turn a tapped slot into a row number.
		/// </summary>
		private int I_ScrollIndex = 0;   		// index indicating the first list item at the list window (used for scrolling)
		/// <summary>
		/// Move_Slider_Button repaints only when the index it computes differs from this value.
		/// </summary>
		private int I_ScrollIndex_Previous = 0;

		public int I_TotalListItems = 0;		//  total items in the list

		/// <summary>
		/// Used only on the treatment screen, where it takes the values 0, 1 or 2 for its three
		/// fixed rows, or -1 for none.
		/// </summary>
		public int T_SelItemIndex = -1;
		public int CI_SelItemIndex = 0;

		/// <summary>
		/// Matches the seven PicList controls. Scrolling, the slider and the jump in
		/// UpdateMedicalList all assume this value.
		/// </summary>
		private const int TotalVisibleItems = 7; //Visible Items on Screen during touchscreen select
		/// <summary>
		/// Set while an arrow is held and cleared in Mouse_Up. Scroll_List reads both flags, so a
		/// timer tick with neither set does nothing.
		/// </summary>
		private bool Scroll_Down = false;
		private bool Scroll_Up = false;

		private const int Scroll_Button_Y_Min = 63;
		/// <summary>
		/// The slider top moves over 227 pixels, from 63 to 290. Both slider methods divide by that
		/// same literal 227.
		/// </summary>
		private const int Scroll_Button_Y_Max = (Scroll_Button_Y_Min + 227);

		/// <summary>
		/// Win32 edit-control message that scrolls a text box by a number of lines. Scroll_List
		/// sends it to ContraIndications.
		/// </summary>
		private const int EM_LINESCROLL = 0xB6;

		#endregion
		/// <summary>
		/// Set by InitHelpForm. Mouse_Down uses it to hide the comment and to leave the help
		/// screen.
		/// </summary>
		private FormMain FormMain;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox HelpTemplate;
		private System.Windows.Forms.PictureBox ScrollButton;
		private System.Windows.Forms.PictureBox PicList7;
		private System.Windows.Forms.PictureBox PicList6;
		private System.Windows.Forms.PictureBox PicList4;
		private System.Windows.Forms.PictureBox PicList3;
		private System.Windows.Forms.PictureBox PicList2;
		private System.Windows.Forms.PictureBox PicList5;
		private System.Windows.Forms.PictureBox PicList1;
		public System.Windows.Forms.Timer HoldDownTimer;
		public System.Windows.Forms.TextBox ContraIndications;
		/// <summary>
		/// Must run after InitializeComponent, because the bitmap sizes come from the control sizes
		/// set there.
		/// </summary>
		public FormHelp()
		{
			InitializeComponent();

		
		// create bitmaps
		HelpTemplate.Image = new System.Drawing.Bitmap(HelpTemplate.Width, HelpTemplate.Height);

		// Each row gets an off-screen bitmap of its own size. All later drawing goes into these
		// images through Graphics.FromImage, followed by Refresh.
		PicList1.Image = new System.Drawing.Bitmap(PicList1.Width, PicList1.Height);
		PicList2.Image = new System.Drawing.Bitmap(PicList2.Width, PicList2.Height);
		PicList3.Image = new System.Drawing.Bitmap(PicList3.Width, PicList3.Height);
		PicList4.Image = new System.Drawing.Bitmap(PicList4.Width, PicList4.Height);
		PicList5.Image = new System.Drawing.Bitmap(PicList5.Width, PicList5.Height);
		PicList6.Image = new System.Drawing.Bitmap(PicList6.Width, PicList6.Height);
		PicList7.Image = new System.Drawing.Bitmap(PicList7.Width, PicList7.Height);
		ScrollButton.Image  = new System.Drawing.Bitmap(ScrollButton.Width, ScrollButton.Height);
		// The slider image is drawn once here, and afterwards only its Top changes.
		Graphics g = Graphics.FromImage(ScrollButton.Image);
		g.DrawImage(Bitmaps.Button_Slider ,0,0);
		g.Dispose();

		}


		/// <summary>
		/// Returns the form to the treatment screen with no selection and the scroll at the top,
		/// then repaints. The row count is taken from XMLMedical, while UpdateMedicalList takes it
		/// from XMLMergedIndications.
		/// </summary>
		public void InitHelpForm(FormMain FormMain)
		{
			this.FormMain = FormMain;
			Current_Screen = ScreenType.Treatment_Info;
			I_SelItemIndex = -1;
			I_TotalListItems = XmlData.XMLMedical.Indication.Rows.Count;
			I_ScrollIndex = 0;
			T_SelItemIndex = -1;
			// On the treatment screen this paints only three rows, from
			// XmlData.XMLSelectedStringRow.
			DrawFormElements();
		}

		public void DrawFormElements()
		{
            // The screen template is painted over the whole HelpTemplate bitmap, so nothing from
            // the previous screen remains on it.
            Graphics g = Graphics.FromImage(HelpTemplate.Image);
			
            // Each case sets the visibility of all seven rows, the slider and the text box, so any
            // order of screen changes leaves a consistent layout.
            switch(Current_Screen)
			{
                case ScreenType.Treatment_Info:
                    g.DrawImage(Bitmaps.Template_Treatment_Info, 0, 0);

                    PicList1.Visible = true;
                    PicList2.Visible = true;
                    PicList3.Visible = true;
                    PicList4.Visible = false;
                    PicList5.Visible = false;
                    PicList6.Visible = false;
                    PicList7.Visible = false;
                    ScrollButton.Visible = false;
                    ContraIndications.Visible = false;
                    DrawTreatmentInfoList();
                    break;
				// The rows are redrawn from the current I_ScrollIndex and I_SelItemIndex, so an
				// earlier scroll and selection reappear as they were.
				case ScreenType.Medical_Info:
					g.DrawImage(Bitmaps.Template_Medical_Info ,0,0);
	
					PicList1.Visible = true;
					PicList2.Visible = true;
					PicList3.Visible = true;
					PicList4.Visible = true;
					PicList5.Visible = true;
					PicList6.Visible = true;
					PicList7.Visible = true;
					ScrollButton.Visible = true;
					ContraIndications.Visible = false;
                    DrawMedicalList();
					break;
				case ScreenType.Anatomical:
					g.DrawImage(Bitmaps.Template_Anatomical ,0,0);
					PicList1.Visible = false;
					PicList2.Visible = false;
					PicList3.Visible = false;
					PicList4.Visible = false;
					PicList5.Visible = false;
					PicList6.Visible = false;
					PicList7.Visible = false;
					ScrollButton.Visible = false;
					ContraIndications.Visible = false;
					break;
				// The contraindication text is rebuilt from three title/text pairs in the first
				// Content entry each time this screen opens. The pairs are joined with no
				// separator added.
				case ScreenType.CI:
					g.DrawImage(Bitmaps.Template_CI ,0,0);
					PicList1.Visible = false;
					PicList2.Visible = false;
					PicList3.Visible = false;
					PicList4.Visible = false;
					PicList5.Visible = false;
					PicList6.Visible = false;
					PicList7.Visible = false;
					ScrollButton.Visible = false;
					ContraIndications.Visible = true ;
                    ContraIndications.Text = XmlData.XMLContraIndications.Content[0].Title1;
                    ContraIndications.Text = ContraIndications.Text + XmlData.XMLContraIndications.Content[0].Text1;
                    ContraIndications.Text = ContraIndications.Text + XmlData.XMLContraIndications.Content[0].Title2;
                    ContraIndications.Text = ContraIndications.Text + XmlData.XMLContraIndications.Content[0].Text2;
                    ContraIndications.Text = ContraIndications.Text + XmlData.XMLContraIndications.Content[0].Title3;
                    ContraIndications.Text = ContraIndications.Text + XmlData.XMLContraIndications.Content[0].Text3;
					// Places an empty selection after the last character, so no text is shown
					// highlighted.
					ContraIndications.Select(ContraIndications.Text.Length ,0);
					break;
			}
			g.Dispose();
			// Refresh pushes the newly drawn bitmap to the screen. The PicList rows refresh
			// themselves inside DrawListItem.
			HelpTemplate.Refresh();
		}


		/// <summary>
		/// Clears all seven rows, including hidden ones, so a row shown later starts blank.
		/// </summary>
		public void ClearList()
		{
			Graphics g = Graphics.FromImage(PicList1.Image);
			// Clearing to the list background colour erases rows that the next draw will not
			// cover. The same Graphics variable is reused for all seven, each one disposed before
			// the next.
			g.Clear(Color.FromArgb(241, 238, 233));
			PicList1.Refresh();
			g.Dispose();
			g = Graphics.FromImage(PicList2.Image);
			g.Clear(Color.FromArgb(241, 238, 233));
			PicList2.Refresh();
			g.Dispose();
			g = Graphics.FromImage(PicList3.Image);
			g.Clear(Color.FromArgb(241, 238, 233));
			PicList3.Refresh();
			g.Dispose();
			g = Graphics.FromImage(PicList4.Image);
			g.Clear(Color.FromArgb(241, 238, 233));
			PicList4.Refresh();
			g.Dispose();
			g = Graphics.FromImage(PicList5.Image);
			g.Clear(Color.FromArgb(241, 238, 233));
			PicList5.Refresh();
			g.Dispose();
			g = Graphics.FromImage(PicList6.Image);
			g.Clear(Color.FromArgb(241, 238, 233));
			PicList6.Refresh();
			g.Dispose();
			g = Graphics.FromImage(PicList7.Image);
			g.Clear(Color.FromArgb(241, 238, 233));
			PicList7.Refresh();
			g.Dispose();
		}


        /// <summary>
        /// The three treatment rows are cleared and repainted together, so moving the highlight
        /// leaves no old highlight behind.
        /// </summary>
        public void DrawTreatmentInfoList()
        {
            ClearList();
            // Row 0 is highlighted only when T_SelItemIndex is 0. With -1, all three rows are
            // drawn unselected.
            DrawListItem(PicList1, XmlData.XMLSelectedStringRow.Applicator_txt, (T_SelItemIndex == 0));
            DrawListItem(PicList2, XmlData.XMLSelectedStringRow.Application_txt, (T_SelItemIndex == 1));
            DrawListItem(PicList3, XmlData.XMLSelectedStringRow.Setting_Param_txt, (T_SelItemIndex == 2));
        }


		public void DrawMedicalList()
		{
            // Each slot is drawn only when an item exists for it, so a list shorter than seven
            // rows never indexes past the table. Slots that are not drawn keep whatever was last
            // painted on them, which is why callers clear the list first.
            // The slider drag compares its index with the one drawn last.
            I_ScrollIndex_Previous = I_ScrollIndex;
            // Example: with 10 items and I_ScrollIndex 3, 10 - 3 = 7 is greater than 6, so all
            // seven slots are drawn. With 5 items and index 0, only slots 1 to 5 are drawn.
            if (I_TotalListItems - I_ScrollIndex > 0)
            {
                // The highlight test is relative to the scroll position. With I_SelItemIndex 5 and
                // I_ScrollIndex 3, only the third slot (5 - 3 = 2) is drawn selected.
                DrawListItem(PicList1, XmlData.XMLMedical.Indication[I_ScrollIndex].Name, (I_SelItemIndex - I_ScrollIndex == 0));
            }

            if (I_TotalListItems - I_ScrollIndex > 1)
            {
                DrawListItem(PicList2, XmlData.XMLMedical.Indication[I_ScrollIndex + 1].Name, (I_SelItemIndex - I_ScrollIndex == 1));
            }

            if (I_TotalListItems - I_ScrollIndex > 2)
            {
                DrawListItem(PicList3, XmlData.XMLMedical.Indication[I_ScrollIndex + 2].Name, (I_SelItemIndex - I_ScrollIndex == 2));
            }

            if (I_TotalListItems - I_ScrollIndex > 3)
            {
                DrawListItem(PicList4, XmlData.XMLMedical.Indication[I_ScrollIndex + 3].Name, (I_SelItemIndex - I_ScrollIndex == 3));
            }

            if (I_TotalListItems - I_ScrollIndex > 4)
            {
                DrawListItem(PicList5, XmlData.XMLMedical.Indication[I_ScrollIndex + 4].Name, (I_SelItemIndex - I_ScrollIndex == 4));
            }

            if (I_TotalListItems - I_ScrollIndex > 5)
            {
                DrawListItem(PicList6, XmlData.XMLMedical.Indication[I_ScrollIndex + 5].Name, (I_SelItemIndex - I_ScrollIndex == 5));
            }

            if (I_TotalListItems - I_ScrollIndex > 6)
            {
                DrawListItem(PicList7, XmlData.XMLMedical.Indication[I_ScrollIndex + 6].Name, (I_SelItemIndex - I_ScrollIndex == 6));
            }
        }


		/// <summary>
		/// Paints one row bitmap either with the grey selection image or cleared to the list
		/// background, then draws the text at 4,4 and refreshes.
		/// </summary>
		private void DrawListItem(PictureBox PicItem, String TxtItem, bool Selected)
		{
			Graphics g = Graphics.FromImage(PicItem.Image);
			// The text is shortened to fit the row width less 5 pixels, measured with the same
			// font that draws it.
			string TxtTmpMedical = Globals.Truncate_String(g, PicItem.Width - 5, TxtItem, Globals.Font_Size_2);
			if(Selected)
			{
				// The selection image is drawn without clearing first, so it must cover the row to
				// hide the old text.
				g.DrawImage(Bitmaps.Selection_Grey, 0, 0);
				g.DrawString(TxtTmpMedical, Globals.Font_Size_2, Globals.BrushListSelTxt, 4, 4);
			}
			else
			{
				// An unselected row is cleared first, so text from a different item never shows
				// through.
				g.Clear(Color.FromArgb(241, 238, 233));
				g.DrawString(TxtTmpMedical, Globals.Font_Size_2, Globals.BrushListGreyTxt, 4, 4);
			}
			PicItem.Refresh();
			g.Dispose();
		}


		

		/// <summary>
		/// Sets the slider top from I_ScrollIndex. Steps_Cnt is the item count less 6, which is one
		/// more than the largest scroll index Scroll_List allows.
		/// </summary>
		private void UpdateScrollButtonPosition()
		{
			int Steps_Cnt = (I_TotalListItems - 6);
			// With 7 or fewer items, or when scrolled to the top, the slider rests at the minimum
			// of 63.
			if((Steps_Cnt < 2) || (I_ScrollIndex <= 0))
			{
				ScrollButton.Top = Scroll_Button_Y_Min;
				return;
			}
			// The last scroll position puts the slider at the bottom. With 8 items (Steps_Cnt 2)
			// there are only two positions, so any non-zero index goes to the bottom.
			if(((I_ScrollIndex + 1) >= Steps_Cnt) || (Steps_Cnt == 2))
			{
				ScrollButton.Top = Scroll_Button_Y_Max;
				return;
			}
			// Example with 10 items: Steps_Cnt is 4 and becomes 3, and a step is 227 / 3, about
			// 75.67 pixels. Index 1 gives a top of 138 and index 2 gives 214; index 3 already
			// returned 290 above.
			Steps_Cnt = Steps_Cnt - 1;
			double Steps_Height =  227d / Steps_Cnt;
			ScrollButton.Top = (int)(Scroll_Button_Y_Min + (I_ScrollIndex * Steps_Height));
		}


        /// <summary>
        /// Re-sorts the indications, selects one by its ID, scrolls so it is visible, then repaints
        /// the list and the slider. Passing -1 clears the selection and scrolls to the top.
        /// </summary>
        public void UpdateMedicalList(int SelItemIndexID)
        {
            XmlData.Merge_Sort_Indications();
            // The count comes from the merged table, while the row lookup and the drawing below
            // use XMLMedical.
            I_TotalListItems = XmlData.XMLMergedIndications.Indication.Rows.Count;

            if (SelItemIndexID == -1)
            {
                I_SelItemIndex = -1;
            }
            else
            {
                // The ID is turned into a row position by finding the row and then taking its
                // index in the row collection.
                I_SelItemIndex = XmlData.XMLMedical.Indication.Rows.IndexOf(XmlData.XMLMedical.Indication.FindByID(SelItemIndexID));
            }
            
            // A row beyond the first seven is scrolled into the bottom slot. Example: index 9
            // gives a scroll of 9 - 7 + 1 = 3, so rows 3 to 9 show with the selection in the
            // seventh slot.
            if (I_SelItemIndex >= TotalVisibleItems)
            {
                I_ScrollIndex = I_SelItemIndex - TotalVisibleItems + 1;
            }
            else
            {
                I_ScrollIndex = 0;
            }

            // The list is cleared first because DrawMedicalList skips slots that have no item, and
            // a shorter list would otherwise keep old text.
            ClearList();
            DrawMedicalList();

            //Move Slider Ball to proper location
            UpdateScrollButtonPosition();
        }



		/// <summary>
		/// Moves by one step per call: one item on the medical list, or one text line on the
		/// contraindication screen. Mouse_Down calls it once for an immediate step, and
		/// HoldDownTimer repeats it.
		/// </summary>
		private void Scroll_List()
		{
			if(Current_Screen == ScreenType.Medical_Info)
			{
				// Scrolling down stops when the last item sits in the seventh row.
				if(Scroll_Down && I_ScrollIndex < (I_TotalListItems - TotalVisibleItems))
				{
					I_ScrollIndex++;
                    DrawMedicalList();
					UpdateScrollButtonPosition();
				}
				// The up check follows the down check with no else, so the flags are tested
				// separately.
				if(Scroll_Up && I_ScrollIndex > 0)
				{
					I_ScrollIndex--;
                    DrawMedicalList();
					UpdateScrollButtonPosition();
				}
			}

			if(Current_Screen == ScreenType.CI)
			{
				if(Scroll_Down)
				{
					// The last argument is the vertical line count, +1 to scroll down and -1 to
					// scroll up. The horizontal count is zero.
					Program.SendMessage(ContraIndications.Handle, EM_LINESCROLL, IntPtr.Zero, new IntPtr(1));
				}
				if(Scroll_Up)
				{
					Program.SendMessage(ContraIndications.Handle, EM_LINESCROLL, IntPtr.Zero, new IntPtr(-1));
				}
			}
		}


		/// <summary>
		/// Moves the slider under the pointer and derives I_ScrollIndex from its pixel position.
		/// Callers reach it only when there are more than seven items.
		/// </summary>
		private void Move_Slider_Button()
		{
			//Calc new Slider Ball position
			int PosY;
			// The screen pointer Y is converted to a form-relative top, with the slider centred on
			// the pointer.
			PosY = Control.MousePosition.Y - this.Location.Y - ScrollButton.Height / 2;
			if(PosY > Scroll_Button_Y_Max)
			{
				ScrollButton.Top = Scroll_Button_Y_Max;
			}
			else if(PosY < Scroll_Button_Y_Min)
			{
				ScrollButton.Top = Scroll_Button_Y_Min;
			}
			else if(Math.Abs(ScrollButton.Top - PosY) > 4)
			{
				// Moves of 4 pixels or less are ignored, which holds the slider steady against
				// small jitter. Positions past either end snap to that end.
				ScrollButton.Top = PosY;
			}
			//Calc Scrollindex
			I_ScrollIndex = (ScrollButton.Top - Scroll_Button_Y_Min) * ( I_TotalListItems - TotalVisibleItems) / 227;
			//Update only needed if programm selection is changed
			if(I_ScrollIndex != I_ScrollIndex_Previous)
			{
                // The top stays within 63 to 290, so the index stays within 0 to items - 7, and
                // all seven slots are repainted without a clear. Example with 10 items: a top of
                // 176 gives 113 × 3 / 227 = 1 in integer division.
                DrawMedicalList();
                I_ScrollIndex_Previous = I_ScrollIndex;
			}
		}


		#region Event Handlers
		/// <summary>
		/// Shared MouseDown handler for the template and the seven rows. It starts the hold timer
		/// and routes the press by sender and pixel position.
		/// </summary>
		private void Mouse_Down(object sender, MouseEventArgs e)
		{
			// The timer starts on every press, but its ticks do something only while a scroll flag
			// is set.
			HoldDownTimer.Enabled = true;
            FormMain.Comment.Hide();

			// Coordinates are relative to the template, which covers the whole 800 × 438 form.
			// Pixels with X up to 680 are content, and pixels to the right are the side
			// navigation.
			if(sender == HelpTemplate)
			{
				// This rectangle is tested before the content area, so it works on every screen.
				if(e.Y > 360 && e.Y < 430 && e.X > 10 && e.X < 76)
				{
					FormMain.GotoMenu(FormMain.MenuType.Treatment);
				}
				else if(e.X <= 680)
				{//main field
					// These hit regions are not changed by the visible controls. The row
					// PictureBoxes raise their own events with their own coordinates.
					switch(Current_Screen)
					{
						case ScreenType.Treatment_Info:
							//nothing
							break;
						case ScreenType.Medical_Info: //Moving buttons on scroll list
							// The scroll column spans X 551 to 619. Above Y 60 is the up arrow,
							// below 410 is ignored, over 350 is the down arrow, and the slider
							// track lies between.
							if((e.X > 550) && (e.X < 620) && (e.Y < 410))
							{
								if(e.Y < 60)
								{
									Scroll_Up = true;
									Scroll_List();
								}
								else if(e.Y > 350)
								{
									Scroll_Down = true;
									Scroll_List();
								}
                                else if (I_TotalListItems > TotalVisibleItems)
								{
									// A press on the track makes the slider jump there, but only
									// when there is something to scroll.
									Move_Slider_Button();
								}
							}
							break;
						case ScreenType.Anatomical: 
							// Each rectangle opens the muscle picker for one fixed row of
							// XmlData.XMLAnatomical.BodyArea. The bounds are exclusive, and the
							// tests are separate ifs with no early exit. Changing the order of
							// that table changes which area each rectangle opens.
							if(e.X > 160 && e.X < 225 && e.Y > 55 && e.Y < 120)
							{//Ausgebreiteter Deltamuscle hinten Links
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[1].ID, this);
								SubForm.Show();
							}
							if(e.X > 245 && e.X < 300 && e.Y > 95 && e.Y < 150)
							{//Ausgebreiter Deltamuscle hinten Rechts
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[3].ID, this);
								SubForm.Show();
							}
							if(e.X > 125 && e.X < 200 && e.Y > 125 && e.Y < 175)
							{//Klappmesser hinten Links
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[4].ID, this);
								SubForm.Show();
							}
							if(e.X > 265 && e.X < 330 && e.Y > 150 && e.Y < 210)
							{//Klappmesser hinten Rechts
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[5].ID, this);
								SubForm.Show();
							}
							if(e.X > 105 && e.X < 180 && e.Y > 175 && e.Y < 235)
							{//Beinbeuger + Wade Links
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[7].ID, this);
								SubForm.Show();
							}
							if(e.X > 205 && e.X < 265 && e.Y > 150 && e.Y < 210)
							{//Schultermuscel Rechts
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[8].ID, this);
								SubForm.Show();
							}
							if(e.X > 205 && e.X < 280 && e.Y > 210 && e.Y < 260)
							{//Rechter Ellenbogen
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[9].ID, this);
								SubForm.Show();
							}
							if(e.X > 165 && e.X < 230 && e.Y > 260 && e.Y < 300)
							{//Unterarm rechts
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[10].ID, this);
								SubForm.Show();
							}
							if(e.X > 210 && e.X < 280 && e.Y > 300 && e.Y < 350)
							{//Rechtes Schultergelenk
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[11].ID, this);
								SubForm.Show();
							}
							if(e.X > 160 && e.X < 225 && e.Y > 350 && e.Y < 420)
							{//Rechte Hüfte
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[12].ID, this);
								SubForm.Show();
							}
							if(e.X > 445 && e.X < 505 && e.Y > 65 && e.Y < 125)
							{//Ausgebreiteter Deltamuscle vorne Links
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[14].ID, this);
								SubForm.Show();
							}
							if(e.X > 520 && e.X < 590 && e.Y > 75 && e.Y < 140)
							{//Ausgebreiter Deltamuscle vorne Rechts
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[16].ID, this);
								SubForm.Show();
							}
							if(e.X > 415 && e.X < 470 && e.Y > 125 && e.Y < 175)
							{//Klappmesser vorne Links
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[17].ID, this);
								SubForm.Show();
							}
							if(e.X > 545 && e.X < 605 && e.Y > 145 && e.Y < 200)
							{//Klappmesser vorne Rechts
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[18].ID, this);
								SubForm.Show();
							}
							if(e.X > 385 && e.X < 450 && e.Y > 175 && e.Y < 240)
							{//Oberschenkel Links + Knie Links
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[20].ID, this);
								SubForm.Show();
							}
							if(e.X > 490 && e.X < 540 && e.Y > 170 && e.Y < 230)
							{//Oberschenkel Rechts + Knie Rechts
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[21].ID, this);
								SubForm.Show();
							}
							if(e.X > 450 && e.X < 505 && e.Y > 230 && e.Y < 280)
							{//Schienbein Links
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[22].ID, this);
								SubForm.Show();
							}
							if(e.X > 505 && e.X < 560 && e.Y > 250 && e.Y < 310)
							{//Schienbein Rechts
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[23].ID, this);
								SubForm.Show();
							}
							if(e.X > 430 && e.X < 500 && e.Y > 285 && e.Y < 345)
							{//Fussgelenk Links
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[24].ID, this);
								SubForm.Show();
							}
							if(e.X > 500 && e.X < 565 && e.Y > 355 && e.Y < 420)
							{//Fussgelenk Rechts
								SubFormSelectMuscle SubForm = new SubFormSelectMuscle(XmlData.XMLAnatomical.BodyArea[25].ID, this);
								SubForm.Show();
							}
							break;
						case ScreenType.CI:
							//Scrolllist
							if((e.X > 550) && (e.X < 620) && (e.Y < 410))
							{
								if(e.Y < 60)
								{
									Scroll_Up = true;
									Scroll_List();
								}
								else if(e.Y > 350)
								{
									Scroll_Down = true;
									Scroll_List();
								}
							}
							break;
					}
				}
				else
				{//Side Navigation
					// Each band switches the screen and repaints only if it is not already
					// showing, so tapping the current tab does nothing. Gaps between the bands,
					// such as Y 100 to 120, do nothing.
					if(e.Y >10 && e.Y < 100)
					{//Treatmenet Info
						if(Current_Screen != ScreenType.Treatment_Info)
						{
							Current_Screen = ScreenType.Treatment_Info;
							DrawFormElements();
						}
					}
					if(e.Y >120 && e.Y < 200)
					{//Medical Info
						if(Current_Screen != ScreenType.Medical_Info)
						{
							Current_Screen = ScreenType.Medical_Info;
							DrawFormElements();
						}
					}
					if(e.Y >230 && e.Y < 310)
					{	//anatomical view
						if(Current_Screen != ScreenType.Anatomical)
						{
							Current_Screen = ScreenType.Anatomical;
							DrawFormElements();
						}
					}
					if(e.Y >350 && e.Y < 430)
					{
						if(Current_Screen != ScreenType.CI)
						{
							Current_Screen = ScreenType.CI;
							DrawFormElements();
						}
					}
				}
			}
			// A press on a row only selects and highlights it. Opening the details happens in
			// Mouse_Up, which reads the selection made here.
			if (sender == this.PicList1)
			{
                if (I_TotalListItems > 0)
                {
                    if (Current_Screen == ScreenType.Medical_Info)
                    {
                        // A slot number plus the scroll index gives the row number. Example:
                        // tapping the first slot with I_ScrollIndex 4 selects row 4.
                        I_SelItemIndex = I_ScrollIndex;
                        DrawMedicalList();
                    }
                    else  if(Current_Screen == ScreenType.Treatment_Info)
                    {
                        // The treatment rows are also guarded by the medical item count, so with
                        // an empty indication table they cannot be selected.
                        T_SelItemIndex = 0;
                        DrawTreatmentInfoList();
                    }
                }
			}
			if (sender == this.PicList2)
			{
                if (I_TotalListItems > 1)
                {
                    if (Current_Screen == ScreenType.Medical_Info)
                    {
                        I_SelItemIndex = I_ScrollIndex + 1;
                        DrawMedicalList();
                    }
                    else if (Current_Screen == ScreenType.Treatment_Info)
                    {
                        T_SelItemIndex = 1;
                        DrawTreatmentInfoList();
                    }
                }
			}
			if (sender == this.PicList3)
			{
                if (I_TotalListItems > 2)
                {
                    if (Current_Screen == ScreenType.Medical_Info)
                    {
                        I_SelItemIndex = I_ScrollIndex + 2;
                        DrawMedicalList();
                    }
                    else if (Current_Screen == ScreenType.Treatment_Info)
                    {
                        T_SelItemIndex = 2;
                        DrawTreatmentInfoList();
                    }
                }
			}
			if (sender == this.PicList4)
			{
                if (I_TotalListItems > 3)
                {
                    // Rows 4 to 7 are visible only on the medical screen, so they do not check the
                    // screen.
                    I_SelItemIndex = I_ScrollIndex + 3;
                    DrawMedicalList();
                }
			}
			if (sender == this.PicList5)
			{
                if (I_TotalListItems > 4)
                {
                    I_SelItemIndex = I_ScrollIndex + 4;
                    DrawMedicalList();
                }
			}
			if (sender == this.PicList6)
			{
                if (I_TotalListItems > 5)
                {
                    I_SelItemIndex = I_ScrollIndex + 5;
                    DrawMedicalList();
                }
			}
			if (sender == this.PicList7)
			{
                if (I_TotalListItems > 6)
                {
                    I_SelItemIndex = I_ScrollIndex + 6;
                    DrawMedicalList();
                }
			}
		}


        /// <summary>
        /// Ends a hold: the timer is reset to its initial 500 ms delay, then stopped, and both
        /// scroll flags are cleared. Then, on a row, the matching detail form opens.
        /// </summary>
        private void Mouse_Up(object sender, MouseEventArgs e)
		{
			HoldDownTimer.Interval = 500;
			HoldDownTimer.Enabled = false;
			Scroll_Down = false;
			Scroll_Up = false;

			//open sub screen
			if(sender == PicList1)
			{
                // A treatment row passes its fixed position 0 to 2 rather than an ID.
                if (Current_Screen == ScreenType.Treatment_Info)
                {
                    SubFormHelpInfo SubForm = new SubFormHelpInfo(0, this);
                    SubForm.Show();
                }
                else if (Current_Screen == ScreenType.Medical_Info && I_TotalListItems > 0)
                {
                    // Uses the row selected by this press's Mouse_Down, which for the same control
                    // always runs before this handler.
                    SubFormHelpInfo SubForm = new SubFormHelpInfo(XmlData.XMLMedical.Indication[I_SelItemIndex].ID, this);
                    SubForm.Show();
                }
			}
			if(sender == PicList2)
			{
                if (Current_Screen == ScreenType.Treatment_Info)
                {
                    SubFormHelpInfo SubForm = new SubFormHelpInfo(1, this);
                    SubForm.Show();
                }
                else if (Current_Screen == ScreenType.Medical_Info && I_TotalListItems > 1)
                {
                    SubFormHelpInfo SubForm = new SubFormHelpInfo(XmlData.XMLMedical.Indication[I_SelItemIndex].ID, this);
                    SubForm.Show();
                }
			}
			if(sender == PicList3)
			{
                if (Current_Screen == ScreenType.Treatment_Info)
                {
                    SubFormHelpInfo SubForm = new SubFormHelpInfo(2, this);
                    SubForm.Show();
                }
                else if (Current_Screen == ScreenType.Medical_Info && I_TotalListItems > 2)
                {
                    SubFormHelpInfo SubForm = new SubFormHelpInfo(XmlData.XMLMedical.Indication[I_SelItemIndex].ID, this);
                    SubForm.Show();
                }
			}
			// These rows are visible only on the medical screen, so only the item count is checked
			// before the selected ID is passed on.
			if(sender == PicList4 && I_TotalListItems > 3)
			{
                SubFormHelpInfo SubForm = new SubFormHelpInfo(XmlData.XMLMedical.Indication[I_SelItemIndex].ID, this);
				SubForm.Show();	
			}
			if(sender == PicList5 && I_TotalListItems > 4)
			{
                SubFormHelpInfo SubForm = new SubFormHelpInfo(XmlData.XMLMedical.Indication[I_SelItemIndex].ID, this);
				SubForm.Show();	
			}
			if(sender == PicList6 && I_TotalListItems > 5)
			{
                SubFormHelpInfo SubForm = new SubFormHelpInfo(XmlData.XMLMedical.Indication[I_SelItemIndex].ID, this);
				SubForm.Show();	
			}
			if(sender == PicList7 && I_TotalListItems > 6)
			{
                SubFormHelpInfo SubForm = new SubFormHelpInfo(XmlData.XMLMedical.Indication[I_SelItemIndex].ID, this);
				SubForm.Show();	
			}
		}

		/// <summary>
		/// Drags the slider from either the slider itself or the template's slider column, but only
		/// when the list is longer than seven items.
		/// </summary>
		private void Mouse_Move(object sender, MouseEventArgs e)
		{
			if(I_TotalListItems > TotalVisibleItems)
			{
				if(sender == ScrollButton)
				{
					// Dragging needs a pressed button and no active arrow scroll, so holding an
					// arrow and moving off it does not also drag the slider.
					if(!Scroll_Up && !Scroll_Down && e.Button != MouseButtons.None)
					{
						Move_Slider_Button();
					}
				}
				if(sender == HelpTemplate)
				{
					// The drag column is X 583 to 635 and Y 66 to 359 in template coordinates,
					// which is narrower than the column Mouse_Down tests.
					if(e.X > 582 && e.X < (582 + 54) && e.Y > 65 && e.Y < 360 && !Scroll_Up && !Scroll_Down && e.Button != MouseButtons.None)
					{
						Move_Slider_Button();
					}
				}
			}
		}


		/// <summary>
		/// The first tick comes after the initial 500 ms. The interval then drops to 100 ms, so a
		/// held arrow repeats faster until Mouse_Up restores 500.
		/// </summary>
		private void HoldDownTimer_Tick(object sender, EventArgs e)
		{
			Scroll_List();
			if(HoldDownTimer.Interval == 500)
			{
				HoldDownTimer.Interval = 100;
			}
		}

		/// <summary>
		/// Passes the text box handle to Program.HideCaret on every focus gain.
		/// </summary>
		private void ContraIndications_GotFocus(object sender, System.EventArgs e)
		{
			Program.HideCaret(ContraIndications.Handle);
        }


        #endregion




        /// <summary>
        /// Disposes the designer components container when it exists, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.HelpTemplate = new System.Windows.Forms.PictureBox();
			this.ContraIndications = new System.Windows.Forms.TextBox();
			this.ScrollButton = new System.Windows.Forms.PictureBox();
			this.PicList7 = new System.Windows.Forms.PictureBox();
			this.PicList6 = new System.Windows.Forms.PictureBox();
			this.PicList4 = new System.Windows.Forms.PictureBox();
			this.PicList3 = new System.Windows.Forms.PictureBox();
			this.PicList2 = new System.Windows.Forms.PictureBox();
			this.PicList5 = new System.Windows.Forms.PictureBox();
			this.PicList1 = new System.Windows.Forms.PictureBox();
			this.HoldDownTimer = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			// 
			// HelpTemplate
			// 
			this.HelpTemplate.BackColor = System.Drawing.Color.White;
			this.HelpTemplate.Location = new System.Drawing.Point(0, 0);
			this.HelpTemplate.Name = "HelpTemplate";
			this.HelpTemplate.Size = new System.Drawing.Size(800, 438);
			this.HelpTemplate.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Mouse_Move);
			this.HelpTemplate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.HelpTemplate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// ContraIndications
			// 
			this.ContraIndications.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(238)), ((System.Byte)(233)));
			this.ContraIndications.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ContraIndications.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
			this.ContraIndications.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(20)), ((System.Byte)(40)), ((System.Byte)(5)));
			this.ContraIndications.Location = new System.Drawing.Point(140, 43);
			this.ContraIndications.Multiline = true;
			this.ContraIndications.Name = "ContraIndications";
			this.ContraIndications.Size = new System.Drawing.Size(410, 328);
			this.ContraIndications.TabIndex = 12;
			this.ContraIndications.GotFocus += new System.EventHandler(this.ContraIndications_GotFocus);
			// 
			// ScrollButton
			// 
			this.ScrollButton.BackColor = System.Drawing.Color.White;
			this.ScrollButton.Location = new System.Drawing.Point(574, 65);
			this.ScrollButton.Name = "ScrollButton";
			this.ScrollButton.Size = new System.Drawing.Size(17, 62);
			this.ScrollButton.Visible = false;
			this.ScrollButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Mouse_Move);
			// 
			// PicList7
			// 
			this.PicList7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(238)), ((System.Byte)(233)));
			this.PicList7.Location = new System.Drawing.Point(139, 329);
			this.PicList7.Name = "PicList7";
			this.PicList7.Size = new System.Drawing.Size(411, 50);
			this.PicList7.Visible = false;
			this.PicList7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.PicList7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// PicList6
			// 
			this.PicList6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(238)), ((System.Byte)(233)));
			this.PicList6.Location = new System.Drawing.Point(139, 281);
			this.PicList6.Name = "PicList6";
			this.PicList6.Size = new System.Drawing.Size(411, 50);
			this.PicList6.Visible = false;
			this.PicList6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.PicList6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// PicList4
			// 
			this.PicList4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(238)), ((System.Byte)(233)));
			this.PicList4.Location = new System.Drawing.Point(139, 183);
			this.PicList4.Name = "PicList4";
			this.PicList4.Size = new System.Drawing.Size(411, 50);
			this.PicList4.Visible = false;
			this.PicList4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.PicList4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// PicList3
			// 
			this.PicList3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(238)), ((System.Byte)(233)));
			this.PicList3.Location = new System.Drawing.Point(139, 134);
			this.PicList3.Name = "PicList3";
			this.PicList3.Size = new System.Drawing.Size(411, 50);
			this.PicList3.Visible = false;
			this.PicList3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.PicList3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// PicList2
			// 
			this.PicList2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(238)), ((System.Byte)(233)));
			this.PicList2.Location = new System.Drawing.Point(139, 85);
			this.PicList2.Name = "PicList2";
			this.PicList2.Size = new System.Drawing.Size(411, 50);
			this.PicList2.Visible = false;
			this.PicList2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.PicList2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// PicList5
			// 
			this.PicList5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(238)), ((System.Byte)(233)));
			this.PicList5.Location = new System.Drawing.Point(139, 232);
			this.PicList5.Name = "PicList5";
			this.PicList5.Size = new System.Drawing.Size(411, 50);
			this.PicList5.Visible = false;
			this.PicList5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.PicList5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// PicList1
			// 
			this.PicList1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(238)), ((System.Byte)(233)));
			this.PicList1.Location = new System.Drawing.Point(139, 36);
			this.PicList1.Name = "PicList1";
			this.PicList1.Size = new System.Drawing.Size(411, 50);
			this.PicList1.Visible = false;
			this.PicList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.PicList1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// HoldDownTimer
			// 
			this.HoldDownTimer.Interval = 500;
			this.HoldDownTimer.Tick += new System.EventHandler(this.HoldDownTimer_Tick);
			// 
			// FormHelp
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(800, 438);
			this.ControlBox = false;
			this.Controls.Add(this.ScrollButton);
			this.Controls.Add(this.ContraIndications);
			this.Controls.Add(this.PicList7);
			this.Controls.Add(this.PicList6);
			this.Controls.Add(this.PicList4);
			this.Controls.Add(this.PicList3);
			this.Controls.Add(this.PicList2);
			this.Controls.Add(this.PicList5);
			this.Controls.Add(this.PicList1);
			this.Controls.Add(this.HelpTemplate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Location = new System.Drawing.Point(0, 42);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormHelp";
			this.Text = "MedicalForm";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

   }
}
