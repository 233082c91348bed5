using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Shockmaster
{
    /// <summary>
    /// The main window. It fills the screen and draws the 42 px header strip with the date, the
    /// time and the selected patient and protocol. Every screen is its own form at (0,42), and
    /// GotoMenu shows one of them at a time. The periodic timer drives the shockwave module.
    /// </summary>
    public class FormMain : Form
    {
        public enum MenuType
        {
            Treatment,
            Indications,
            Patients,
            BodyArea,
            Help,
            Settings,
            Debug
        }

        public MenuType Current_Menu = MenuType.Treatment;

        public FormTreatment FormTreatment;
        public FormIndications FormIndications;
        public FormPatients FormPatients;
        public FormBodyArea FormBodyArea;
        public FormHelp FormHelp;
        public FormSettings FormSettings;
        public FormDebug FormDebug;

        /// <summary>
        /// The screens in the order of MenuType.
        /// </summary>
        private Form[] Screens;

        private string Date_Time_String = "";
        private string Header_Name = "";
        private bool Header_Name_Truncated;
        private int Last_Minute = -1;

        private System.ComponentModel.IContainer components;
        private PictureBox Header;
        public PictureBox Comment;
        public Timer MainTimer;

        public FormMain()
        {
            InitializeComponent();

            Header.Image = new Bitmap(Header.Width, Header.Height);
            Comment.Image = new Bitmap(Comment.Width, Comment.Height);

            // Each step needs the one before: the language row names the data files, and the
            // fonts depend on the language.
            XmlData.Read_Parameter_File();
            XmlData.Read_NonResettable_Parameter_File();
            XmlData.Read_Language_File();
            // The keyboards' number pad has only ',' as a decimal separator.
            Globals.CurrentCulture = new CultureInfo("de-DE");
            SetFonts();
            XmlData.Read_Treatment_Info_File();
            XmlData.Read_Medical_Info_File();
            XmlData.Read_Anatomical_File();
            XmlData.Read_Contra_Indications_File();
            XmlData.Read_Fixed_Indications();
            XmlData.Read_Custom_Indications();
            XmlData.Merge_Sort_Indications();
            XmlData.Create_IndicationsViewList();
            XmlData.Read_Archived_Indications();
            XmlData.Read_Patient_Names();
            XmlData.Read_Archived_Patients();

            FormTreatment = new FormTreatment();
            FormIndications = new FormIndications();
            FormPatients = new FormPatients();
            FormBodyArea = new FormBodyArea();
            FormHelp = new FormHelp();
            FormSettings = new FormSettings();
            FormDebug = new FormDebug();
            Screens = new Form[] { FormTreatment, FormIndications, FormPatients, FormBodyArea, FormHelp, FormSettings, FormDebug };
            foreach (Form Screen in Screens)
            {
                Screen.StartPosition = FormStartPosition.Manual;
            }

            FormTreatment.InitTreatmentForm(this);
            FormIndications.InitIndicationsForm(this);
            FormPatients.InitPatientsForm(this);
            FormBodyArea.InitBodyAreaForm(this);
            FormHelp.InitHelpForm(this);
            FormSettings.InitSettingsForm(this);
            FormDebug.InitDebugForm(this);

            Communication.CommunicationInit();

            Update_Date_Time_String();
            MainTimer.Enabled = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            GotoMenu(MenuType.Treatment);
        }

        /// <summary>
        /// Shows the screen of the given menu and hides the others. The callers prepare the screen
        /// first, so this only switches.
        /// </summary>
        public void GotoMenu(MenuType Menu)
        {
            Comment.Hide();
            Current_Menu = Menu;
            Screens[(int)Menu].Show();
            Screens[(int)Menu].BringToFront();
            for (int i = 0; i < Screens.Length; i++)
            {
                if (i != (int)Menu)
                {
                    Screens[i].Hide();
                }
            }
            // The settings redraw their counters once, so values changed by a treatment show.
            if (Menu == MenuType.Settings)
            {
                FormSettings.RefreshTimer.Enabled = true;
            }
        }

        public void SetFonts()
        {
            Globals.SetFontType();
        }

        /// <summary>
        /// Redraws the header: the selected patient and protocol on the left, shortened to fit,
        /// and the date and time on the right.
        /// </summary>
        public void DrawFormElements()
        {
            Graphics graphics = Graphics.FromImage(Header.Image);
            graphics.Clear(Header.BackColor);
            graphics.DrawImage(Bitmaps.Template_Main, 0, 0);

            SizeF StringSize = graphics.MeasureString(Date_Time_String, Globals.Font_Size_1);
            graphics.DrawString(Date_Time_String, Globals.Font_Size_1, Globals.BrushMenuItemTxt, Header.Width - StringSize.Width - 10, 8);

            Header_Name = "";
            Datafiles.Patients.PatientRow Patient = XmlData.XMLPatientTreatmentFormData.Patient.FindByID(XmlData.XMLSelectedPatientID);
            if (Patient != null)
            {
                Header_Name = Patient.First_Name + " " + Patient.Last_Name;
            }
            Datafiles.Indications.IndicationRow Indication;
            if (FormTreatment.TempIndication)
            {
                Indication = XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID);
            }
            else
            {
                Indication = XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID);
            }
            if (Indication != null)
            {
                Header_Name = (Header_Name != "") ? Header_Name + " - " + Indication.Name : Indication.Name;
            }

            string NameString = Globals.Truncate_String(graphics, Header.Width - StringSize.Width - 40, Header_Name, Globals.Font_Size_1);
            Header_Name_Truncated = NameString != Header_Name;
            graphics.DrawString(NameString, Globals.Font_Size_1, Globals.BrushMenuItemTxt, 10, 8);

            Header.Refresh();
            graphics.Dispose();
        }

        public void Update_Date_Time_String()
        {
            DateTime Now = DateTime.Now;
            Last_Minute = Now.Minute;
            Date_Time_String = Now.ToString("d", Globals.CurrentCulture) + "  " + Now.ToString("t", Globals.CurrentCulture);
            DrawFormElements();
        }

        /// <summary>
        /// Saves the parameters, closes the serial port and ends the process.
        /// </summary>
        public void CloseApplication()
        {
            MainTimer.Enabled = false;
            XmlData.Write_Parameter_File();
            XmlData.Write_NonResettable_Parameter_File();
            if (Communication.RS232Port != null)
            {
                Communication.RS232Port.Close();
            }
            XmlData.CurrentProcess = Process.GetCurrentProcess();
            XmlData.CurrentProcess.Kill();
        }

        private void Mouse_Down(object sender, MouseEventArgs e)
        {
            // A tap on a shortened name shows it in full; any other tap hides it again.
            if ((sender == Header) && Header_Name_Truncated && !Comment.Visible)
            {
                Graphics graphics = Graphics.FromImage(Comment.Image);
                SizeF StringSize = graphics.MeasureString(Header_Name, Globals.Font_Size_1);
                Comment.Width = (int)StringSize.Width + 10;
                Comment.Image = new Bitmap(Comment.Width, Comment.Height);
                graphics = Graphics.FromImage(Comment.Image);
                graphics.Clear(Color.LightGray);
                graphics.DrawString(Header_Name, Globals.Font_Size_1, Globals.BrushListGreyTxt, 4, 4);
                Comment.Location = new Point(5, 5);
                Comment.Show();
                graphics.Dispose();
            }
            else
            {
                Comment.Hide();
            }
        }

        /// <summary>
        /// One frame of the module's state machine takes four ticks: send, read, analyse, sleep.
        /// At 200 ms a tick the request has gone out in its 5-byte chunks and the whole answer
        /// has arrived before the read. On the service screen the outputs come from its manual
        /// controls.
        /// </summary>
        private void MainTimer_Tick(object sender, EventArgs e)
        {
            if (Communication.RS232Port != null)
            {
                if (Current_Menu == MenuType.Debug)
                {
                    try
                    {
                        Communication.CommunicationHandle(FormDebug.CheckValve1.Checked, FormDebug.CheckValve2.Checked, FormDebug.CheckCompressor.Checked,
                            FormDebug.CheckReset.Checked, FormDebug.CheckCounting.Checked, Convert.ToByte(FormDebug.TxtSetpressure.Text),
                            Convert.ToInt32(FormDebug.TxtSetShocks.Text), Convert.ToInt32(FormDebug.TxtFrequency.Text), Convert.ToByte(FormDebug.TxtPulsLen.Text),
                            ShockwaveModule.CoorRead);
                    }
                    catch (FormatException) { }
                    catch (OverflowException) { }
                }
                else
                {
                    Communication.CommunicationHandle(ShockwaveModule.Valve1, ShockwaveModule.Valve2, ShockwaveModule.Compressor, ShockwaveModule.ResetPulses,
                        ShockwaveModule.CountEnable, ShockwaveModule.Actual_Pressure, ShockwaveModule.Set_Shocks, ShockwaveModule.Frequency,
                        ShockwaveModule.PulsLen, ShockwaveModule.CoorRead);
                }
            }

            // On the service screen the outputs come from its check boxes, not from the module's state machine.
            if (Current_Menu != MenuType.Debug)
            {
                ShockwaveModule.HandleShockwaveModuleState();
            }
            FormTreatment.UpdateParameters();
            if (Current_Menu == MenuType.Debug)
            {
                FormDebug.UpdateParameters();
            }

            // The module asks for the counters to be saved; the save waits until no treatment runs.
            if (ShockwaveModule.ParamSave_Pending && !Globals.TreatmentRunning)
            {
                XmlData.Write_Parameter_File();
                XmlData.Write_NonResettable_Parameter_File();
                ShockwaveModule.ParamSave_Pending = false;
            }

            if (DateTime.Now.Minute != Last_Minute)
            {
                Update_Date_Time_String();
            }
        }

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
            this.components = new System.ComponentModel.Container();
            this.Header = new PictureBox();
            this.Comment = new PictureBox();
            this.MainTimer = new Timer(this.components);
            this.SuspendLayout();
            // 
            // Header
            // 
            this.Header.BackColor = Color.FromArgb(144, 173, 67);
            this.Header.Location = new Point(0, 0);
            this.Header.Name = "Header";
            this.Header.Size = new Size(800, 42);
            this.Header.MouseDown += new MouseEventHandler(this.Mouse_Down);
            // 
            // Comment
            // 
            this.Comment.BackColor = Color.LightGray;
            this.Comment.Location = new Point(5, 5);
            this.Comment.Name = "Comment";
            this.Comment.Size = new Size(184, 32);
            this.Comment.Visible = false;
            this.Comment.MouseDown += new MouseEventHandler(this.Mouse_Down);
            // 
            // MainTimer
            // 
            this.MainTimer.Interval = 200;
            this.MainTimer.Tick += new EventHandler(this.MainTimer_Tick);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.ClientSize = new Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.Comment);
            this.Controls.Add(this.Header);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Shockmaster";
            this.ResumeLayout(false);
        }
    }
}
