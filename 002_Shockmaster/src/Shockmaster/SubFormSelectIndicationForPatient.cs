/*
 * Shows a borderless picker for the patient in Patient[0] of the loaded treatment data. The list
 * holds three fixed entries, then each distinct treatment name from that patient's history, and
 * the chosen entry opens a screen on FormMain. The constructor groups treatment IDs by name and
 * draws the form. After that, every click, scroll tick or slider drag changes SelItemIndex or
 * ScrollIndex and repaints the six row PictureBoxes through DrawList. Holding a slider arrow
 * starts HoldDownTimer for auto-repeat, and a truncated selected row starts Comment_Delay, which
 * later shows the full text. Choosing a history entry copies that name's most recent treatment
 * into XmlData.XMLTempIndication, and the form closes itself after any choice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using System.Threading;


namespace Shockmaster
{
    public class SubFormSelectIndicationForPatient : Form
    {
        /// <summary>
        /// Number of row PictureBoxes; the list scrolls only when the combined list is longer than
        /// this.
        /// </summary>
        private const int TotalVisibleItems = 6;
        /// <summary>
        /// Top-edge range for ScrollButton in form pixels; slider positions are scaled against the
        /// 149-pixel span between the minimum and the maximum.
        /// </summary>
        private const int Scroll_Button_Y_Min = 115;
        private const int Scroll_Button_Y_Max = 264;

        /// <summary>
        /// Index into the combined list: 0 to 2 are the fixed entries, and 3 and up select
        /// IndicationNames[SelItemIndex - 3]; with -1, Load_Patient does nothing.
        /// </summary>
        private int SelItemIndex;         //Der Wert ist > = -1 da durch die Scroll-Funktionen die der obersten Projekte verschoben werden  
        /// <summary>
        /// Combined-list index of the item drawn in PicInd1, kept between 0 and TotalListItems -
        /// TotalVisibleItems.
        /// </summary>
        private int ScrollIndex;
        private int ScrollIndex_Previous;
        private int NrOfIndications;
        /// <summary>
        /// Distinct names plus the three fixed entries ahead of them.
        /// </summary>
        private int TotalListItems;
        private List<String> IndicationNames = new List<String>();
        /// <summary>
        /// Parallel to IndicationNames: entry k holds every treatment ID whose name equals
        /// IndicationNames[k].
        /// </summary>
        private List<List<int>> TreatmentID = new List<List<int>>();

        /// <summary>
        /// Set only while an arrow area of the slider is held; they tell Scroll_List which way to
        /// step and block dragging in Mouse_Move.
        /// </summary>
        private bool Scroll_Down = false;
        private bool Scroll_Up = false;


        private FormMain FormMain;

        private System.ComponentModel.IContainer components;
        private PictureBox SelectIndicationForPatientTemplate;
        private PictureBox OK_Cancel;
        private PictureBox ScrollButton;
        private PictureBox Slider;
        private PictureBox PicInd6;
        private PictureBox PicInd5;
        private PictureBox PicInd4;
        private PictureBox PicInd3;
        private PictureBox PicInd2;
        private PictureBox PicInd1;
        public System.Windows.Forms.Timer HoldDownTimer;
        public PictureBox Comment;
        public System.Windows.Forms.Timer Comment_Delay;


        #region Contructor, Initialisierung, Draw
        public SubFormSelectIndicationForPatient(FormMain FormMain)
        {
            InitializeComponent();

            this.FormMain = FormMain;

            // Each PictureBox gets its own blank bitmap sized to the control, because all drawing
            // in this form goes through Graphics.FromImage on these images.
            SelectIndicationForPatientTemplate.Image = new Bitmap(SelectIndicationForPatientTemplate.Width, SelectIndicationForPatientTemplate.Height);
            OK_Cancel.Image = new Bitmap(OK_Cancel.Width, OK_Cancel.Height);
            Slider.Image = new Bitmap(Slider.Width, Slider.Height);
            ScrollButton.Image = new Bitmap(ScrollButton.Width, ScrollButton.Height);
            PicInd1.Image = new Bitmap(PicInd1.Width, PicInd1.Height);
            PicInd2.Image = new Bitmap(PicInd2.Width, PicInd2.Height);
            PicInd3.Image = new Bitmap(PicInd3.Width, PicInd3.Height);
            PicInd4.Image = new Bitmap(PicInd4.Width, PicInd4.Height);
            PicInd5.Image = new Bitmap(PicInd5.Width, PicInd5.Height);
            PicInd6.Image = new Bitmap(PicInd6.Width, PicInd6.Height);

            Slider.Visible = true;
            ScrollButton.Visible = true;


            //Hintergrund der Treatments-List auf Grün setzen
            Graphics graphics = Graphics.FromImage(PicInd1.Image);
            // Rows start filled with the same green as their BackColor, so rows that DrawList
            // skips for a short list look empty.
            graphics.Clear(Color.FromArgb(202, 213, 134));
            graphics.Dispose();
            graphics = Graphics.FromImage(PicInd2.Image);
            graphics.Clear(Color.FromArgb(202, 213, 134));
            graphics.Dispose();
            graphics = Graphics.FromImage(PicInd3.Image);
            graphics.Clear(Color.FromArgb(202, 213, 134));
            graphics.Dispose();
            graphics = Graphics.FromImage(PicInd4.Image);
            graphics.Clear(Color.FromArgb(202, 213, 134));
            graphics.Dispose();
            graphics = Graphics.FromImage(PicInd5.Image);
            graphics.Clear(Color.FromArgb(202, 213, 134));
            graphics.Dispose();
            graphics = Graphics.FromImage(PicInd6.Image);
            graphics.Clear(Color.FromArgb(202, 213, 134));

            graphics.Dispose();

            SelItemIndex = -1;
            
            // Must run before TotalListItems is set, since it fills NrOfIndications.
            ComposeIndicationList();
            TotalListItems = NrOfIndications + 3;

            ScrollIndex = 0;
            ScrollIndex_Previous = 0;
            // Overrides the designer location so the button starts at the top of its range,
            // matching ScrollIndex 0.
            ScrollButton.Top = Scroll_Button_Y_Min;

            DrawFormElements();
        }


        private void DrawFormElements()
        {
            Graphics graphics;

            graphics = Graphics.FromImage(SelectIndicationForPatientTemplate.Image);
            graphics.DrawImage(Bitmaps.Template_Info, 0, 0);
            // The title needs Patient[0], so at least one patient row must be loaded before this
            // form is built.
            graphics.DrawString(XmlData.XMLPatientTreatmentFormData.Patient[0].First_Name + " " + XmlData.XMLPatientTreatmentFormData.Patient[0].Last_Name, Globals.Font_Size_1, Globals.BrushTitleTxt, 50, 16);

            graphics.Dispose();
            graphics = Graphics.FromImage(OK_Cancel.Image);
            graphics.DrawImage(Bitmaps.OK_Cancel, 0, 0);
            
            graphics.Dispose();
            graphics = Graphics.FromImage(Slider.Image);
            graphics.DrawImage(Bitmaps.Slider_Grey, 0, 0);

            graphics.Dispose();
            graphics = Graphics.FromImage(ScrollButton.Image);
            graphics.DrawImage(Bitmaps.Button_Slider, 0, 0);

            graphics.Dispose();

            DrawList();
        }


        /// <summary>
        /// Groups the patient's treatment rows by Name. The first row with a new name appends the
        /// name and a new ID list at the same index; later rows with that name append their ID to
        /// it. Example: rows A(1), B(2), A(5) give names [A, B], IDs [[1, 5], [2]] and
        /// NrOfIndications 2.
        /// </summary>
        private void ComposeIndicationList()
        {
            NrOfIndications = 0;
            for (int i = 0; i < XmlData.XMLPatientTreatmentFormData.Patient[0].GetTreatmentRows().Length; i++)
            {
                if (!IndicationNames.Contains(XmlData.XMLPatientTreatmentFormData.Patient[0].GetTreatmentRows()[i].Name))
                {
                    IndicationNames.Add(XmlData.XMLPatientTreatmentFormData.Patient[0].GetTreatmentRows()[i].Name);
                    TreatmentID.Add(new List<int>());
                    TreatmentID[NrOfIndications].Add(XmlData.XMLPatientTreatmentFormData.Patient[0].GetTreatmentRows()[i].ID);
 
                    NrOfIndications++;
                }
                else
                {
                    for (int j = 0; j < NrOfIndications; j++)
                    {
                        if (String.Compare(XmlData.XMLPatientTreatmentFormData.Patient[0].GetTreatmentRows()[i].Name, IndicationNames[j]) == 0)
                        {
                            TreatmentID[j].Add(XmlData.XMLPatientTreatmentFormData.Patient[0].GetTreatmentRows()[i].ID);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns the ID with the latest Date among the selected name's treatments and requires
        /// SelItemIndex &gt;= 3. The comparison is strict, so on equal dates the earlier ID in the
        /// list wins. Example: IDs [1, 5], where 5 has the later date, return 5.
        /// </summary>
        private int GetLastTreatment()
        {
            int LastTreatment = TreatmentID[SelItemIndex - 3][0];

            for (int i = 0; i < TreatmentID[SelItemIndex - 3].Count; i++)
            {
                if (DateTime.Compare(XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(TreatmentID[SelItemIndex - 3][i]).Date, XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(LastTreatment).Date) > 0)
                {
                    LastTreatment = TreatmentID[SelItemIndex - 3][i];
                }
            }
            return LastTreatment;
        }


        private void ConvertTreatmentToTempIndication(int TreatmentID)
        {
            // Clearing first discards any earlier temporary indication, so the rows added below
            // are its only content.
            XmlData.XMLTempIndication.Clear();

            // Only the name and Free_Mode are taken from the treatment. The new row's ID becomes
            // XMLSelectedIndicationID, and the sequence rows below are attached to that row.
            XmlData.XMLSelectedIndicationID = XmlData.XMLTempIndication.Indication.AddIndicationRow(XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(TreatmentID).Name, "", "", 0, XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(TreatmentID).Free_Mode, XmlData.IndicationsVersion).ID;

            int NewID = 0, NewPicID = 0;

            // Each sequence copies name, applicator, pressure, shocks and frequency, and its
            // remaining numeric fields are zero.
            for (int i = 0; i < XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(TreatmentID).GetSequenceRows().Length; i++)
            {
                NewID = XmlData.XMLTempIndication.Sequence.AddSequenceRow(XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID), XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(TreatmentID).GetSequenceRows()[i].Name, "", XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(TreatmentID).GetSequenceRows()[i].Applicator, 0, 0, 0, 0, XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(TreatmentID).GetSequenceRows()[i].Pressure, XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(TreatmentID).GetSequenceRows()[i].Shocks, XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(TreatmentID).GetSequenceRows()[i].Frequency, 0, 0, 0).ID;
                for (int j = 0; j < XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(TreatmentID).GetSequenceRows()[i].GetTreatmentPicRows().Length; j++)
                {
                    // Picture IDs count up from 0 across all sequences, so two sequences with two
                    // pictures each get 0, 1, 2 and 3.
                    XmlData.XMLTempIndication.TreatmentPic.AddTreatmentPicRow(NewPicID, XmlData.XMLTempIndication.Sequence.FindByID(NewID), XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(TreatmentID).GetSequenceRows()[i].GetTreatmentPicRows()[j].TreatmentPicPath);
                    NewPicID++;
                }
            }
        }
        #endregion

        /// <summary>
        /// Repaints the rows for the current ScrollIndex: row k (0-based) shows combined item
        /// ScrollIndex + k, which for names is IndicationNames[ScrollIndex + k - 3].
        /// </summary>
        private void DrawList()
        {
            int i = 0;
            // The slider drag compares its index with the one drawn last.
            ScrollIndex_Previous = ScrollIndex;

            //Fixe Elemente
            if (ScrollIndex == 0)
            {
                i = 0;
                // Fixed entries are drawn in the blue text style, names in grey.
                DrawListItem(PicInd1, XmlData.XMLSelectedStringRow.SelIndList_txt, SelItemIndex - ScrollIndex == 0, true);
                DrawListItem(PicInd2, XmlData.XMLSelectedStringRow.SelIndBody_txt, SelItemIndex - ScrollIndex == 1, true);
                DrawListItem(PicInd3, (XmlData.XMLSelectedStringRow.Free_txt  +  " " + XmlData.XMLSelectedStringRow.Indication_txt), SelItemIndex - ScrollIndex == 2, true);
            }
            else if (ScrollIndex == 1)
            {
                i = 1;
                DrawListItem(PicInd1, XmlData.XMLSelectedStringRow.SelIndBody_txt, SelItemIndex - ScrollIndex == 0, true);
                DrawListItem(PicInd2, (XmlData.XMLSelectedStringRow.Free_txt +  " " + XmlData.XMLSelectedStringRow.Indication_txt), SelItemIndex - ScrollIndex == 1, true);
                DrawListItem(PicInd3, IndicationNames[0], SelItemIndex - ScrollIndex == 2, false);
            }
            else if (ScrollIndex == 2)
            {
                // Here only the free entry is still in view, so rows 2 and 3 already show the
                // first two names.
                i = 2;
                DrawListItem(PicInd1, (XmlData.XMLSelectedStringRow.Free_txt + " " + XmlData.XMLSelectedStringRow.Indication_txt), SelItemIndex - ScrollIndex == 0, true);
                DrawListItem(PicInd2, IndicationNames[0], SelItemIndex - ScrollIndex == 1, false);
                DrawListItem(PicInd3, IndicationNames[1], SelItemIndex - ScrollIndex == 2, false);
            }
            //Scrollbare Elemente
            else
            {
                // From ScrollIndex 3 on, every row is a name, and i - 3 maps row 1's combined
                // index back into IndicationNames.
                i = ScrollIndex;
                DrawListItem(PicInd1, IndicationNames[i - 3], SelItemIndex - ScrollIndex == 0, false);
                DrawListItem(PicInd2, IndicationNames[i - 2], SelItemIndex - ScrollIndex == 1, false);
                DrawListItem(PicInd3, IndicationNames[i - 1], SelItemIndex - ScrollIndex == 2, false);
            }


            // Rows 4 to 6 are drawn only when their item exists. With two names (five items) at
            // ScrollIndex 0, row 6 is skipped and keeps whatever was last painted there.
            if ((TotalListItems - ScrollIndex) > 3)
            {
                DrawListItem(PicInd4, IndicationNames[i], SelItemIndex - ScrollIndex == 3, false);
            }
            if ((TotalListItems - ScrollIndex) > 4)
            {
                DrawListItem(PicInd5, IndicationNames[i + 1], SelItemIndex - ScrollIndex == 4, false);
            }
            if ((TotalListItems - ScrollIndex) > 5)
            {
                DrawListItem(PicInd6, IndicationNames[i + 2], SelItemIndex - ScrollIndex == 5, false);
            }
        }

        private void DrawListItem(PictureBox PicItem, String TxtItem, Boolean Selected, Boolean Blue)
        {
            Graphics graphics;

            graphics = Graphics.FromImage(PicItem.Image);
            // The text is cut to fit the row width minus 5 pixels; the comparison further down
            // detects whether anything was cut.
            String TruncString = Globals.Truncate_String(graphics, PicItem.Width - 5, TxtItem, Globals.Font_Size_2);

            if (Selected)
            {
                // A selected row draws the Selection_Green bitmap over the row instead of clearing
                // it.
                graphics.DrawImage(Bitmaps.Selection_Green, 0, 0);
                graphics.DrawString(TruncString, Globals.Font_Size_2, Globals.BrushListSelTxt, 4, 3);
                // For shortened text, the Comment box is sized to the full text in the larger font
                // plus 10 pixels and placed 10 pixels right of and below the row's corner. It is
                // shown only after Comment_Delay fires.
                if (TruncString != TxtItem)
                {
                    Comment.Width = (Int32)graphics.MeasureString(TxtItem, Globals.Font_Size_1).Width + 10;
                    // A new bitmap is made on every redraw of a truncated selected row, so the
                    // previous one is released first.
                    if (Comment.Image != null) Comment.Image.Dispose();
                    Comment.Image = new Bitmap(Comment.Width, Comment.Height);
                    // The row's Graphics is released here and the variable is reused, so the
                    // Dispose at the end closes the Comment graphics instead.
                    graphics.Dispose();
                    graphics = Graphics.FromImage(Comment.Image);
                    graphics.Clear(Color.LightGray);
                    graphics.DrawString(TxtItem, Globals.Font_Size_1, Globals.BrushListGreyTxt, 4, 4);
                    Comment.Location = new Point(PicItem.Location.X + 10, PicItem.Location.Y + 10);
                    Comment_Delay.Enabled = true;
                }

            }
            else
            {
                graphics.Clear(Color.FromArgb(202, 213, 134));

                if (Blue == true)
                {
                    graphics.DrawString(TruncString, Globals.Font_Size_2, Globals.BrushListBlueDarkTxt, 4, 3);
                }
                else
                {
                    graphics.DrawString(TruncString, Globals.Font_Size_2, Globals.BrushListGreyTxt, 4, 3);
                }
            }
            // Refresh makes the control show the changed bitmap at once.
            PicItem.Refresh();
            graphics.Dispose();
        }


        #region MouseDown, MouseUp, MouseMove
        /// <summary>
        /// Shared handler for the OK/Cancel image, the slider, the six rows and Comment; any press
        /// first hides a shown or pending full-text box.
        /// </summary>
        private void Mouse_Down(object sender, MouseEventArgs e)
        {
            Comment.Hide();
            Comment_Delay.Enabled = false;

            //OK - Cancel
            if (sender == OK_Cancel)
            {
                // The OK/Cancel image is split by X: left of 70 acts as OK, right of 120 as
                // Cancel, and presses between do nothing.
                if (e.X < 70)
                {
                    Load_Patient();
                    //ATTENTION !!!!!!!!
                    //Jumps to next page sequences, but in the correct indication freemode version!
                }
                if (e.X > 120)
                {
                    // Cancel clears the patient selection before closing.
                    XmlData.XMLSelectedPatientID = -1;

                    this.Close();
                    this.Dispose();
                }
            }

            //Slider
            if (sender == Slider)
            {
                // The timer starts for any slider press, but its ticks only scroll while Scroll_Up
                // or Scroll_Down is set; Mouse_Up stops it.
                HoldDownTimer.Enabled = true;
                // The slider's top strip and the area beneath y 270 act as arrows that step one
                // row at once. The middle track jumps the button to the pointer, but only when the
                // list can scroll.
                if (e.Y < 52)
                {
                    Scroll_Up = true;
                    Scroll_List();
                }
                else if (e.Y > 270)
                {
                    Scroll_Down = true;
                    Scroll_List();
                }
                else if (TotalListItems > TotalVisibleItems)
                {
                    Move_Slider_Button();
                }
            }

            //Treatments-List
            if (sender == PicInd1)
            {
                // A row click selects combined item ScrollIndex plus the row offset and repaints
                // to move the highlight.
                SelItemIndex = ScrollIndex;
                DrawList();
            }
            if (sender == PicInd2)
            {
                SelItemIndex = ScrollIndex + 1;
                DrawList();
            }
            if (sender == PicInd3)
            {
                SelItemIndex = ScrollIndex + 2;
                DrawList();
            }
            if (sender == PicInd4)
            {
                // Checking the total is enough. Scrolling needs more than six items, so at
                // ScrollIndex > 0 rows 4 to 6 always hold an item; at ScrollIndex 0, row 4 exists
                // only with at least one name.
                if (TotalListItems > 3)
                {
                    SelItemIndex = ScrollIndex + 3;
                    DrawList();
                }
            }
            if (sender == PicInd5)
            {
                if (TotalListItems > 4)
                {
                    SelItemIndex = ScrollIndex + 4;
                    DrawList();
                }
            }
            if (sender == PicInd6)
            {
                if (TotalListItems > 5)
                {
                    SelItemIndex = ScrollIndex + 5;
                    DrawList();
                }
            }
        }

        /// <summary>
        /// Wired only to the slider. Resetting the interval makes the next press wait 500 ms again
        /// before repeating, and clearing the flags re-enables dragging.
        /// </summary>
        public virtual void Mouse_Up(object sender, MouseEventArgs e)
        {
            HoldDownTimer.Enabled = false;
            HoldDownTimer.Interval = 500;

            Scroll_Down = false;
            Scroll_Up = false;
        }

        /// <summary>
        /// Drags the button while a mouse button is held over the button or the slider's middle
        /// track. This happens only when the list can scroll and no arrow scrolling is active.
        /// </summary>
        private void Mouse_Move(object sender, MouseEventArgs e)
        {
            if (TotalListItems > TotalVisibleItems)
            {
                if ((sender == ScrollButton) && (!Scroll_Up) && (!Scroll_Down))
                {
                    if (e.Button != MouseButtons.None)
                    {
                        Move_Slider_Button();
                    }
                }
                if (sender == Slider && e.Y > 52 && e.Y < 270)
                {
                    if ((!Scroll_Up) && (!Scroll_Down))
                    {
                        if (e.Button != MouseButtons.None)
                        {
                            Move_Slider_Button();
                        }
                    }
                }
            }
        }
        #endregion

        #region Timer
        /// <summary>
        /// Repeats the arrow step while it is held: one step happens on the press, then ticks come
        /// at 500 ms and every 100 ms after (600, 700, ...) until Mouse_Up.
        /// </summary>
        private void HoldDownTimer_Tick(object sender, EventArgs e)
        {
            Scroll_List();

            if (HoldDownTimer.Interval == 500)
            {
                HoldDownTimer.Interval = 100;
            }
        }

        /// <summary>
        /// Fires once, 1000 ms after a truncated row was selected, and raises the full-text box
        /// above the other controls.
        /// </summary>
        private void Comment_Delay_Tick(object sender, EventArgs e)
        {
            Comment_Delay.Enabled = false;
            Comment.Show();
            Comment.BringToFront();
            this.Refresh();
        }
        #endregion

        #region DoubleClick
        /// <summary>
        /// The MouseDown that precedes a double click has already set SelItemIndex to this row, so
        /// this only confirms it.
        /// </summary>
        private void PicInd1_DoubleClick(object sender, EventArgs e)
        {
            Load_Patient();
        }

        private void PicInd2_DoubleClick(object sender, EventArgs e)
        {
            Load_Patient();
        }

        private void PicInd3_DoubleClick(object sender, EventArgs e)
        {
            Load_Patient();
        }

        private void PicInd4_DoubleClick(object sender, EventArgs e)
        {
            Load_Patient();
        }

        private void PicInd5_DoubleClick(object sender, EventArgs e)
        {
            Load_Patient();
        }

        private void PicInd6_DoubleClick(object sender, EventArgs e)
        {
            Load_Patient();
        }
        #endregion
        
        /// <summary>
        /// Moves one row in the direction of the active flag, staying within 0 to TotalListItems -
        /// TotalVisibleItems, then redraws and moves the button to match. Example: 8 items allow
        /// ScrollIndex 0 to 2.
        /// </summary>
        private void Scroll_List()
        {
            if (Scroll_Down == true)
            {
                if (ScrollIndex < TotalListItems - TotalVisibleItems)
                {
                    ScrollIndex++; 
                    DrawList();
                    UpdateScrollButtonPosition();
                }
            }
            if (Scroll_Up == true)
            {
                if (ScrollIndex > 0)
                {
                    ScrollIndex--;
                    DrawList();
                    UpdateScrollButtonPosition();
                }
            }
        }

        private void Move_Slider_Button()
        {
            int ButtonTop;

            Comment.Hide();
            Comment_Delay.Enabled = false;

            //Holt die Y-Koordinate der Maus
            System.Drawing.Point MousePosition;
            // Control.MousePosition is in screen coordinates; subtracting the form's location
            // gives form coordinates, which match the client area because the form has no border.
            MousePosition = System.Drawing.Point.Add(Control.MousePosition, new System.Drawing.Size(-this.Location.X, -this.Location.Y));
            // Centres the button on the pointer.
            ButtonTop = MousePosition.Y - ScrollButton.Height / 2;

            if ( ButtonTop > Scroll_Button_Y_Max)
            {
                ScrollButton.Top = Scroll_Button_Y_Max;
            }
            else if (ButtonTop < Scroll_Button_Y_Min)
            {
                ScrollButton.Top = Scroll_Button_Y_Min;
            }
            else if (((ScrollButton.Top - ButtonTop) > 4) || ((ButtonTop - ScrollButton.Top) > 4))
            {
                ScrollButton.Top = ButtonTop;
            }

            // Scales the button's offset within its 149-pixel range to the scroll range with
            // integer division. With 10 items (4 extra), a top of 190 gives 75 * 4 / 149 = 2, and
            // only the maximum top 264 reaches 4.
            ScrollIndex = ((ScrollButton.Top - Scroll_Button_Y_Min) * (TotalListItems - TotalVisibleItems)) / (Scroll_Button_Y_Max - Scroll_Button_Y_Min);
            // Rows are redrawn only when the offset changed.
            if (ScrollIndex != ScrollIndex_Previous)
            {
                DrawList();
                ScrollIndex_Previous = ScrollIndex;
            }
        }

        /// <summary>
        /// Places the button after an arrow step: the first offset at the top, the last at the
        /// bottom, the others spread evenly.
        /// </summary>
        private void UpdateScrollButtonPosition()
        {
            int NrScrollPositions = TotalListItems - TotalVisibleItems + 1;

            if ((NrScrollPositions >= 2) && (ScrollIndex > 0))
            {
                // With only two positions the second one is the last, so it goes to the bottom.
                if ((ScrollIndex + 1 < NrScrollPositions) && (NrScrollPositions != 2))
                {
                    // With 10 items there are 5 positions, so the step is 149 / 4 = 37.25, and
                    // ScrollIndex 2 puts the top at 115 + 74 = 189.
                    double ScrollStepSize = (Scroll_Button_Y_Max - Scroll_Button_Y_Min) / (NrScrollPositions - 1.0);
                    ScrollButton.Top = Scroll_Button_Y_Min + (int)(ScrollIndex * ScrollStepSize);
                }
                else
                {
                    ScrollButton.Top = Scroll_Button_Y_Max;
                }
            }
            else
            {
                ScrollButton.Top = Scroll_Button_Y_Min;
            }
        }


        /// <summary>
        /// Acts on the current selection and then closes the form; with nothing selected the form
        /// stays open.
        /// </summary>
        private void Load_Patient()
        {
            if (SelItemIndex != -1)
            {
                Comment.Hide();
                Comment_Delay.Enabled = false;

                if (SelItemIndex == 0)
                {
                    // Entry 0 opens the indication menu and entry 1 the body-area screen; each
                    // target is drawn before FormMain switches to it.
                    this.FormMain.FormIndications.DrawMenuItems(true);
                    this.FormMain.GotoMenu(FormMain.MenuType.Indications);

                }
                else if (SelItemIndex == 1)
                {
                    this.FormMain.FormBodyArea.DrawFormElements(true);
                    this.FormMain.GotoMenu(FormMain.MenuType.BodyArea);

                }
                else if (SelItemIndex == 2)
                {
                    // The free entry selects no indication (-1) and initialises the treatment
                    // sequences with false, where a history entry passes true.
                    XmlData.XMLSelectedIndicationID = -1;
                    this.FormMain.FormTreatment.Initialise_Sequences(false);
                    this.FormMain.GotoMenu(FormMain.MenuType.Treatment);
                }
                else
                {
                    // ConvertTreatmentToTempIndication also sets XMLSelectedIndicationID, and both
                    // happen before the treatment screen is initialised.
                    ConvertTreatmentToTempIndication(GetLastTreatment());
                    this.FormMain.FormTreatment.Initialise_Sequences(true);
                    this.FormMain.GotoMenu(FormMain.MenuType.Treatment);

                }
                
                // The form is disposed on every successful choice, so nothing may use it
                // afterwards.
                this.Close();
                this.Dispose();

            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Releases the designer components, then the form and its controls through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rows are 47 pixels high and placed 46 apart, so neighbours overlap by one pixel.
        /// Controls added earlier lie in front, putting Comment above everything and the template
        /// behind. ScrollButton has only MouseMove, so dragging it relies on a pressed button in
        /// Mouse_Move.
        /// </summary>
        private void InitializeComponent()
        {
            this.SelectIndicationForPatientTemplate = new PictureBox();
            this.OK_Cancel = new PictureBox();
            this.ScrollButton = new PictureBox();
            this.Slider = new PictureBox();
            this.PicInd6 = new PictureBox();
            this.PicInd5 = new PictureBox();
            this.PicInd4 = new PictureBox();
            this.PicInd3 = new PictureBox();
            this.PicInd2 = new PictureBox();
            this.PicInd1 = new PictureBox();
            this.HoldDownTimer = new System.Windows.Forms.Timer();
            this.Comment = new PictureBox();
            this.Comment_Delay = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // SelectIndicationForPatientTemplate
            // 
            this.SelectIndicationForPatientTemplate.BackColor = Color.White;
            this.SelectIndicationForPatientTemplate.Location = new Point(0, 0);
            this.SelectIndicationForPatientTemplate.Name = "SelectIndicationForPatientTemplate";
            this.SelectIndicationForPatientTemplate.Size = new Size(800, 438);
            // 
            // OK_Cancel
            // 
            this.OK_Cancel.BackColor = Color.White;
            this.OK_Cancel.Location = new Point(306, 363);
            this.OK_Cancel.Name = "OK_Cancel";
            this.OK_Cancel.Size = new Size(187, 61);
            this.OK_Cancel.MouseDown += new MouseEventHandler(this.Mouse_Down);
            // 
            // ScrollButton
            // 
            this.ScrollButton.BackColor = Color.White;
            this.ScrollButton.Location = new Point(673, 174);
            this.ScrollButton.Name = "ScrollButton";
            this.ScrollButton.Size = new Size(17, 62);
            this.ScrollButton.MouseMove += new MouseEventHandler(this.Mouse_Move);
            // 
            // Slider
            // 
            this.Slider.BackColor = Color.White;
            this.Slider.Location = new Point(653, 56);
            this.Slider.Name = "Slider";
            this.Slider.Size = new Size(61, 329);
            this.Slider.MouseMove += new MouseEventHandler(this.Mouse_Move);
            this.Slider.MouseDown += new MouseEventHandler(this.Mouse_Down);
            this.Slider.MouseUp += new MouseEventHandler(this.Mouse_Up);
            // 
            // PicInd6
            // 
            this.PicInd6.BackColor = Color.FromArgb(202, 213, 134);
            this.PicInd6.Location = new Point(113, 302);
            this.PicInd6.Name = "PicInd6";
            this.PicInd6.Size = new Size(541, 47);
            this.PicInd6.DoubleClick += new EventHandler(this.PicInd6_DoubleClick);
            this.PicInd6.MouseDown += new MouseEventHandler(this.Mouse_Down);
            // 
            // PicInd5
            // 
            this.PicInd5.BackColor = Color.FromArgb(202, 213, 134);
            this.PicInd5.Location = new Point(113, 256);
            this.PicInd5.Name = "PicInd5";
            this.PicInd5.Size = new Size(541, 47);
            this.PicInd5.DoubleClick += new EventHandler(this.PicInd5_DoubleClick);
            this.PicInd5.MouseDown += new MouseEventHandler(this.Mouse_Down);
            // 
            // PicInd4
            // 
            this.PicInd4.BackColor = Color.FromArgb(202, 213, 134);
            this.PicInd4.Location = new Point(113, 210);
            this.PicInd4.Name = "PicInd4";
            this.PicInd4.Size = new Size(541, 47);
            this.PicInd4.DoubleClick += new EventHandler(this.PicInd4_DoubleClick);
            this.PicInd4.MouseDown += new MouseEventHandler(this.Mouse_Down);
            // 
            // PicInd3
            // 
            this.PicInd3.BackColor = Color.FromArgb(202, 213, 134);
            this.PicInd3.Location = new Point(113, 164);
            this.PicInd3.Name = "PicInd3";
            this.PicInd3.Size = new Size(541, 47);
            this.PicInd3.DoubleClick += new EventHandler(this.PicInd3_DoubleClick);
            this.PicInd3.MouseDown += new MouseEventHandler(this.Mouse_Down);
            // 
            // PicInd2
            // 
            this.PicInd2.BackColor = Color.FromArgb(202, 213, 134);
            this.PicInd2.Location = new Point(113, 118);
            this.PicInd2.Name = "PicInd2";
            this.PicInd2.Size = new Size(541, 47);
            this.PicInd2.DoubleClick += new EventHandler(this.PicInd2_DoubleClick);
            this.PicInd2.MouseDown += new MouseEventHandler(this.Mouse_Down);
            // 
            // PicInd1
            // 
            this.PicInd1.BackColor = Color.FromArgb(202, 213, 134);
            this.PicInd1.Location = new Point(113, 72);
            this.PicInd1.Name = "PicInd1";
            this.PicInd1.Size = new Size(541, 47);
            this.PicInd1.DoubleClick += new EventHandler(this.PicInd1_DoubleClick);
            this.PicInd1.MouseDown += new MouseEventHandler(this.Mouse_Down);
            // 
            // HoldDownTimer
            // 
            this.HoldDownTimer.Interval = 500;
            this.HoldDownTimer.Tick += new EventHandler(this.HoldDownTimer_Tick);
            // 
            // Comment
            // 
            this.Comment.BackColor = Color.LightGray;
            this.Comment.Location = new Point(3, 403);
            this.Comment.Name = "Comment";
            this.Comment.Size = new Size(184, 32);
            this.Comment.Visible = false;
            this.Comment.MouseDown += new MouseEventHandler(this.Mouse_Down);
            // 
            // Comment_Delay
            // 
            this.Comment_Delay.Interval = 1000;
            this.Comment_Delay.Tick += new EventHandler(this.Comment_Delay_Tick);
            // 
            // SubFormSelectIndicationForPatient
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(800, 438);
            this.ControlBox = false;
            this.Controls.Add(this.Comment);
            this.Controls.Add(this.ScrollButton);
            this.Controls.Add(this.Slider);
            this.Controls.Add(this.PicInd6);
            this.Controls.Add(this.PicInd5);
            this.Controls.Add(this.PicInd4);
            this.Controls.Add(this.PicInd3);
            this.Controls.Add(this.PicInd2);
            this.Controls.Add(this.PicInd1);
            this.Controls.Add(this.OK_Cancel);
            this.Controls.Add(this.SelectIndicationForPatientTemplate);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(0, 42);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubFormSelectIndicationForPatient";
            this.Text = "SubFormSelectIndicationForPatient";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
