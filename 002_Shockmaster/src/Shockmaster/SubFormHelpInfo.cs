/*
 * Shows a borderless, topmost help panel for one item chosen in FormHelp, drawing its content into
 * bitmaps held by picture boxes. The constructor reads FormHelp.Current_Screen to decide which
 * buttons, textbox and muscle picture are visible, then calls DrawFormElements. DrawFormElements
 * paints the template, titles and field text from XmlData, and fills InfoTextbox with the longer
 * text. Mouse_Down serves the template and both arrow buttons: it closes the form, scrolls the
 * textbox, or steps Current_Applicator or Screen_Number and redraws. The bitmaps must exist before
 * any drawing, so the constructor creates them right after InitializeComponent.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Drawing.Text;

namespace Shockmaster
{
    /// <summary>
    /// The screen kind is read from the owning FormHelp on every draw and click, so the layout
    /// follows that form's Current_Screen value at that moment.
    /// </summary>
    public class SubFormHelpInfo : Form
    {
        /// <summary>
        /// On Treatment_Info, 0, 1 and 2 pick applicator data, application text and setting
        /// parameters; on the other screens it is the key passed to FindByID.
        /// </summary>
        private int selected_ID; // this is the ID of the selected item eg. the 6th muscle or the 2nd indication
        /// <summary>
        /// Index into XmlData.XMLTreatment.Applicator, stepped by the arrow buttons; it also names
        /// the image file, so index 0 loads "1_Green.jpg" from ApplicatorsDir.
        /// </summary>
        private int Current_Applicator = 0;
        /// <summary>
        /// Used only on the Anatomical screen: 1 shows origin, insertion and action; 2 shows
        /// innervation and arterial supply.
        /// </summary>
        private int Screen_Number;
        private FormHelp FormHelp;
        #region DesignerAdded

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region DesignerAdded

        private PictureBox MusclePicture;
        public PictureBox ButtonNext;
        public PictureBox ButtonPrevious;
        private PictureBox HelpInfoTemplate;
        private TextBox InfoTextbox;
        #endregion

        public SubFormHelpInfo(int selected_ID, FormHelp FormHelp)
        {
            this.FormHelp = FormHelp;

            InitializeComponent();

            this.selected_ID = selected_ID;
            
            // Blank bitmaps take the sizes set in InitializeComponent. DrawFormElements and the
            // button art draw into them through Graphics.FromImage, which needs a non-null Image,
            // so they must exist before the switch below.
            HelpInfoTemplate.Image = new Bitmap(HelpInfoTemplate.Width, HelpInfoTemplate.Height);
            MusclePicture.Image = new Bitmap(MusclePicture.Width, MusclePicture.Height);

            ButtonNext.Image = new Bitmap(ButtonNext.Width, ButtonNext.Height);
            ButtonPrevious.Image = new Bitmap(ButtonPrevious.Width, ButtonPrevious.Height);
            // Button art is drawn once here; later redraws repaint only the template and the
            // muscle picture.
            Graphics gr = Graphics.FromImage(ButtonNext.Image);
            gr.DrawImage(Bitmaps.Button_Next_Green, 0, 0);
            gr.Dispose();
            gr = Graphics.FromImage(ButtonPrevious.Image);
            gr.DrawImage(Bitmaps.Button_Previous_Green, 0, 0);
            gr.Dispose();

            // Language ID 14 gets the simsun font and every other language gets Arial, both at 14
            // points, replacing the designer's 16-point Arial.
            if (XmlData.XMLParameters.Params[0].LanguageID == 14)
            {
                InfoTextbox.Font = new Font("simsun", 14, FontStyle.Regular);
            }
            else
            {
                InfoTextbox.Font = new Font("Arial", 14, FontStyle.Regular);
            }
            switch (FormHelp.Current_Screen)
            {
                case FormHelp.ScreenType.Treatment_Info:
                    //prepare the gui...
                    ButtonPrevious.Visible = false;
                    ButtonNext.Visible = false;

                    // Only the applicator page (ID 0) pages through several entries, so only it
                    // shows Next. Next moves to x 698, inside the area MusclePicture would cover,
                    // which is free because MusclePicture is hidden on this screen.
                    if (selected_ID == 0)
                    {
                        Current_Applicator = 0; // this is just double security
                        InfoTextbox.Visible = false;
                        ButtonNext.Location = new Point(698, 304);
                        ButtonNext.Visible = true;
                        ButtonPrevious.Visible = false;

                    }
                    else
                    {
                        // The application and setting pages are single text pages read through the
                        // scrollable InfoTextbox, with no paging.
                        InfoTextbox.Visible = true;
                        ButtonNext.Visible = false;
                        ButtonPrevious.Visible = false;
                    }

                    MusclePicture.Visible = false;
                    DrawFormElements(false);

                    break;

                case FormHelp.ScreenType.Anatomical:

                    // Anatomical items start on page 1 with Previous hidden. An entry with
                    // non-empty General text fits on one page, so Next appears only when General
                    // is empty.
                    Screen_Number = 1;
                    ButtonPrevious.Visible = false;
                    //Case 2 is either the next screen or the actual explanation screen
                    if (XmlData.XMLAnatomical.Explanation.FindByID(selected_ID).General.Length > 0)
                    {
                        ButtonNext.Visible = false;
                    }
                    else
                    {
                        ButtonNext.Visible = true;
                    }
                    // Anatomical text is drawn straight into the template bitmap, so the textbox
                    // is hidden while the muscle picture keeps its default visibility.
                    InfoTextbox.Visible = false;
                    //..and draw the form
                    DrawFormElements(true);

                    break;

                case FormHelp.ScreenType.Medical_Info:

                    //prepare the gui...
                    ButtonPrevious.Visible = false;
                    ButtonNext.Visible = false;
                    // Indication text goes to the textbox; the bitmap gets only the title and the
                    // scroll arrows.
                    InfoTextbox.Visible = true;
                    MusclePicture.Visible = false;
                    //..and draw the form
                    DrawFormElements(false);

                    break;
            }
        }

        /// <summary>
        /// Starts each call by drawing Bitmaps.Template_HelpInfo over the whole template bitmap,
        /// wiping earlier text, then draws the current screen's content on top. DrawMuscle also
        /// repaints MusclePicture; the arrow handlers pass false because the muscle image stays the
        /// same between anatomical pages.
        /// </summary>
        private void DrawFormElements(bool DrawMuscle)
        {
            Graphics gr = Graphics.FromImage(HelpInfoTemplate.Image);
            gr.DrawImage(Bitmaps.Template_HelpInfo, 0, 0);

            switch (FormHelp.Current_Screen)
            {
                case FormHelp.ScreenType.Treatment_Info:
                    // The fill uses the same colour as InfoTextbox's background, so the borderless
                    // textbox blends into the panel.
                    SolidBrush brush = new SolidBrush(Color.FromArgb(202, 213, 134));
                    gr.FillRectangle(brush, 42, 59, 712, 295);
                    brush.Dispose();
                    switch (selected_ID)
                    {
                        //here we display the applicator information...
                        case 0:
                            gr.DrawString(XmlData.XMLSelectedStringRow.Applicator_txt, Globals.Font_Size_1, Globals.BrushTitleTxt, 50, 16);
                            // The file name is the index plus one; for example, index 2 loads
                            // "3_Green.jpg".
                            gr.DrawImage(Bitmaps.LoadPictureFromDisk(Globals.ApplicatorsDir + (Current_Applicator + 1) + "_Green.jpg", true), 50, 75);
                            gr.DrawString(XmlData.XMLSelectedStringRow.Name_txt, Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 160, 80);
                            gr.DrawString(XmlData.XMLSelectedStringRow.Diameter_txt + ":", Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 160, 130);
                            gr.DrawString(XmlData.XMLSelectedStringRow.Application_txt + ":", Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 160, 180);
                            // For applicator index 6, the penetration and energy density labels
                            // are left out.
                            if (Current_Applicator != 6)
                                gr.DrawString(XmlData.XMLSelectedStringRow.Penetration_txt + ":", Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 160, 270);
                            if (Current_Applicator != 6)
                                gr.DrawString(XmlData.XMLSelectedStringRow.Energy_Density_txt + ":", Globals.Font_Size_1_Bold, Globals.BrushTextTxt, 160, 320);
                            // Values are drawn into rectangles starting at x 345 so long strings
                            // wrap; Application gets 93 px of height instead of 43 to allow extra
                            // lines.
                            gr.DrawString(XmlData.XMLTreatment.Applicator.FindByID(Current_Applicator).Name, Globals.Font_Size_1, Globals.BrushTextTxt, new RectangleF(345, 80, 385, 43));
                            gr.DrawString(XmlData.XMLTreatment.Applicator.FindByID(Current_Applicator).Diameter, Globals.Font_Size_1, Globals.BrushTextTxt, new RectangleF(345, 130, 385, 43));
                            gr.DrawString(XmlData.XMLTreatment.Applicator.FindByID(Current_Applicator).Application, Globals.Font_Size_1, Globals.BrushTextTxt, new RectangleF(345, 180, 385, 93));
                            gr.DrawString(XmlData.XMLTreatment.Applicator.FindByID(Current_Applicator).Penetration, Globals.Font_Size_1, Globals.BrushTextTxt, new RectangleF(345, 270, 385, 43));
                            gr.DrawString(XmlData.XMLTreatment.Applicator.FindByID(Current_Applicator).EnergyDensity, Globals.Font_Size_1, Globals.BrushTextTxt, new RectangleF(345, 320, 385, 43));
                            break;

                        //here we display the application parameters
                        case 1:
                            gr.DrawString(XmlData.XMLSelectedStringRow.Application_txt, Globals.Font_Size_1, Globals.BrushTitleTxt, 50, 16);
                            InfoTextbox.Text = XmlData.XMLTreatment.Application[0].Info;
                            // The arrow images sit inside the scroll hit zones checked in
                            // Mouse_Down (x 700 to 760, upper and lower bands).
                            gr.DrawImage(Bitmaps.Info_Up, 730, 86);
                            gr.DrawImage(Bitmaps.Info_Down, 730, 295);
                            break;

                        //here we display the setting parameters like mJ/mm2 or other stuff
                        case 2:
                            gr.DrawString(XmlData.XMLSelectedStringRow.Setting_Param_txt, Globals.Font_Size_1, Globals.BrushTitleTxt, 50, 16);
                            InfoTextbox.Text = XmlData.XMLTreatment.SettingParameters[0].Info;
                            gr.DrawImage(Bitmaps.Info_Up, 730, 86);
                            gr.DrawImage(Bitmaps.Info_Down, 730, 295);
                            break;
                    }
                    break;

                //here we show all explanations for anatomical atlas fields like innervation : XXX; origin: XXXX  etc
                case FormHelp.ScreenType.Anatomical:
                    gr.DrawString(XmlData.XMLAnatomical.Explanation.FindByID(selected_ID).Name.ToString(), Globals.Font_Size_1, Globals.BrushTitleTxt, 50, 16);

                    //a general explanation replaces the detailed fields
                    if (XmlData.XMLAnatomical.Explanation.FindByID(selected_ID).General.Length > 0)
                    {
                        // The fill is narrower here (500 wide instead of 712) to leave room for
                        // MusclePicture at x 555.
                        gr.FillRectangle(new SolidBrush(Color.FromArgb(202, 213, 134)), 42, 59, 500, 295);
                        gr.DrawString(XmlData.XMLAnatomical.Explanation.FindByID(selected_ID).General, Globals.Font_Size_0, Globals.BrushTextTxt, new RectangleF(65, 78, 440, 220));
                    }
                    //first screen with origin, insertion and action
                    else if (Screen_Number == 1)
                    {
                        gr.FillRectangle(new SolidBrush(Color.FromArgb(202, 213, 134)), 42, 59, 500, 295);
                        // Labels sit in a 105 px column on the left with values from x 155, and
                        // the rows start at y 64, 145 and 227.
                        gr.DrawString(XmlData.XMLAnatomical.Strings[0].Origin, Globals.Font_Size_1_Bold, Globals.BrushTextTxt, new RectangleF(47, 64, 105, 25));
                        gr.DrawString(XmlData.XMLAnatomical.Strings[0].Insertion, Globals.Font_Size_1_Bold, Globals.BrushTextTxt, new RectangleF(47, 145, 105, 25));
                        gr.DrawString(XmlData.XMLAnatomical.Strings[0].Action, Globals.Font_Size_1_Bold, Globals.BrushTextTxt, new RectangleF(47, 227, 105, 25));
                        gr.DrawString(XmlData.XMLAnatomical.Explanation.FindByID(selected_ID).Origin, Globals.Font_Size_0, Globals.BrushTextTxt, new RectangleF(155, 66, 388, 80));
                        gr.DrawString(XmlData.XMLAnatomical.Explanation.FindByID(selected_ID).Insertion, Globals.Font_Size_0, Globals.BrushTextTxt, new RectangleF(155, 147, 388, 80));
                        gr.DrawString(XmlData.XMLAnatomical.Explanation.FindByID(selected_ID).Action, Globals.Font_Size_0, Globals.BrushTextTxt, new RectangleF(155, 229, 388, 80));
                    }
                    //second screen with innervation and arterial supply
                    else if (Screen_Number == 2)
                    {
                        gr.FillRectangle(new SolidBrush(Color.FromArgb(202, 213, 134)), 42, 59, 500, 295);
                        gr.DrawString(XmlData.XMLAnatomical.Strings[0].Innervation, Globals.Font_Size_1_Bold, Globals.BrushTextTxt, new RectangleF(47, 64, 105, 25));
                        gr.DrawString(XmlData.XMLAnatomical.Strings[0].Arterial, Globals.Font_Size_1_Bold, Globals.BrushTextTxt, new RectangleF(47, 145, 105, 25));
                        // The arterial label at y 145 continues with "Supply" on a second line at
                        // y 172, next to the single Arterial_Supply value.
                        gr.DrawString(XmlData.XMLAnatomical.Strings[0].Supply, Globals.Font_Size_1_Bold, Globals.BrushTextTxt, new RectangleF(47, 172, 105, 25));
                        gr.DrawString(XmlData.XMLAnatomical.Explanation.FindByID(selected_ID).Innervation, Globals.Font_Size_0, Globals.BrushTextTxt, new RectangleF(155, 66, 388, 80));
                        gr.DrawString(XmlData.XMLAnatomical.Explanation.FindByID(selected_ID).Arterial_Supply, Globals.Font_Size_0, Globals.BrushTextTxt, new RectangleF(155, 147, 388, 80));
                    }
                    //finally paint the distinct muscle picture
                    if (DrawMuscle)
                    {
                        // The template Graphics is released before gr is reused for the muscle
                        // bitmap; the Dispose at the end of the method then releases this second
                        // object.
                        gr.Dispose();
                        gr = Graphics.FromImage(MusclePicture.Image);
                        gr.DrawImage(Bitmaps.LoadPictureFromDisk(Globals.AnatomicalDir + XmlData.XMLAnatomical.Explanation.FindByID(selected_ID).PicPath, true), 0, 0);
                    }
                    // MusclePicture is refreshed here because only this branch can draw into it.
                    HelpInfoTemplate.Refresh();
                    MusclePicture.Refresh();
                    break;

                //this prepares the medical infomraiton
                case FormHelp.ScreenType.Medical_Info:
                    // The indication name becomes the title, and its Info text fills the textbox.
                    gr.FillRectangle(new SolidBrush(Color.FromArgb(202, 213, 134)), 42, 59, 712, 295);
                    gr.DrawString(XmlData.XMLMedical.Indication.FindByID(selected_ID).Name, Globals.Font_Size_1, Globals.BrushTitleTxt, 50, 16);
                    InfoTextbox.Text = XmlData.XMLMedical.Indication.FindByID(selected_ID).Info;
                    gr.DrawImage(Bitmaps.Info_Up, 730, 86);
                    gr.DrawImage(Bitmaps.Info_Down, 730, 295);
                    break;
            }
            HelpInfoTemplate.Refresh();
            gr.Dispose();
        }

        /// <summary>
        /// A single handler for HelpInfoTemplate, ButtonNext and ButtonPrevious; the sender tells
        /// which one was pressed. All bounds are exclusive and measured in the pressed control's
        /// own pixels.
        /// </summary>
        private void Mouse_Down(object sender, MouseEventArgs e)
        {
            //HelpInfo
            if (sender == HelpInfoTemplate)
            {
                // The close zone is x 366 to 424 and y 361 to 429 on the template.
                if (e.Y > 360 && e.Y < 430 && e.X > 365 && e.X < 425)
                {
                    Close();
                    Dispose();
                }
                //scroll textbox up
                if (e.X > 700 && e.X < 760 && e.Y > 60 && e.Y < 130)
                {
                    // Sends message 0xB6 to the textbox handle; the last argument is -1 for the up
                    // zone and 1 for the down zone.
                    Program.SendMessage(InfoTextbox.Handle, 0xB6, new IntPtr(0), new IntPtr(-1));
                }
                //scroll textbox down
                if (e.X > 700 && e.X < 760 && e.Y > 270 && e.Y < 340)
                {
                    Program.SendMessage(InfoTextbox.Handle, 0xB6, new IntPtr(0), new IntPtr(1));
                }
            }
            //Button Next
            if (sender == ButtonNext)
            {
                if (FormHelp.Current_Screen == FormHelp.ScreenType.Treatment_Info)
                {
                    // Next hides once the last applicator is reached. With Count 7, stepping from
                    // 5 to 6 makes 6 < 6 false.
                    Current_Applicator++;
                    ButtonNext.Visible = Current_Applicator < (XmlData.XMLTreatment.Applicator.Count - 1);
                }
                else if (FormHelp.Current_Screen == FormHelp.ScreenType.Anatomical)
                {
                    Screen_Number = 2;
                    ButtonNext.Visible = false;
                }
                // A forward step always leaves a page behind it, so Previous is shown, and the
                // page is redrawn without reloading the muscle image.
                ButtonPrevious.Visible = true;
                DrawFormElements(false);

            }

            //Button Previouse
            if (sender == ButtonPrevious)
            {
                if (FormHelp.Current_Screen == FormHelp.ScreenType.Treatment_Info)
                {
                    Current_Applicator--;
                    // Previous hides when the index reaches 0; Next is shown again because
                    // stepping back always leaves a later page.
                    ButtonPrevious.Visible = Current_Applicator > 0;
                }
                else if (FormHelp.Current_Screen == FormHelp.ScreenType.Anatomical)
                {
                    Screen_Number = 1;
                    ButtonPrevious.Visible = false;
                }
                ButtonNext.Visible = true;
                DrawFormElements(false);
            }
        }

        /// <summary>
        /// Runs each time the textbox gains focus and passes its handle to Program.HideCaret.
        /// </summary>
        private void InfoTextbox_GotFocus(object sender, EventArgs e)
        {
            Program.HideCaret(InfoTextbox.Handle);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// HelpInfoTemplate fills the 800 x 438 client area and is added last, which puts it behind
        /// the buttons, textbox and muscle picture in the z-order, so those controls sit on top of
        /// the drawn template. Both arrows and the template share Mouse_Down.
        /// </summary>
        private void InitializeComponent()
        {
            this.MusclePicture = new System.Windows.Forms.PictureBox();
            this.ButtonNext = new System.Windows.Forms.PictureBox();
            this.ButtonPrevious = new System.Windows.Forms.PictureBox();
            this.HelpInfoTemplate = new System.Windows.Forms.PictureBox();
            this.InfoTextbox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();

            this.MusclePicture.BackColor = System.Drawing.Color.White;
            this.MusclePicture.Location = new System.Drawing.Point(555, 55);
            this.MusclePicture.Name = "MusclePicture";
            this.MusclePicture.Size = new System.Drawing.Size(199, 368);
            this.ButtonNext.BackColor = System.Drawing.Color.White;
            this.ButtonNext.Location = new System.Drawing.Point(489, 304);
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.Size = new System.Drawing.Size(52, 49);
            this.ButtonNext.Visible = false;
            this.ButtonNext.MouseDown += new MouseEventHandler(Mouse_Down);
            this.ButtonPrevious.BackColor = System.Drawing.Color.White;
            this.ButtonPrevious.Location = new System.Drawing.Point(46, 304);
            this.ButtonPrevious.Name = "ButtonPrevious";
            this.ButtonPrevious.Size = new System.Drawing.Size(52, 49);
            this.ButtonPrevious.Visible = false;
            this.ButtonPrevious.MouseDown += new MouseEventHandler(Mouse_Down);
            this.HelpInfoTemplate.BackColor = System.Drawing.Color.White;
            this.HelpInfoTemplate.Dock = DockStyle.Fill;
            this.HelpInfoTemplate.Location = new System.Drawing.Point(0, 0);
            this.HelpInfoTemplate.Name = "HelpInfoTemplate";
            this.HelpInfoTemplate.Size = new System.Drawing.Size(800, 438);
            this.HelpInfoTemplate.MouseDown += new MouseEventHandler(Mouse_Down);
            this.InfoTextbox.BackColor = System.Drawing.Color.FromArgb(202, 213, 134);
            this.InfoTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.InfoTextbox.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.InfoTextbox.ForeColor = System.Drawing.Color.FromArgb(20, 40, 5);
            this.InfoTextbox.Location = new System.Drawing.Point(62, 84);
            this.InfoTextbox.Multiline = true;
            this.InfoTextbox.Name = "InfoTextbox";
            this.InfoTextbox.Size = new System.Drawing.Size(628, 249);
            this.InfoTextbox.TabIndex = 5;
            this.InfoTextbox.GotFocus += new System.EventHandler(this.InfoTextbox_GotFocus);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(800, 438);
            this.ControlBox = false;
            this.Controls.Add(this.ButtonNext);
            this.Controls.Add(this.ButtonPrevious);
            this.Controls.Add(this.InfoTextbox);
            this.Controls.Add(this.MusclePicture);
            this.Controls.Add(this.HelpInfoTemplate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 42);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubFormHelpInfo";
            this.Text = "SubFormMuscleInfo";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
