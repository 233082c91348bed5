/*
 * Runs a borderless, top-most on-screen touch keyboard form for creating or editing either a
 * patient record or a custom indication, which is a name, remarks and one to five sequences of
 * pressure, shocks, frequency and applicator. The constructor overload that runs fixes the mode.
 * Both overloads allocate blank bitmaps for the picture boxes, load or reset the data, and then
 * call DrawFormElements to paint the first of three input pages. Mouse_Down hit-tests every tap
 * against hard-coded pixel rectangles: key taps are injected into the focused text box, Next and
 * Prev step CurrentDataInput through the pages, and OK writes the fields into the XmlData tables
 * and closes the form. Per-sequence values live in four parallel five-slot arrays indexed by
 * SelectedSequence - 1, and the numeric text boxes are kept in step with them by their TextChanged
 * and LostFocus handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace Shockmaster
{
    /// <summary>
    /// Holds all state for one editing session: the mode, the current page, the keyboard layout,
    /// the sequence arrays and the full-box flags. Every path that saves or cancels calls Close and
    /// then base.Dispose, so each instance serves a single patient or indication and must not be
    /// shown again afterwards.
    /// </summary>
    public class SubFormKeyboard : System.Windows.Forms.Form
    {
		#region · Variables, Constructor, ..·

		/// <summary>
		/// Edge length in pixels of every letter, digit and sign key. The hit tests accept a tap
		/// only strictly inside the square running from a coordinate-table origin to that origin
		/// plus 60 on both axes, so a tap exactly on the border pixel of a key selects nothing.
		/// </summary>
		private const int ButtonSize = 60;
        /// <summary>
        /// Owning list form in patient mode. Only the patient constructor sets it, and the OK
        /// handler calls its UpdateList with the saved patient ID before this form closes.
        /// </summary>
        private FormPatients FormPatients;
        /// <summary>
        /// Owning list form in indication mode. Only the indication constructor sets it; OK raises
        /// its TotalListItems for a new entry and calls UpdateList with the saved indication ID.
        /// </summary>
        private FormIndications FormIndications;
        /// <summary>
        /// Selects between patient and indication mode. It is set by whichever constructor runs and
        /// is read by DrawFormElements and by the OK handler to decide which panel, text boxes and
        /// data tables are used.
        /// </summary>
        public DataInputType CurrentDataInputType;
        /// <summary>
        /// New or Edit, as passed to the constructor. It decides whether the fields start empty or
        /// are loaded, whether OK checks for duplicates, and whether Cancel has a placeholder
        /// indication row to remove.
        /// </summary>
        public Action CurrentAction;
        /// <summary>
        /// Patient ID handed in by the caller. For a new patient it becomes the ID of the row added
        /// on OK; for an edit it selects the row that is loaded and then updated.
        /// </summary>
        private int Patient_ID;
        /// <summary>
        /// Indication being edited. For a new indication it is replaced by the ID of the
        /// placeholder row that the constructor adds, raised to at least 100.
        /// </summary>
        private int Indication_ID;
        /// <summary>
        /// Current page of the three-page form, Input1 to Input3. Next and Prev move it one step at
        /// a time, and the up and down keys only act on Input3, the page that holds a multiline
        /// remarks box.
        /// </summary>
        private DataInput CurrentDataInput;
        /// <summary>
        /// Active layout of the main keyboard. It picks both the bitmap drawn by RefreshKeyboard
        /// and the character table and coordinate table that Mouse_Down uses to resolve a tapped
        /// key.
        /// </summary>
        public KeyboardType CurrentKeyboardType;
        /// <summary>
        /// Number of sequences in use, from 1 to 5. Array slots at or above this count are not
        /// saved and are reset to defaults when a new sequence claims them.
        /// </summary>
        private int NrOfSequences = 1;
        /// <summary>
        /// One-based number of the sequence whose values the numeric text boxes show and edit.
        /// Every array access subtracts 1, so it must stay between 1 and NrOfSequences.
        /// </summary>
        private int SelectedSequence = 1;
        /// <summary>
        /// Pressure per sequence in display units. The data rows and ShockwaveModule constants are
        /// handled as tenths, so values are divided by 10 on load and multiplied by 10 on save; for
        /// example a stored 35 is held here as 3.5.
        /// </summary>
        private double[] Pressure_Seq = new double[5];
        /// <summary>
        /// Shock count per sequence, held unscaled, as loaded and saved.
        /// </summary>
        private int[] Shocks_Seq = new int[5];
        /// <summary>
        /// Frequency per sequence in display units, kept at or below MaxFrequency / 10 by the
        /// frequency text handler and by the applicator picker.
        /// </summary>
        private double[] Frequency_Seq = new double[5];
        /// <summary>
        /// Applicator number per sequence. The list offers 1 to 7, and 7 switches the frequency
        /// ceiling to Freq_Vactor_Max instead of Freq_Standard_Max.
        /// </summary>
        private ushort[] Applicator_Seq = new ushort[5];
        /// <summary>
        /// Last key character resolved by a tap. It is drawn on the pressed-key overlay and then
        /// sent to the focused box.
        /// </summary>
        private char Character;
        /// <summary>
        /// Scratch result of MeasureString, reused for right-aligning labels by drawing at an
        /// anchor minus the width, and for centring key captions on the overlay.
        /// </summary>
        private SizeF StrSize;
        /// <summary>
        /// One flag per single-line box, true once its text measured in its own font is wider than
        /// the box minus 15 pixels. While the focused box is full, character and space keys send
        /// nothing, but backspace and the cursor keys still work.
        /// </summary>
        private bool Indication_Name_Full;
        private bool Patient_First_Name_Full;
        private bool Patient_Last_Name_Full;
        private bool Patient_Birth_Full;
        private bool Patient_Tel_Full;
        private bool Patient_Street_Full;
        private bool Patient_Number_Full;
        private bool Patient_Town_Full;
        private bool Patient_Postcode_Full;
        private bool Patient_Country_Full;
        private bool Patient_Other_Full;
        /// <summary>
        /// True while the shocks box has focus. It makes the numeric pad swallow its comma key,
        /// index 6 of Keyb5, so only whole numbers can be typed there.
        /// </summary>
        private bool SkipComma;
        /// <summary>
        /// Frequency ceiling in tenths, either Freq_Standard_Max or Freq_Vactor_Max depending on
        /// the selected sequence's applicator. It is always compared as MaxFrequency / 10 against
        /// display values.
        /// </summary>
        private double MaxFrequency;
        
        
        /// <summary>
        /// Characters of the 26 keys in Normal mode, in the same order as ButtonCoord: three rows
        /// of 10, 9 and 7 keys. Entry n is the character of the key whose corner is ButtonCoord[n].
        /// </summary>
        internal static char[] Keyb1 = { 'q', 'w', 'e', 'r', 't', 'y', 'u', 'i', 'o', 'p', 'a', 's', 'd', 'f', 'g', 'h', 'j', 'k', 'l', 'z', 'x', 'c', 'v', 'b', 'n', 'm' };
        /// <summary>
        /// Capital-mode counterpart of Keyb1; entry n belongs to the same key rectangle as
        /// Keyb1[n].
        /// </summary>
        internal static char[] Keyb2 = { 'Q', 'W', 'E', 'R', 'T', 'Y', 'U', 'I', 'O', 'P', 'A', 'S', 'D', 'F', 'G', 'H', 'J', 'K', 'L', 'Z', 'X', 'C', 'V', 'B', 'N', 'M' };
        /// <summary>
        /// Numbers-mode characters, 15 entries matched one-to-one with ButtonCoord_Num1's three
        /// rows of five keys.
        /// </summary>
        private static char[] Keyb3 = { '7', '8', '9', '0', '.', '4', '5', '6', '/', '+', '1', '2', '3', '*', '-' };
        /// <summary>
        /// Signs-mode characters. They use the 26-key grid of ButtonCoord like the letters, so a
        /// sign sits on the key where the letter with the same index would be.
        /// </summary>
        private static char[] Keyb4 = { '&', 'é', '"', '\'', '(', 'è', '?', '!', 'ç', ')', '/', '\\', '*', '@', '[', ']', '%', '+', '-', '<', '>', '.', ',', ';', ':', '=' };
        /// <summary>
        /// Numeric pad on the sequence page, 11 entries matched to ButtonCoord_Num2 in rows of 3, 4
        /// and 4. Index 6 is the comma that SkipComma suppresses.
        /// </summary>
        private static char[] Keyb5 = { '7', '8', '9', '4', '5', '6', ',', '1', '2', '3', '0' };
        
        
        /// <summary>
        /// Top-left corners of the 26 letter keys in PictureKeyboard1 coordinates, with rows at y
        /// 7, 70 and 133 and neighbouring keys 68 px apart. Example: a tap at (100, 80) lies in
        /// entry 10, since 59 &lt; 100 &lt; 119 and 70 &lt; 80 &lt; 130, which is the 'a' key in
        /// Normal mode.
        /// </summary>
        internal static int[,] ButtonCoord = { {28,7},{96,7},{164,7},{232,7},{300,7},{368,7},{436,7},{504,7},{572,7},{640,7},
										      {59,70},{127,70},{195,70},{263,70},{331,70},{399,70},{467,70},{535,70},{603,70},
                                              {95,133},{163,133},{231,133},{299,133},{367,133},{435,133},{503,133}    };
        /// <summary>
        /// Key corners for Numbers mode, three rows of five starting at x 231; only these 15 keys
        /// are tested while that layout is active.
        /// </summary>
        private static int[,] ButtonCoord_Num1 = { {231,7},{299,7},{367,7},{435,7},{502,7},
												    {231,70},{299,70},{367,70},{435,70},{502,70},
                                                    {231,133},{299,133},{367,133},{435,133},{502,133}    };
        /// <summary>
        /// Key corners on PictureKeyboard2 for the eleven-key numeric pad of the sequence page; the
        /// first row has three keys and the other two have four.
        /// </summary>
        private static int[,] ButtonCoord_Num2 = { 
                                                     {281,9}, { 349,9 },{ 417,9 },
                                                    {281,72},{349,72},{417,72},{485,72},  
											        {281,135},{349,135},{417,135},{485,135}    };




        /// <summary>
        /// Which kind of record the form edits, set by the constructor overload that runs.
        /// </summary>
        public enum DataInputType
        {
            Indications,
            Patients
        }

        /// <summary>
        /// New starts from empty fields, Edit loads the record with the given ID; the OK and Cancel
        /// handlers branch on it as well.
        /// </summary>
        public enum Action
        {
            New,
            Edit
        }

        /// <summary>
        /// The four layouts of the main keyboard, switched by the buttons in its bottom strip and
        /// drawn from Keyboard1 to Keyboard4 in this order.
        /// </summary>
        public enum KeyboardType
        {
            Normal,
            Capital,
            Numbers,
            Signs
        }

        /// <summary>
        /// Page of the three-page form. For patients these are names with birth and phone, then the
        /// address, then remarks and other data; for indications the name, then the sequences, then
        /// the remarks.
        /// </summary>
        private enum DataInput
        {
            Input1,
            Input2,
            Input3
        }



        /// <summary>
        /// Patient mode: prepares the bitmaps, clears or loads the eleven patient fields and paints
        /// page one. In Edit mode the ID must exist in XMLPatientPatientFormData, because every
        /// field is read through FindByID(ID).
        /// </summary>
        public SubFormKeyboard(FormPatients FormPatients, Action CurrentAction, int ID)
        {
            // Initialisation
            InitializeComponent();
            

            // Erstellen Bilder für die Formelemente
            this.TemplatePatient.Image = new Bitmap(this.TemplatePatient.Width, this.TemplatePatient.Height);
            this.TemplateIndication.Image = new Bitmap(this.TemplateIndication.Width, this.TemplateIndication.Height);
            this.PictureKeyboard1.Image = new Bitmap(this.PictureKeyboard1.Width, this.PictureKeyboard1.Height);
            this.PictureKeyboard2.Image = new Bitmap(this.PictureKeyboard2.Width, this.PictureKeyboard2.Height);

            this.KeyboardButton.Image = new Bitmap(this.KeyboardButton.Width, this.KeyboardButton.Height);
            this.BackspaceButton.Image = new Bitmap(this.BackspaceButton.Width, this.BackspaceButton.Height);
            this.ReturnButton.Image = new Bitmap(this.ReturnButton.Width, this.ReturnButton.Height);
            this.LeftButton.Image = new Bitmap(this.LeftButton.Width, this.LeftButton.Height);
            this.RightButton.Image = new Bitmap(this.RightButton.Width, this.RightButton.Height);
            this.SpaceButton.Image = new Bitmap(this.SpaceButton.Width, this.SpaceButton.Height);
            this.UpButton.Image = new Bitmap(this.UpButton.Width, this.UpButton.Height);
            this.DownButton.Image = new Bitmap(this.DownButton.Width, this.DownButton.Height);

            this.ButtonOK.Image = new Bitmap(this.ButtonOK.Width, this.ButtonOK.Height);
            this.ButtonCancel.Image = new Bitmap(this.ButtonCancel.Width, this.ButtonCancel.Height);


            // Übergabe
            this.FormPatients = FormPatients;
            this.CurrentAction = CurrentAction;
            this.Patient_ID = ID;

            // Grundeinstellungen
            this.CurrentDataInputType = DataInputType.Patients;
            // The form always opens on page one with the lowercase layout.
            this.CurrentDataInput = DataInput.Input1;
            this.CurrentKeyboardType = KeyboardType.Normal;




            if (this.CurrentAction == Action.New)
            {
                // Patientenfelder leeren
                this.Patient_First_Name.Text = "";
                this.Patient_Last_Name.Text = "";
                this.Patient_Birth.Text = "";
                this.Patient_Tel.Text = "";
                this.Patient_Street.Text = "";
                this.Patient_Number.Text = "";
                this.Patient_Town.Text = "";
                this.Patient_Postcode.Text = "";
                this.Patient_Country.Text = "";
                this.Patient_Remarks.Text = "";
                this.Patient_Other.Text = "";
            }

            else if (this.CurrentAction == Action.Edit)
            {
                // Patientendaten eintragen
                this.Patient_First_Name.Text = XmlData.XMLPatientPatientFormData.Patient.FindByID(ID).First_Name;
                this.Patient_Last_Name.Text = XmlData.XMLPatientPatientFormData.Patient.FindByID(ID).Last_Name;
                this.Patient_Birth.Text = XmlData.XMLPatientPatientFormData.Patient.FindByID(ID).BirthDay;
                this.Patient_Tel.Text = XmlData.XMLPatientPatientFormData.Patient.FindByID(ID).Tel;
                this.Patient_Street.Text = XmlData.XMLPatientPatientFormData.Patient.FindByID(ID).Street;
                this.Patient_Number.Text = XmlData.XMLPatientPatientFormData.Patient.FindByID(ID).Number;
                this.Patient_Town.Text = XmlData.XMLPatientPatientFormData.Patient.FindByID(ID).Town;
                this.Patient_Postcode.Text = XmlData.XMLPatientPatientFormData.Patient.FindByID(ID).Postcode;
                this.Patient_Country.Text = XmlData.XMLPatientPatientFormData.Patient.FindByID(ID).Country;
                this.Patient_Remarks.Text = XmlData.XMLPatientPatientFormData.Patient.FindByID(ID).Remarks;
                this.Patient_Other.Text = XmlData.XMLPatientPatientFormData.Patient.FindByID(ID).Other;

                // Cursor ans Ende des Textes
                this.Patient_First_Name.Select(this.Patient_First_Name.Text.Length, 0);

                // Überprüft, ob die Textfelder voll sind
                this.Indication_Name_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Indication_Name.Text, this.Indication_Name.Font).Width > this.Indication_Name.Width - 15;
                this.Patient_First_Name_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_First_Name.Text, this.Patient_First_Name.Font).Width > this.Patient_First_Name.Width - 15;
                this.Patient_Last_Name_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Last_Name.Text, this.Patient_Last_Name.Font).Width > this.Patient_Last_Name.Width - 15;
                this.Patient_Birth_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Birth.Text, this.Patient_Birth.Font).Width > this.Patient_Birth.Width - 15;
                this.Patient_Tel_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Tel.Text, this.Patient_Tel.Font).Width > this.Patient_Tel.Width - 15;
                this.Patient_Street_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Street.Text, this.Patient_Street.Font).Width > this.Patient_Street.Width - 15;
                this.Patient_Number_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Number.Text, this.Patient_Number.Font).Width > this.Patient_Number.Width - 15;
                this.Patient_Town_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Town.Text, this.Patient_Town.Font).Width > this.Patient_Town.Width - 15;
                this.Patient_Postcode_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Postcode.Text, this.Patient_Postcode.Font).Width > this.Patient_Postcode.Width - 15;
                this.Patient_Country_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Country.Text, this.Patient_Country.Font).Width > this.Patient_Country.Width - 15;
                this.Patient_Other_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Other.Text, this.Patient_Other.Font).Width > this.Patient_Other.Width - 15;
            }

            // Zeichnen der Elemente
            this.DrawFormElements();
        }
        /// <summary>
        /// Indication mode: prepares bitmaps including the sequence tabs and the applicator field
        /// and list, seeds sequence 1 with ShockwaveModule defaults, and then either adds a
        /// placeholder indication row (New) or loads the indication and its sequences (Edit).
        /// </summary>
        public SubFormKeyboard(FormIndications FormIndications, Action CurrentAction, int ID)
        {
            // Initialisation
            InitializeComponent();

            // Erstellen Bilder für die Formelemente
            this.TemplatePatient.Image = new Bitmap(this.TemplatePatient.Width, this.TemplatePatient.Height);
            this.TemplateIndication.Image = new Bitmap(this.TemplateIndication.Width, this.TemplateIndication.Height);

            this.PictureKeyboard1.Image = new Bitmap(this.PictureKeyboard1.Width, this.PictureKeyboard1.Height);
            this.PictureKeyboard2.Image = new Bitmap(this.PictureKeyboard2.Width, this.PictureKeyboard2.Height);

            this.KeyboardButton.Image = new Bitmap(this.KeyboardButton.Width, this.KeyboardButton.Height);
            this.KeyboardButton2.Image = new Bitmap(this.KeyboardButton2.Width, this.KeyboardButton2.Height);
            this.BackspaceButton.Image = new Bitmap(this.BackspaceButton.Width, this.BackspaceButton.Height);
            this.ReturnButton.Image = new Bitmap(this.ReturnButton.Width, this.ReturnButton.Height);
            this.LeftButton.Image = new Bitmap(this.LeftButton.Width, this.LeftButton.Height);
            this.RightButton.Image = new Bitmap(this.RightButton.Width, this.RightButton.Height);
            this.SpaceButton.Image = new Bitmap(this.SpaceButton.Width, this.SpaceButton.Height);
            this.UpButton.Image = new Bitmap(this.UpButton.Width, this.UpButton.Height);
            this.DownButton.Image = new Bitmap(this.DownButton.Width, this.DownButton.Height);

            this.ButtonOK.Image = new Bitmap(this.ButtonOK.Width, this.ButtonOK.Height);
            this.ButtonCancel.Image = new Bitmap(this.ButtonCancel.Width, this.ButtonCancel.Height);

            // Sequence Indications
            this.Tab_Seq1.Image = new Bitmap(this.Tab_Seq1.Width, this.Tab_Seq1.Height);
            this.Tab_Seq2.Image = new Bitmap(this.Tab_Seq2.Width, this.Tab_Seq2.Height);
            this.Tab_Seq3.Image = new Bitmap(this.Tab_Seq3.Width, this.Tab_Seq3.Height);
            this.Tab_Seq4.Image = new Bitmap(this.Tab_Seq4.Width, this.Tab_Seq4.Height);
            this.Tab_Seq5.Image = new Bitmap(this.Tab_Seq5.Width, this.Tab_Seq5.Height);
            this.Tab_Seq_New.Image = new Bitmap(this.Tab_Seq_New.Width, this.Tab_Seq_New.Height);
            this.ApplicatorList.Image = new Bitmap(this.ApplicatorList.Width, this.ApplicatorList.Height);
            this.ApplicatorType.Image = new Bitmap(this.ApplicatorType.Width, this.ApplicatorType.Height);


            // Übergabe
            this.FormIndications = FormIndications;
            this.CurrentAction = CurrentAction;
            this.Indication_ID = ID;

            // Grundeinstellungen
            this.CurrentDataInputType = DataInputType.Indications;
            this.CurrentDataInput = DataInput.Input1;
            this.CurrentKeyboardType = KeyboardType.Normal;

			// Sequence 1 starts with the standard ceiling and the module defaults. The Edit branch
			// overwrites the arrays with stored values, but MaxFrequency stays at the standard
			// value until Next or a tab tap recomputes it from the applicator.
			this.MaxFrequency = ShockwaveModule.Freq_Standard_Max;
            // Defaults are kept in tenths; dividing by 10 gives the display value shown in the
            // boxes.
            this.Pressure_Seq[0] = (double)ShockwaveModule.Pressure_default / 10;
            this.Frequency_Seq[0] = (double)ShockwaveModule.Frequency_default / 10;
            this.Shocks_Seq[0] = ShockwaveModule.Shocks_default;
            this.Applicator_Seq[0] = ShockwaveModule.Applicator_default;



            if (this.CurrentAction == Action.New)
            {
                // Indicationenfelder leeren
                this.Indication_Name.Text = "";
                this.Indication_Remarks.Text = "";

                // A blank custom indication row is added at once, so the form has an ID to fill in
                // on OK; Cancel deletes this row again.
                this.Indication_ID = XmlData.XMLCustomIndications.Indication.AddIndicationRow("", "", "", Convert.ToByte(Globals.IndicationType.Custom), false, XmlData.IndicationsVersion).ID;
                // IDs below 100 are raised by 100 on both the row and the field, for example 7
                // becomes 107, so every indication created here ends up with an ID of at least
                // 100.
                if (this.Indication_ID < 100)
                {
                    XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).ID = this.Indication_ID + 100;
                    this.Indication_ID += 100;
                }
            }

            else if (this.CurrentAction == Action.Edit)
            {
                // Indicationendaten eintragen
                this.Indication_Name.Text = XmlData.XMLCustomIndications.Indication.FindByID(ID).Name;
                this.Indication_Remarks.Text = XmlData.XMLCustomIndications.Indication.FindByID(ID).Remarks;

                // The sequence count comes from the stored child rows, which are copied into the
                // five-slot arrays below.
                this.NrOfSequences = XmlData.XMLCustomIndications.Indication.FindByID(ID).GetSequenceRows().Length;
                for(int I = 0; I < this.NrOfSequences; I++)
                {
                    // Stored tenths become display values, for example a Pressure_Default of 35
                    // gives 3.5.
                    this.Pressure_Seq[I] = (double)XmlData.XMLCustomIndications.Indication.FindByID(ID).GetSequenceRows()[I].Pressure_Default / 10;
                    this.Frequency_Seq[I] = (double)XmlData.XMLCustomIndications.Indication.FindByID(ID).GetSequenceRows()[I].Frequency_Default / 10;
                    this.Shocks_Seq[I] = XmlData.XMLCustomIndications.Indication.FindByID(ID).GetSequenceRows()[I].Shocks_Default;
                    // Only the Applicator1 column is read into the sequence's applicator slot, and
                    // only that column is written back on save.
                    this.Applicator_Seq[I] = XmlData.XMLCustomIndications.Indication.FindByID(ID).GetSequenceRows()[I].Applicator1;
                }

                
                
            }

            // Zeichnen der Elemente
            this.DrawFormElements();
        }

        /// <summary>
        /// Shows and paints page one for the current mode: it chooses the patient or indication
        /// panel, sets which boxes are visible, focuses the first box, and draws the page
        /// background and right-aligned labels into the template bitmaps. The part after the mode
        /// branches runs in both modes and paints the main keyboard and the pressed images of the
        /// special keys. Both constructors call it as their last step.
        /// </summary>
        public void DrawFormElements()
        {
            if (this.CurrentDataInputType == DataInputType.Patients)
            {
                // Tastatur Patient 1 anzeigen
                this.PanelPatient.Visible = true;
                this.PanelIndication.Visible = false;
                this.PanelPatient.BringToFront();

                this.Panel_Keyboard_1.Visible = true;
                this.Panel_Keyboard_1.BringToFront();

                // Textfelder für Patienten Eingabe 1 anzeigen
                this.Patient_First_Name.Visible = true;
                this.Patient_Last_Name.Visible = true;
                this.Patient_Birth.Visible = true;
                this.Patient_Tel.Visible = true;

                // Textfelder für Patienten Eingabe 2 nicht anzeigen
                this.Patient_Street.Visible = false;
                this.Patient_Number.Visible = false;
                this.Patient_Town.Visible = false;
                this.Patient_Postcode.Visible = false;
                this.Patient_Country.Visible = false;

                // Textfelder für Patienten Eingabe 3 nicht anzeigen
                this.Patient_Remarks.Visible = false;
                this.Patient_Other.Visible = false;


                // Focus goes to the first-name box, so the first key tapped lands there.
                this.PanelPatient.BringToFront();
                this.Patient_First_Name.Focus();

                // Schaltfläche für Patienten Eingabe 1 auf Template zeichnen
                Graphics TemplatePatient1 = Graphics.FromImage(this.TemplatePatient.Image);
                // PatientData1 covers the whole template, wiping whatever page was drawn before,
                // and the labels are drawn on top.
                TemplatePatient1.DrawImage(Bitmaps.PatientData1, 0, 0);
                // Überschrift "Vorname:"
                this.StrSize = TemplatePatient1.MeasureString(XmlData.XMLSelectedStringRow.First_Name_txt, Globals.Font_Size_1);
                // Labels end at x 120 by drawing them at 120 minus their measured width; the
                // telephone label ends at x 347, in front of its own box.
                TemplatePatient1.DrawString(XmlData.XMLSelectedStringRow.First_Name_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 120 - StrSize.Width, 11);
                // Überschrift "Nachname:"
                this.StrSize = TemplatePatient1.MeasureString(XmlData.XMLSelectedStringRow.Last_Name_txt, Globals.Font_Size_1);
                TemplatePatient1.DrawString(XmlData.XMLSelectedStringRow.Last_Name_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 120 - StrSize.Width, 51);
                // Überschrift "Geburt:"
                this.StrSize = TemplatePatient1.MeasureString(XmlData.XMLSelectedStringRow.Birthday_txt, Globals.Font_Size_1);
                TemplatePatient1.DrawString(XmlData.XMLSelectedStringRow.Birthday_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 120 - StrSize.Width, 91);
                // Überschrift "Telefon:"
                this.StrSize = TemplatePatient1.MeasureString(XmlData.XMLSelectedStringRow.Tel_txt, Globals.Font_Size_1);
                TemplatePatient1.DrawString(XmlData.XMLSelectedStringRow.Tel_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 347 - StrSize.Width, 91);

                TemplatePatient1.Dispose();

            }
            else if (this.CurrentDataInputType == DataInputType.Indications)
            {
                // Tastatur Indicationen 1 anzeigen
                this.PanelPatient.Visible = false;
                this.PanelIndication.Visible = true;
                this.PanelIndication.BringToFront();

                this.Panel_Keyboard_1.Visible = true;
                this.Panel_Keyboard_1.BringToFront();

                // Textfelder für Indicationen Eingabe 1 anzeigen
                this.Indication_Name.Visible = true;

                // Textfelder für Indicationen Eingabe 2 nicht anzeigen
                this.Indication_Pressure.Visible = false;
                this.Indication_Shocks.Visible = false;
                this.Indication_Frequency.Visible = false;
                this.ApplicatorType.Visible = false;

                // Textfelder für Indicationen Eingabe 3 nicht anzeigen
                this.Indication_Remarks.Visible = false;
                this.ApplicatorList.Visible = false;


                this.PanelIndication.BringToFront();
                // Focus goes to the name box, the only box on the first indication page.
                this.Indication_Name.Focus();

                // Schaltfläche für Indicationen Eingabe 2 auf Template zeichnen
                Graphics TemplateIndication2 = Graphics.FromImage(this.PictureKeyboard2.Image);
                // The numeric pad is drawn now, although Panel_Keyboard_2 stays hidden until Next
                // opens the sequence page.
                TemplateIndication2.DrawImage(Bitmaps.Keyboard5, 0, 0);

                Graphics TemplateApplicator = Graphics.FromImage(this.ApplicatorList.Image);
                // ApplicatorField is the background of the drop-down list; the applicator names
                // are written over it when Next opens the sequence page.
                TemplateApplicator.DrawImage(Bitmaps.ApplicatorField, 0, 0);

                // Schaltfläche für Indicationen Eingabe 1 auf Template zeichnen
                Graphics TemplateIndication1 = Graphics.FromImage(this.TemplateIndication.Image);
                // The name label is right-aligned to end at x 73, just before the name box that
                // starts at x 85.
                TemplateIndication1.DrawImage(Bitmaps.IndicationData1, 0, 0);
                // Überschrift "Name:"
                this.StrSize = TemplateIndication1.MeasureString(XmlData.XMLSelectedStringRow.Name_txt, Globals.Font_Size_1);
                TemplateIndication1.DrawString(XmlData.XMLSelectedStringRow.Name_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 73 - StrSize.Width, 17);

                // Schaltfläche "New" in Sequenzen auf Template zeichnen
                Graphics TemplateSeqNew = Graphics.FromImage(this.Tab_Seq_New.Image);
                TemplateSeqNew.DrawImage(Bitmaps.Tab_New, 0, 0);

                TemplateIndication2.Dispose();
                TemplateApplicator.Dispose();
                TemplateIndication1.Dispose();
                TemplateSeqNew.Dispose();

            }

            // Linke Seite der Maske
            Graphics TemplateLeft = Graphics.FromImage(this.PictureKeyboard1.Image);
            // The main keyboard starts with the Normal layout image; RefreshKeyboard redraws it
            // whenever the layout changes.
            TemplateLeft.DrawImage(Bitmaps.Keyboard1, 0, 0);

            TemplateLeft.Dispose();
            // Each special-key overlay gets its pressed image once here; Mouse_Down and Mouse_Up
            // then only switch its Visible flag.
            TemplateLeft = Graphics.FromImage(this.BackspaceButton.Image);
            TemplateLeft.DrawImage(Bitmaps.BackspaceButton, 0, 0);
            
            TemplateLeft.Dispose();
            TemplateLeft = Graphics.FromImage(this.ReturnButton.Image);
            TemplateLeft.DrawImage(Bitmaps.ReturnButton, 0, 0);
            
            TemplateLeft.Dispose();
            TemplateLeft = Graphics.FromImage(this.LeftButton.Image);
            TemplateLeft.DrawImage(Bitmaps.LeftButton, 0, 0);
            
            TemplateLeft.Dispose();
            TemplateLeft = Graphics.FromImage(this.RightButton.Image);
            TemplateLeft.DrawImage(Bitmaps.RightButton, 0, 0);
            
            TemplateLeft.Dispose();
            TemplateLeft = Graphics.FromImage(this.SpaceButton.Image);
            TemplateLeft.DrawImage(Bitmaps.SpaceButton, 0, 0);
            
            TemplateLeft.Dispose();
            TemplateLeft = Graphics.FromImage(this.UpButton.Image);
            TemplateLeft.DrawImage(Bitmaps.UpButton, 0, 0);
            
            TemplateLeft.Dispose();
            TemplateLeft = Graphics.FromImage(this.DownButton.Image);
            TemplateLeft.DrawImage(Bitmaps.DownButton, 0, 0);
            TemplateLeft.Dispose();
            

            // Rechte Seite der Maske
            Graphics TemplateRight = Graphics.FromImage(this.ButtonOK.Image);
            // Only the OK overlay gets an image at this point.
            TemplateRight.DrawImage(Bitmaps.Button_OK, 0, 0);

            TemplateRight.Dispose();
        }

        /// <summary>
        /// Redraws PictureKeyboard1 with the bitmap for CurrentKeyboardType and repaints it at
        /// once. The hit-test table is chosen separately in Mouse_Down, so each bitmap has to line
        /// up with ButtonCoord, or with ButtonCoord_Num1 for the Numbers layout.
        /// </summary>
        private void RefreshKeyboard()
        {
            Graphics Keyboard1 = Graphics.FromImage(this.PictureKeyboard1.Image);
            switch (this.CurrentKeyboardType)
            {
                case KeyboardType.Normal:
                    Keyboard1.DrawImage(Bitmaps.Keyboard1, 0, 0);
                    break;
                case KeyboardType.Capital:
                    Keyboard1.DrawImage(Bitmaps.Keyboard2, 0, 0);
                    break;
                case KeyboardType.Numbers:
                    Keyboard1.DrawImage(Bitmaps.Keyboard3, 0, 0);
                    break;
                case KeyboardType.Signs:
                    Keyboard1.DrawImage(Bitmaps.Keyboard4, 0, 0);
					break;
                
            }
            Keyboard1.Dispose();
            this.PictureKeyboard1.Refresh();
        }

        /// <summary>
        /// Repaints the five sequence tabs, moves the New tab behind the last used one, shows only
        /// the first NrOfSequences tabs, and copies the selected sequence's values into the
        /// pressure, frequency and shocks boxes and its applicator name into ApplicatorType. When
        /// those Text values change, their TextChanged handlers parse them back into the same array
        /// slots.
        /// </summary>
        private void RefreshSequenceInput()
        {
            Graphics Seq1 = Graphics.FromImage(Tab_Seq1.Image);
            // One left margin serves all five tabs: the caption width, measured with a placeholder
            // digit, is centred in the 83-pixel select area to the left of the tab's delete area.
            float Left_Margin = (83 - Seq1.MeasureString(XmlData.XMLSelectedStringRow.Seq_txt + " X", Globals.Font_Size_1).Width) / 2;
            if (this.SelectedSequence == 1)
            {
                // The selected tab uses the focused image and the selected text brush; all other
                // tabs use the unfocused pair.
                Seq1.DrawImage(Bitmaps.Tab_Focused, 0, 0);
                Seq1.DrawString(XmlData.XMLSelectedStringRow.Seq_txt + " 1", Globals.Font_Size_1, Globals.BrushSeqTabSelTxt, Left_Margin, 2);
            }
            else
            {
                Seq1.DrawImage(Bitmaps.Tab_Not_Focused, 0, 0);
                Seq1.DrawString(XmlData.XMLSelectedStringRow.Seq_txt + " 1", Globals.Font_Size_1, Globals.BrushSeqTabTxt, Left_Margin, 2);
            }
            Seq1.Dispose();


            Graphics Seq2 = Graphics.FromImage(Tab_Seq2.Image);
            if (this.SelectedSequence == 2)
            {
                Seq2.DrawImage(Bitmaps.Tab_Focused, 0, 0);
                Seq2.DrawString(XmlData.XMLSelectedStringRow.Seq_txt + " 2", Globals.Font_Size_1, Globals.BrushSeqTabSelTxt, Left_Margin, 2);
            }
            else
            {
                Seq2.DrawImage(Bitmaps.Tab_Not_Focused, 0, 0);
                Seq2.DrawString(XmlData.XMLSelectedStringRow.Seq_txt + " 2", Globals.Font_Size_1, Globals.BrushSeqTabTxt, Left_Margin, 2);
            }
            Seq2.Dispose();


            Graphics Seq3 = Graphics.FromImage(Tab_Seq3.Image);
            if (this.SelectedSequence == 3)
            {
                Seq3.DrawImage(Bitmaps.Tab_Focused, 0, 0);
                Seq3.DrawString(XmlData.XMLSelectedStringRow.Seq_txt + " 3", Globals.Font_Size_1, Globals.BrushSeqTabSelTxt, Left_Margin, 2);
            }
            else
            {
                Seq3.DrawImage(Bitmaps.Tab_Not_Focused, 0, 0);
                Seq3.DrawString(XmlData.XMLSelectedStringRow.Seq_txt + " 3", Globals.Font_Size_1, Globals.BrushSeqTabTxt, Left_Margin, 2);
            }
            Seq3.Dispose();


            Graphics Seq4 = Graphics.FromImage(Tab_Seq4.Image);
            if (this.SelectedSequence == 4)
            {
                Seq4.DrawImage(Bitmaps.Tab_Focused, 0, 0);
                Seq4.DrawString(XmlData.XMLSelectedStringRow.Seq_txt + " 4", Globals.Font_Size_1, Globals.BrushSeqTabSelTxt, Left_Margin, 2);
            }
            else
            {
                Seq4.DrawImage(Bitmaps.Tab_Not_Focused, 0, 0);
                Seq4.DrawString(XmlData.XMLSelectedStringRow.Seq_txt + " 4", Globals.Font_Size_1, Globals.BrushSeqTabTxt, Left_Margin, 2);
            }
            Seq4.Dispose();


            Graphics Seq5 = Graphics.FromImage(Tab_Seq5.Image);
            if (this.SelectedSequence == 5)
            {
                Seq5.DrawImage(Bitmaps.Tab_Focused, 0, 0);
                Seq5.DrawString(XmlData.XMLSelectedStringRow.Seq_txt + " 5", Globals.Font_Size_1, Globals.BrushSeqTabSelTxt, Left_Margin, 2);
            }
            else
            {
                Seq5.DrawImage(Bitmaps.Tab_Not_Focused, 0, 0);
                Seq5.DrawString(XmlData.XMLSelectedStringRow.Seq_txt + " 5", Globals.Font_Size_1, Globals.BrushSeqTabTxt, Left_Margin, 2);
            }
            Seq5.Dispose();

            // The New tab's x is 190 + (NrOfSequences - 1) * 117. With two sequences it sits at
            // 307, the place of Tab_Seq3; with five it sits at 658, right of Tab_Seq5, which ends
            // at 646.
            this.Tab_Seq_New.Location = new Point(190 + (NrOfSequences - 1) * 117, 4);

            // Tab 1 is always shown; tab k is shown only when more than k - 1 sequences exist.
            this.Tab_Seq1.Visible = true;
            this.Tab_Seq2.Visible = (NrOfSequences > 1);
            this.Tab_Seq3.Visible = (NrOfSequences > 2);
            this.Tab_Seq4.Visible = (NrOfSequences > 3);
            this.Tab_Seq5.Visible = (NrOfSequences > 4);

            this.Tab_Seq1.Refresh();
            this.Tab_Seq2.Refresh();
            this.Tab_Seq3.Refresh();
            this.Tab_Seq4.Refresh();
            this.Tab_Seq5.Refresh();

            // Pressure and frequency are shown with one decimal in Globals.CurrentCulture, the
            // same culture their TextChanged handlers parse with, so the value survives the round
            // trip through the text box.
            this.Indication_Pressure.Text = Pressure_Seq[this.SelectedSequence - 1].ToString("0.0", Globals.CurrentCulture);
            this.Indication_Frequency.Text = Frequency_Seq[this.SelectedSequence - 1].ToString("0.0", Globals.CurrentCulture);
            this.Indication_Shocks.Text = Shocks_Seq[this.SelectedSequence - 1].ToString();
            
            Graphics ApplicatorText = Graphics.FromImage(this.ApplicatorType.Image);
            // Clearing with (219, 215, 203), the back colour of ApplicatorType, wipes the previous
            // name before the new one is drawn.
            ApplicatorText.Clear(Color.FromArgb(219, 215, 203));
            String AppTxt = "";
            // Applicator numbers 1 to 7 map to their localized names; any other value leaves the
            // field blank.
            switch (Applicator_Seq[this.SelectedSequence - 1])
            {
                case 1:
                    AppTxt = XmlData.XMLSelectedStringRow.Applicator1;
                    break;
                case 2:
                    AppTxt = XmlData.XMLSelectedStringRow.Applicator2;
                    break;
                case 3:
                    AppTxt = XmlData.XMLSelectedStringRow.Applicator3;
                    break;
                case 4:
                    AppTxt = XmlData.XMLSelectedStringRow.Applicator4;
                    break;
                case 5:
                    AppTxt = XmlData.XMLSelectedStringRow.Applicator5;
                    break;
                case 6:
                    AppTxt = XmlData.XMLSelectedStringRow.Applicator6;
                    break;
                case 7:
                    AppTxt = XmlData.XMLSelectedStringRow.Applicator7;
                    break;
            }
            ApplicatorText.DrawString(AppTxt, Globals.Font_Size_1, Globals.BrushTextTxt, 0, 0);
            ApplicatorText.Dispose();
            this.ApplicatorType.Refresh();
			

        }
        /// <summary>
        /// Deletes sequence DeleteSeqNumber after a yes/no dialog, refusing when it is the only
        /// sequence or lies beyond the count. Later slots shift down one place, and the former last
        /// slot keeps a copy, which Tab_Seq_New_Click overwrites with defaults before it is used
        /// again. The caller repaints afterwards through RefreshSequenceInput.
        /// </summary>
        private void RemoveSequence(int DeleteSeqNumber)
        {
            if (this.NrOfSequences >= DeleteSeqNumber && this.NrOfSequences > 1)
            {
                DialogBox DeleteSeqDialog = new DialogBox(true, false, XmlData.XMLSelectedStringRow.Delete_txt, XmlData.XMLSelectedStringRow.DeleteSeq_msg, XmlData.XMLSelectedStringRow.Sequence + " " + DeleteSeqNumber, true, false);

                if (DeleteSeqDialog.ShowDialog() == DialogResult.Yes)
                {
                    this.NrOfSequences -= 1;

                    // Keeps the selection on the same sequence or, if the selected one was the
                    // last, on the new last one. Example: three sequences with the third selected
                    // and sequence 2 deleted leave a count of 2 and a selection of 2, and that
                    // slot now holds the former third sequence's values.
                    if (this.SelectedSequence > DeleteSeqNumber || this.SelectedSequence > this.NrOfSequences)
                    {
                        this.SelectedSequence -= 1;
                    }

                    // The shift always runs to the end of the arrays, whatever the count: deleting
                    // sequence 2 copies index 2 to 1, 3 to 2 and 4 to 3.
                    for (int i = DeleteSeqNumber; i < 5; i++)
                    {
                        this.Pressure_Seq[i - 1] = this.Pressure_Seq[i];
                        this.Shocks_Seq[i - 1] = this.Shocks_Seq[i];
                        this.Frequency_Seq[i - 1] = this.Frequency_Seq[i];
                        this.Applicator_Seq[i - 1] = this.Applicator_Seq[i];
                    }

                    // The frequency ceiling follows the applicator of the sequence now selected.
                    if (this.Applicator_Seq[this.SelectedSequence - 1] == 7)
                    {
                        MaxFrequency = ShockwaveModule.Freq_Vactor_Max;
                    }
                    else
                    {
                        MaxFrequency = ShockwaveModule.Freq_Standard_Max;
                    }

                }
                // The dialog is disposed whether or not the user confirmed the deletion.
                DeleteSeqDialog.Dispose();
            }
        }
        #endregion
        #region · Events ·

        /// <summary>
        /// One handler for taps on both keyboards, both templates, the applicator field and the
        /// applicator list. Each block first tests the sender and then pixel regions in that
        /// control's own coordinates. More than one block can act on a single tap, for example
        /// keyboard 1's key tests and the shared OK and Cancel strip further down.
        /// </summary>
        private void Mouse_Down(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (sender == this.PictureKeyboard1)
            {
                #region----------------------------------- Keyboard 1 -------------------------------


                // The strip below y 254 holds the four layout buttons. The tap still runs through
                // the key loop below, but no key rectangle reaches that low, since the lowest row
                // ends at y 193.
                if (e.Y > 254)
                {
                    // Button Standard
                    if (e.X > 18 && e.X < 80)
                    {
                        // Each layout button sets the mode and redraws at once; the next key tap
                        // is then resolved through the matching character table.
                        this.CurrentKeyboardType = KeyboardType.Normal;
                        this.RefreshKeyboard();
                    }
                    // Button Capital
                    if (e.X > 82 && e.X < 144)
                    {
                        this.CurrentKeyboardType = KeyboardType.Capital;
                        this.RefreshKeyboard();
                    }
                    // Button Numbers
                    if (e.X > 146 && e.X < 208)
                    {
                        this.CurrentKeyboardType = KeyboardType.Numbers;
                        this.RefreshKeyboard();
                    }
                    // Button Signs
                    if (e.X > 210 && e.X < 272)
                    {
                        this.CurrentKeyboardType = KeyboardType.Signs;
                        this.RefreshKeyboard();
                    }
                }


                // Numbers mode uses its own 15-key grid. The three other layouts share the 26-key
                // grid, so Keyb1, Keyb2 and Keyb4 must each keep exactly 26 entries.
                int[,] ButtonCoord_Temp;
                int N;

                if (this.CurrentKeyboardType == KeyboardType.Numbers)
                {
                    ButtonCoord_Temp = ButtonCoord_Num1;
                    N = 15;
                }
                else
                {
                    ButtonCoord_Temp = ButtonCoord;
                    N = 26;
                }

                for (int n = 0; n < N; n++)
                {
                    // A key owns the open square from (x, y) to (x + 60, y + 60); the gaps of 8
                    // pixels between keys select nothing.
                    if (e.X > ButtonCoord_Temp[n, 0] && e.X < ButtonCoord_Temp[n, 0] + ButtonSize && e.Y > ButtonCoord_Temp[n, 1] && e.Y < ButtonCoord_Temp[n, 1] + ButtonSize)
                    {

                        // These branches follow the same order as the switch in RefreshKeyboard,
                        // so the character read here belongs to the layout that is on screen.
                        if (this.CurrentKeyboardType == KeyboardType.Normal)
                        {
                            this.Character = Keyb1[n];
                        }
                        else if (this.CurrentKeyboardType == KeyboardType.Capital)
                        {
                            this.Character = Keyb2[n];
                        }
                        else if (this.CurrentKeyboardType == KeyboardType.Numbers)
                        {
                            this.Character = Keyb3[n];
                        }
                        else if (this.CurrentKeyboardType == KeyboardType.Signs)
                        {
                            this.Character = Keyb4[n];
                        }
                        


                        // The overlay is 68 by 64 pixels, so moving it 4 px left and up frames the
                        // 60-pixel key; adding PictureKeyboard1's Y turns picture coordinates into
                        // panel coordinates.
                        this.KeyboardButton.Left = ButtonCoord_Temp[n, 0] - 4;
                        this.KeyboardButton.Top = ButtonCoord_Temp[n, 1] + PictureKeyboard1.Location.Y - 4;

                        Graphics KeyboardButtonDown = Graphics.FromImage(this.KeyboardButton.Image);
                        KeyboardButtonDown.DrawImage(Bitmaps.KeyboardButton, 0, 0);
                        StrSize = KeyboardButtonDown.MeasureString(this.Character.ToString(), Globals.Font_Size_3);
                        // The caption is centred by subtracting half the measured string size from
                        // half the overlay size.
                        KeyboardButtonDown.DrawString(this.Character.ToString(), Globals.Font_Size_3, Globals.BrushKeyboardButtonTxt, this.KeyboardButton.Width / 2 - StrSize.Width / 2, this.KeyboardButton.Height / 2 - StrSize.Height / 2);
                        KeyboardButtonDown.Dispose();
                        this.KeyboardButton.Visible = true;





                        // A character is sent only when the focused box is not full. The two
                        // multiline remarks boxes have no flag and always accept input; when none
                        // of the listed boxes has focus, nothing is sent.
                        if ((Indication_Name.Focused && !this.Indication_Name_Full)
                            || (Patient_First_Name.Focused && !this.Patient_First_Name_Full)
                            || (Patient_Last_Name.Focused && !this.Patient_Last_Name_Full)
                            || (Patient_Birth.Focused && !this.Patient_Birth_Full)
                            || (Patient_Tel.Focused && !this.Patient_Tel_Full)
                            || (Patient_Street.Focused && !this.Patient_Street_Full)
                            || (Patient_Number.Focused && !this.Patient_Number_Full)
                            || (Patient_Town.Focused && !this.Patient_Town_Full)
                            || (Patient_Postcode.Focused && !this.Patient_Postcode_Full)
                            || (Patient_Country.Focused && !this.Patient_Country_Full)
                            || (Patient_Other.Focused && !this.Patient_Other_Full)
                            || (this.Indication_Remarks.Focused || this.Patient_Remarks.Focused))
                        {
                            Globals.SimulateKeyboardTouch(this.Character);
                        }
                    }
                }

                // Rücktaste
                if (e.X > 708 && e.X < 767 && e.Y > 7 && e.Y < 62)
                {
                    // Backspace, Return and the arrow keys skip the full-flag test, so a full box
                    // can still be shortened or navigated.
                    this.BackspaceButton.Visible = true;
                    Program.keybd_event((byte)Keys.Back, 0, 0, 0);
                }

                // Return
                if (e.X > 671 && e.X < 767 && e.Y > 70 && e.Y < 125)
                {
                    this.ReturnButton.Visible = true;
                    Program.keybd_event((byte)Keys.Return, 0, 0, 0);
                }

                // Space
                if (e.X > 230 && e.X < 560 && e.Y > 196 && e.Y < 250)
                {
                    // Space follows the same full-box rule as the character keys, with both
                    // remarks boxes always accepting it.
                    this.SpaceButton.Visible = true;

                    if ((Indication_Name.Focused && !this.Indication_Name_Full)
                        || (Patient_First_Name.Focused && !this.Patient_First_Name_Full)
                        || (Patient_Last_Name.Focused && !this.Patient_Last_Name_Full)
                        || (Patient_Birth.Focused && !this.Patient_Birth_Full)
                        || (Patient_Tel.Focused && !this.Patient_Tel_Full)
                        || (Patient_Street.Focused && !this.Patient_Street_Full)
                        || (Patient_Number.Focused && !this.Patient_Number_Full)
                        || (Patient_Town.Focused && !this.Patient_Town_Full)
                        || (Patient_Postcode.Focused && !this.Patient_Postcode_Full)
                        || (Patient_Country.Focused && !this.Patient_Country_Full)
                        || (Patient_Other.Focused && !this.Patient_Other_Full)
                        || (this.Patient_Remarks.Focused || this.Indication_Remarks.Focused))
                    {
                        Program.keybd_event((byte)Keys.Space, 0, 0, 0);
                    }

                }

                // Cursor links
                if (e.X > 572 && e.X < 631 && e.Y > 196 && e.Y < 250)
                {
                    this.LeftButton.Visible = true;
                    // The left arrow is sent on every page, whichever box has focus.
                    Program.keybd_event((byte)Keys.Left, 0, 0, 0);
                }

                // Cursor rechts
                if (e.X > 708 && e.X < 767 && e.Y > 196 && e.Y < 250)
                {
                    this.RightButton.Visible = true;
                    Program.keybd_event((byte)Keys.Right, 0, 0, 0);
                }

                // Cursor hoch
                if (e.X > 640 && e.X < 699 && e.Y > 133 && e.Y < 188)
                {
                    this.UpButton.Visible = true;
                    // Up and down only reach the focused box on page three, where the multiline
                    // remarks box is; on the other pages only the pressed overlay appears.
                    if (this.CurrentDataInput == DataInput.Input3)
                    {
                        Program.keybd_event((byte)Keys.Up, 0, 0, 0);
                    }
                }

                // Cursor runter
                if (e.X > 640 && e.X < 699 && e.Y > 196 && e.Y < 250)
                {
                    this.DownButton.Visible = true;
                    if (this.CurrentDataInput == DataInput.Input3)
                    {
                        Program.keybd_event((byte)Keys.Down, 0, 0, 0);
                        
                    }
                }

                #endregion----------------------------------------------------------------------------
            }

            if (sender == this.PictureKeyboard2)
            {
                #region----------------------------------- Keyboard 2 -------------------------------


                // Any tap on the numeric pad first closes the applicator list.
                this.ApplicatorList.Visible = false;

                int[,] ButtonCoord_Temp;
                int N;
                ButtonCoord_Temp = ButtonCoord_Num2;
                N = 11;

                for (int n = 0; n < N; n++)
                {
                    if (e.X > ButtonCoord_Temp[n, 0] && e.X < ButtonCoord_Temp[n, 0] + ButtonSize && e.Y > ButtonCoord_Temp[n, 1] && e.Y < ButtonCoord_Temp[n, 1] + ButtonSize)
                    {

                        // Keyb5 is indexed with the same n as ButtonCoord_Num2, so both arrays
                        // must keep their eleven entries in the same order.
                        this.Character = Keyb5[n];

                        this.KeyboardButton2.Left = ButtonCoord_Temp[n, 0] - 4;
                        this.KeyboardButton2.Top = ButtonCoord_Temp[n, 1] + PictureKeyboard1.Location.Y - 4;

                        Graphics KeyboardButtonDown = Graphics.FromImage(this.KeyboardButton2.Image);
                        KeyboardButtonDown.DrawImage(Bitmaps.KeyboardButton, 0, 0);
                        StrSize = KeyboardButtonDown.MeasureString(this.Character.ToString(), Globals.Font_Size_3);
                        KeyboardButtonDown.DrawString(this.Character.ToString(), Globals.Font_Size_3, Globals.BrushKeyboardButtonTxt, this.KeyboardButton2.Width / 2 - StrSize.Width / 2, this.KeyboardButton2.Height / 2 - StrSize.Height / 2);
                        KeyboardButtonDown.Dispose();
                        this.KeyboardButton2.Visible = true;

						// Index 6 is the comma. While SkipComma is set, that is while the shocks
						// box has focus, the comma is dropped; every other key always passes.
						if(n != 6 || SkipComma == false)
	                        Globals.SimulateKeyboardTouch(this.Character);
                    }
                }

                // Rücktaste
                if (e.X > 708 && e.X < 767 && e.Y > 7 && e.Y < 62)
                {
                    // Same backspace area as on the main keyboard, sent without a full-box test.
                    this.BackspaceButton.Visible = true;
                    Program.keybd_event((byte)Keys.Back, 0, 0, 0);
                }

                #endregion----------------------------------------------------------------------------
            }

            // Indication template header: Next sits at x > 730, y < 70 and Prev at x < 70, y < 70,
            // each stepping CurrentDataInput one page and redrawing the template bitmap for the
            // new page. On the remarks page the right edge also has two scroll areas, and a tap
            // anywhere except the applicator button closes the applicator list.
            if (sender == this.TemplateIndication)
            {
                #region----------------------------------- Template Indication ----------------------

                // Button Next
                if (e.X > 730 && e.Y < 70)
                {
                    if (this.CurrentDataInput == DataInput.Input1)
                    {
						// The frequency ceiling is set from the selected sequence's applicator
						// before the numeric boxes are filled, so the frequency handler clamps
						// against the right limit.
						if(Applicator_Seq[SelectedSequence-1] == 7)
						{
							MaxFrequency = ShockwaveModule.Freq_Vactor_Max;
						}
						else
						{
							MaxFrequency = ShockwaveModule.Freq_Standard_Max;
						}

                        // Height 174 makes room for the taller template with the tabs and numeric
                        // boxes; Panel_Keyboard_2 starts at y 173, just below it.
                        this.PanelIndication.Height = 124 + 50;

                        // Tastatur Indicationen 2 anzeigen
                        this.Panel_Keyboard_1.Visible = false;
                        this.Panel_Keyboard_2.Visible = true;
                        this.Panel_Keyboard_2.BringToFront();

                        // Textfelder für Indicationen Eingabe 1 nicht anzeigen
                        this.Indication_Remarks.Visible = false;
                        this.Indication_Name.Visible = false;

                        // Textfelder für Indicationen Eingabe 2 anzeigen
                        this.Indication_Pressure.Visible = true;
                        this.Indication_Shocks.Visible = true;
                        this.Indication_Frequency.Visible = true;
                        this.ApplicatorType.Visible = true;

                        this.Indication_Pressure.Focus();

                        // The applicator list is a form-level control placed over the keyboard
                        // area, so it has to be brought in front of the numeric pad.
                        this.ApplicatorList.BringToFront();




                        // Sequenz Indications
                        this.Tab_Seq_New.Visible = true;
                        RefreshSequenceInput();

                        // Pressure is focused first, the boxes are then filled, and shocks takes
                        // focus last; that GotFocus sets SkipComma and selects all of the shocks
                        // text.
                        this.Indication_Shocks.Focus();

                        // Template
                        Graphics TemplateIndication2 = Graphics.FromImage(this.TemplateIndication.Image);
                        TemplateIndication2.DrawImage(Bitmaps.IndicationData2, 0, 0);
                        // Überschrift "Set Pressure:"
                        this.StrSize = TemplateIndication2.MeasureString(XmlData.XMLSelectedStringRow.Pressure_txt, Globals.Font_Size_1);
                        // Left labels end at x 200 and right labels at x 510; the bar and Hz unit
                        // labels are drawn at fixed positions behind their boxes.
                        TemplateIndication2.DrawString(XmlData.XMLSelectedStringRow.Pressure_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 200 - StrSize.Width, 55);
                        // Überschrift "bar:"
                        TemplateIndication2.DrawString(XmlData.XMLSelectedStringRow.Bar_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 335, 55);
                        // Überschrift "Set Shocks:"
                        this.StrSize = TemplateIndication2.MeasureString(XmlData.XMLSelectedStringRow.Shocks_txt, Globals.Font_Size_1);
                        TemplateIndication2.DrawString(XmlData.XMLSelectedStringRow.Shocks_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 200 - StrSize.Width, 118);
                        // Überschrift "Set Frequency:"
                        this.StrSize = TemplateIndication2.MeasureString(XmlData.XMLSelectedStringRow.Frequency_txt, Globals.Font_Size_1);
                        TemplateIndication2.DrawString(XmlData.XMLSelectedStringRow.Frequency_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 510 - StrSize.Width, 55);
                        // Überschrift "Hz:"
                        TemplateIndication2.DrawString(XmlData.XMLSelectedStringRow.Hz_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 674, 55);
                        // Überschrift "Applicator:"
                        this.StrSize = TemplateIndication2.MeasureString(XmlData.XMLSelectedStringRow.Applicator_txt, Globals.Font_Size_1);
                        TemplateIndication2.DrawString(XmlData.XMLSelectedStringRow.Applicator_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 510 - StrSize.Width, 118);
                        TemplateIndication2.Dispose();



                        // Applicator Indications
                        Graphics TemplateApplicator = Graphics.FromImage(this.ApplicatorList.Image);
                        // Applicator names are written 28 px apart starting at y 6; the Y bands of
                        // the ApplicatorList tap handler follow this spacing.
                        TemplateApplicator.DrawString(XmlData.XMLSelectedStringRow.Applicator1, Globals.Font_Size_1, Globals.BrushTextTxt, 10, 6);
                        TemplateApplicator.DrawString(XmlData.XMLSelectedStringRow.Applicator2, Globals.Font_Size_1, Globals.BrushTextTxt, 10, 34);
                        TemplateApplicator.DrawString(XmlData.XMLSelectedStringRow.Applicator3, Globals.Font_Size_1, Globals.BrushTextTxt, 10, 62);
                        TemplateApplicator.DrawString(XmlData.XMLSelectedStringRow.Applicator4, Globals.Font_Size_1, Globals.BrushTextTxt, 10, 90);
                        TemplateApplicator.DrawString(XmlData.XMLSelectedStringRow.Applicator5, Globals.Font_Size_1, Globals.BrushTextTxt, 10, 118);
                        TemplateApplicator.DrawString(XmlData.XMLSelectedStringRow.Applicator6, Globals.Font_Size_1, Globals.BrushTextTxt, 10, 146);
                        TemplateApplicator.DrawString(XmlData.XMLSelectedStringRow.Applicator7, Globals.Font_Size_1, Globals.BrushTextTxt, 10, 174);
                        TemplateApplicator.Dispose();



                        RefreshSequenceInput();

                        TemplateIndication.Refresh();

                        // The page changes last, after everything for the new page has been drawn.
                        this.CurrentDataInput = DataInput.Input2;

                    }

                    else if (this.CurrentDataInput == DataInput.Input2)
                    {
                        // Back to height 124 and the main keyboard for the remarks page; the tabs
                        // are hidden one by one because RefreshSequenceInput made them visible.
                        this.PanelIndication.Height = 124;

                        // Tastatur Indicationen 1 anzeigen
                        this.Panel_Keyboard_1.Visible = true;
                        this.Panel_Keyboard_2.Visible = false;
                        this.Panel_Keyboard_1.BringToFront();

                        // Textfelder für Indicationen Eingabe 3 anzeigen
                        this.Indication_Remarks.Visible = true;
                        this.Indication_Name.Visible = false;

                        // Textfelder für Indicationen Eingabe 2 nicht anzeigen
                        this.Indication_Pressure.Visible = false;
                        this.Indication_Shocks.Visible = false;
                        this.Indication_Frequency.Visible = false;
                        this.ApplicatorType.Visible = false;

                        this.ApplicatorList.Visible = false;




                        // Sequenz Indications
                        this.Tab_Seq1.Visible = false;
                        this.Tab_Seq2.Visible = false;
                        this.Tab_Seq3.Visible = false;
                        this.Tab_Seq4.Visible = false;
                        this.Tab_Seq5.Visible = false;

                        this.Tab_Seq_New.Visible = false;



                        // The remarks box gets focus, so the main keyboard's up and down keys now
                        // move within it.
                        Indication_Remarks.Focus();

                        // Template
                        Graphics TemplateIndication3 = Graphics.FromImage(this.TemplateIndication.Image);
                        TemplateIndication3.DrawImage(Bitmaps.IndicationData3, 0, 0);
                        // Überschrift "Bemerkungen:"
                        this.StrSize = TemplateIndication3.MeasureString(XmlData.XMLSelectedStringRow.Remarks_txt, Globals.Font_Size_1);
                        TemplateIndication3.DrawString(XmlData.XMLSelectedStringRow.Remarks_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 170 - StrSize.Width, 11);
                        TemplateIndication3.Dispose();

                        TemplateIndication.Refresh();

                        this.CurrentDataInput = DataInput.Input3;

                    }
                }

                // Button Prev
                if (e.X < 70 && e.Y < 70)
                {
                    if (this.CurrentDataInput == DataInput.Input3)
                    {
                        // Returns to the sequence page with the same drawing steps as Next from
                        // page one, except that the applicator names are not redrawn and
                        // MaxFrequency is not recomputed; both keep their last values.
                        this.PanelIndication.Height = 124 + 50;

                        // Tastatur Indicationen 2 anzeigen
                        this.Panel_Keyboard_1.Visible = false;
                        this.Panel_Keyboard_2.Visible = true;
                        this.Panel_Keyboard_2.BringToFront();

                        // Textfelder für Indicationen Eingabe 1 nicht anzeigen
                        this.Indication_Remarks.Visible = false;
                        this.Indication_Name.Visible = false;

                        // Textfelder für Indicationen Eingabe 2 anzeigen
                        this.Indication_Pressure.Visible = true;
                        this.Indication_Shocks.Visible = true;
                        this.Indication_Frequency.Visible = true;
                        this.ApplicatorType.Visible = true;

                        this.Indication_Pressure.Focus();

                        this.ApplicatorList.BringToFront();




                        // Sequenz Indications
                        this.Tab_Seq_New.Visible = true;

                        Indication_Pressure.Focus();


                        // Template
                        Graphics TemplateIndication2 = Graphics.FromImage(this.TemplateIndication.Image);
                        TemplateIndication2.DrawImage(Bitmaps.IndicationData2, 0, 0);
                        // Überschrift "Set Pressure:"
                        this.StrSize = TemplateIndication2.MeasureString(XmlData.XMLSelectedStringRow.Pressure_txt, Globals.Font_Size_1);
                        TemplateIndication2.DrawString(XmlData.XMLSelectedStringRow.Pressure_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 200 - StrSize.Width, 55);
                        // Überschrift "bar:"
                        TemplateIndication2.DrawString(XmlData.XMLSelectedStringRow.Bar_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 335, 55);
                        // Überschrift "Set Shocks:"
                        this.StrSize = TemplateIndication2.MeasureString(XmlData.XMLSelectedStringRow.Shocks_txt, Globals.Font_Size_1);
                        TemplateIndication2.DrawString(XmlData.XMLSelectedStringRow.Shocks_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 200 - StrSize.Width, 118);
                        // Überschrift "Set Frequency:"
                        this.StrSize = TemplateIndication2.MeasureString(XmlData.XMLSelectedStringRow.Frequency_txt, Globals.Font_Size_1);
                        TemplateIndication2.DrawString(XmlData.XMLSelectedStringRow.Frequency_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 510 - StrSize.Width, 55);
                        // Überschrift "Hz:"
                        TemplateIndication2.DrawString(XmlData.XMLSelectedStringRow.Hz_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 674, 55);
                        // Überschrift "Applicator:"
                        this.StrSize = TemplateIndication2.MeasureString(XmlData.XMLSelectedStringRow.Applicator_txt, Globals.Font_Size_1);
                        TemplateIndication2.DrawString(XmlData.XMLSelectedStringRow.Applicator_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 510 - StrSize.Width, 118);

                        TemplateIndication2.Dispose();

                        RefreshSequenceInput();

                        TemplateIndication.Refresh();

                        this.CurrentDataInput = DataInput.Input2;

                    }

                    else if (this.CurrentDataInput == DataInput.Input2)
                    {
                        // Back to page one, where only the name box is visible and the main
                        // keyboard returns.
                        this.PanelIndication.Height = 124;

                        // Tastatur Indicationen 1 anzeigen
                        this.Panel_Keyboard_1.Visible = true;
                        this.Panel_Keyboard_2.Visible = false;
                        this.Panel_Keyboard_1.BringToFront();

                        // Textfelder für Indicationen Eingabe 1 anzeigen
                        this.Indication_Remarks.Visible = false;
                        this.Indication_Name.Visible = true;

                        // Textfelder für Indicationen Eingabe 2 nicht anzeigen
                        this.Indication_Pressure.Visible = false;
                        this.Indication_Shocks.Visible = false;
                        this.Indication_Frequency.Visible = false;
                        this.ApplicatorType.Visible = false;

                        this.ApplicatorList.Visible = false;




                        // Sequenz Indications
                        this.Tab_Seq1.Visible = false;
                        this.Tab_Seq2.Visible = false;
                        this.Tab_Seq3.Visible = false;
                        this.Tab_Seq4.Visible = false;
                        this.Tab_Seq5.Visible = false;

                        this.Tab_Seq_New.Visible = false;



                        // Template
                        Graphics TemplateIndication1 = Graphics.FromImage(this.TemplateIndication.Image);
                        TemplateIndication1.DrawImage(Bitmaps.IndicationData1, 0, 0);
                        // Überschrift "Name:"
                        this.StrSize = TemplateIndication1.MeasureString(XmlData.XMLSelectedStringRow.Name_txt, Globals.Font_Size_1);
                        TemplateIndication1.DrawString(XmlData.XMLSelectedStringRow.Name_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 73 - StrSize.Width, 17);
                        TemplateIndication1.Dispose();

                        TemplateIndication.Refresh();

                        this.CurrentDataInput = DataInput.Input1;

                    }
                }

                // Cursor hoch
                if (e.X > 745 && e.Y > 6 && e.Y < 45
                    && this.CurrentDataInput == DataInput.Input3)
                    Program.SendMessage(this.Indication_Remarks.Handle, 0xB6, (IntPtr)0, (IntPtr)(-1));

                // Cursor runter
                if (e.X > 745 && e.Y > 80 && e.Y < 120
                    && this.CurrentDataInput == DataInput.Input3)
                    Program.SendMessage(this.Indication_Remarks.Handle, 0xB6, (IntPtr)0, (IntPtr)(1));

                // Applicator Button
                if (e.X > 640 && e.X < 680 && e.Y > 100 && e.Y < 150 && this.CurrentDataInput == DataInput.Input2)
                    this.ApplicatorList.Visible = !this.ApplicatorList.Visible;
                else
                    this.ApplicatorList.Visible = false;

                #endregion
            }


            // Shared OK and Cancel strip: below y 254 on the main keyboard or below y 205 on the
            // numeric pad. OK spans x 290 to 420 and Cancel x 450 to 580, so neither overlaps the
            // layout buttons, which end at x 272.
            if ((e.Y > 254 && sender == this.PictureKeyboard1) || (e.Y > 205 && sender == this.PictureKeyboard2))
            {
                // PRESSE OK
                if (e.X > 290 && e.X < 420)
                {
                    // Patients need a first or a last name and indications need a name; without
                    // one, OK does nothing and the form stays open.
                    if (this.CurrentDataInputType == DataInputType.Patients
                        && (this.Patient_First_Name.Text != "" || this.Patient_Last_Name.Text != ""))
                    {
                        // Neuer Patient
                        if (this.CurrentAction == Action.New)
                        {
                            bool Patient_Exists = false;

                            foreach (DataRow Patient in XmlData.XMLPatientListFormData.Patient.Rows)
                            {
                                // Each listed patient's first and last name are joined with a
                                // space and compared with the typed names joined the same way; any
                                // match blocks the save, shows a dialog and leaves the form open.
                                if (Patient[XmlData.XMLPatientListFormData.Patient.First_NameColumn] + " " + Patient[XmlData.XMLPatientListFormData.Patient.Last_NameColumn] == this.Patient_First_Name.Text + " " + this.Patient_Last_Name.Text)
                                {
                                    Patient_Exists = true;
                                }
                            }

                            if (Patient_Exists)
                            {
                                DialogBox PatientExists = new DialogBox(false, true, XmlData.XMLSelectedStringRow.NewPatient_txt, XmlData.XMLSelectedStringRow.PatientAlreadyExists_txt, "", false, true);
                                PatientExists.ShowDialog();
                                PatientExists.Dispose();
                            }
                            else
                            {
                                // Clearing the patient form data leaves the one new row as its
                                // only content when Write_Patient_Data persists Patient_ID; the
                                // row's ID is set to the ID the caller passed in.
                                XmlData.XMLPatientPatientFormData.Clear();
                                XmlData.XMLPatientPatientFormData.Patient.AddPatientRow(this.Patient_First_Name.Text, this.Patient_Last_Name.Text, this.Patient_Birth.Text, this.Patient_Tel.Text, this.Patient_Street.Text, this.Patient_Number.Text, this.Patient_Town.Text, this.Patient_Postcode.Text, this.Patient_Country.Text, this.Patient_Remarks.Text, this.Patient_Other.Text, XmlData.PatientsVersion).ID = this.Patient_ID;
                                XmlData.Write_Patient_Data(this.Patient_ID, false);

                                // The list form is refreshed with the saved ID before this form
                                // closes.
                                this.FormPatients.UpdateList(this.Patient_ID);

                                this.Close();
                                // The instance is disposed right after closing, so the caller must
                                // not use it again.
                                base.Dispose();
                            }
                        }

                        // Bestehender Patient bearbeiten
                        else if (this.CurrentAction == Action.Edit)
                        {
                            // Edit writes every field back to the row found by Patient_ID and then
                            // persists it; this path makes no duplicate check.
                            XmlData.XMLPatientPatientFormData.Patient.FindByID(this.Patient_ID).First_Name = this.Patient_First_Name.Text;
                            XmlData.XMLPatientPatientFormData.Patient.FindByID(this.Patient_ID).Last_Name = this.Patient_Last_Name.Text;
                            XmlData.XMLPatientPatientFormData.Patient.FindByID(this.Patient_ID).BirthDay = this.Patient_Birth.Text;
                            XmlData.XMLPatientPatientFormData.Patient.FindByID(this.Patient_ID).Tel = this.Patient_Tel.Text;
                            XmlData.XMLPatientPatientFormData.Patient.FindByID(this.Patient_ID).Street = this.Patient_Street.Text;
                            XmlData.XMLPatientPatientFormData.Patient.FindByID(this.Patient_ID).Number = this.Patient_Number.Text;
                            XmlData.XMLPatientPatientFormData.Patient.FindByID(this.Patient_ID).Town = this.Patient_Town.Text;
                            XmlData.XMLPatientPatientFormData.Patient.FindByID(this.Patient_ID).Postcode = this.Patient_Postcode.Text;
                            XmlData.XMLPatientPatientFormData.Patient.FindByID(this.Patient_ID).Country = this.Patient_Country.Text;
                            XmlData.XMLPatientPatientFormData.Patient.FindByID(this.Patient_ID).Remarks = this.Patient_Remarks.Text;
                            XmlData.XMLPatientPatientFormData.Patient.FindByID(this.Patient_ID).Other = this.Patient_Other.Text;
                            XmlData.Write_Patient_Data(this.Patient_ID, false);

                            this.FormPatients.UpdateList(this.Patient_ID);

                            this.Close();
                            base.Dispose();
                        }
                    }

                    else if (this.CurrentDataInputType == DataInputType.Indications
                        && this.Indication_Name.Text != "")
                    {
                        // Neue Indikation
                        if (this.CurrentAction == Action.New)
                        {
                            // The new name is compared with every custom indication, including the
                            // blank placeholder row; that row cannot match, because an empty name
                            // never reaches this point.
                            bool Indication_Exists = false;

                            foreach (DataRow Indication in XmlData.XMLCustomIndications.Indication.Rows)
                            {
                                if (Indication[XmlData.XMLCustomIndications.Indication.NameColumn].ToString() == this.Indication_Name.Text)
                                {
                                    Indication_Exists = true;
                                }
                            }
                            if (Indication_Exists)
                            {
                                DialogBox TreatmentExists = new DialogBox(false, true, XmlData.XMLSelectedStringRow.New_txt, XmlData.XMLSelectedStringRow.IndicationAlreadyExists_txt, "", false, true);
                                TreatmentExists.ShowDialog();
                                TreatmentExists.Dispose();
                            }
                            else
                            {
                                // The placeholder row from the constructor is filled in rather
                                // than a new indication row being added.
                                XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).Name = this.Indication_Name.Text;
                                XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).Remarks = this.Indication_Remarks.Text;
                                // One child row is added per used sequence. The literal arguments
                                // fill the remaining columns, and the named columns are then set
                                // on the row at position I; values go back to tenths, so 3.5
                                // becomes 35.
                                for (int I = 0; I < NrOfSequences; I++)
                                {
                                    XmlData.XMLCustomIndications.Sequence.AddSequenceRow(XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID), "", "", (ushort)0, (ushort)0, (short)0, (short)0, (short)0, (short)0, (short)0, (short)0, (short)50, (short)9999, (short)35);
                                    XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).GetSequenceRows()[I].Name = XmlData.XMLSelectedStringRow.Seq_txt + " " + (I + 1).ToString();
                                    XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).GetSequenceRows()[I].Pressure_Default = (short)(Pressure_Seq[I] * 10);
                                    XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).GetSequenceRows()[I].Shocks_Default = (short)(Shocks_Seq[I]);
                                    XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).GetSequenceRows()[I].Frequency_Default = (short)(Frequency_Seq[I] * 10);
                                    XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).GetSequenceRows()[I].Applicator1 = Applicator_Seq[I];
                                }
                                // Only the New path raises the list form's item count.
                                this.FormIndications.TotalListItems += 1;
                                // Changes are accepted before writing, so the filled placeholder
                                // and its sequence rows are committed in the dataset.
                                XmlData.XMLCustomIndications.AcceptChanges();
                                XmlData.Write_Custom_Indication(this.Indication_ID);

                                this.FormIndications.UpdateList(this.Indication_ID);

                                this.Close();
                                base.Dispose();
                            }
                        }

                        // Bestehende Indikation bearbeiten
                        else if (this.CurrentAction == Action.Edit)
                        {



                            // Edit writes name and remarks back without a duplicate-name check.
                            XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).Name = this.Indication_Name.Text;
                            XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).Remarks = this.Indication_Remarks.Text;
                            // Old sequences are deleted from the last index down, so every index
                            // used is still valid whether or not a deleted row drops out of later
                            // GetSequenceRows results; an exception from a single delete is
                            // ignored and the loop carries on.
                            for (int I = XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).GetSequenceRows().Length - 1; I >= 0; I--)
                            {
                                try
                                {
                                    XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).GetSequenceRows()[I].Delete();
                                }
                                catch
                                {

                                }
                            }
                            // The current sequences are then added again, in order, and named from
                            // 1 upwards.
                            for (int I = 0; I < NrOfSequences; I++)
                            {
                                XmlData.XMLCustomIndications.Sequence.AddSequenceRow(XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID), "", "", (ushort)0, (ushort)0, (short)0, (short)0, (short)0, (short)0, (short)0, (short)0, (short)50, (short)9999, (short)35);
                                XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).GetSequenceRows()[I].Name = XmlData.XMLSelectedStringRow.Seq_txt + " " + (I + 1).ToString();
                                XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).GetSequenceRows()[I].Pressure_Default = (short)(Pressure_Seq[I] * 10);
                                XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).GetSequenceRows()[I].Shocks_Default = (short)Shocks_Seq[I];
                                XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).GetSequenceRows()[I].Frequency_Default = (short)(Frequency_Seq[I] * 10);
                                XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).GetSequenceRows()[I].Applicator1 = Applicator_Seq[I];
                            }
                            XmlData.XMLCustomIndications.AcceptChanges();
                            XmlData.Write_Custom_Indication(this.Indication_ID);

                            this.FormIndications.UpdateList(this.Indication_ID);

                            this.Close();
                            base.Dispose();
                        }
                    }

                }

                // PRESSE CANCEL
                if (e.X > 450 && e.X < 580)
                {
                    // The placeholder row that the constructor added for a new indication is
                    // removed again.
                    if (this.CurrentDataInputType == DataInputType.Indications && this.CurrentAction == Action.New)
                    {
                        XmlData.XMLCustomIndications.Indication.FindByID(this.Indication_ID).Delete();
                        XmlData.XMLCustomIndications.AcceptChanges();
                    }
                    // A patient cancel has nothing to undo, since patient rows are only created or
                    // changed on OK.
                    this.Close();
                    base.Dispose();
                }
            }

            // Tapping the applicator field toggles the list; tapping elsewhere on the template or
            // on the numeric pad closes it.
            if (sender == this.ApplicatorType)
                ApplicatorList.Visible = !ApplicatorList.Visible;

            if (sender == this.ApplicatorList)
            {
                Graphics ApplicatorText = Graphics.FromImage(this.ApplicatorType.Image);
                ApplicatorText.Clear(Color.FromArgb(219, 215, 203));

                // The Y bands follow the 28-pixel label spacing: above 170 is applicator 7, above
                // 142 is 6, and so on down to 1 for y up to 30. Example: a tap at y 100 lies above
                // 89 but not above 116, so it selects applicator 4.
                if (e.Y > 170)
                {
                    this.Applicator_Seq[SelectedSequence - 1] = 7;
                    ApplicatorText.DrawString(XmlData.XMLSelectedStringRow.Applicator7, Globals.Font_Size_1, Globals.BrushTextTxt, 0, 0);
                }
                else if (e.Y > 142)
                {
                    this.Applicator_Seq[SelectedSequence - 1] = 6;
                    ApplicatorText.DrawString(XmlData.XMLSelectedStringRow.Applicator6, Globals.Font_Size_1, Globals.BrushTextTxt, 0, 0);
                }
                else if (e.Y > 116)
                {
                    this.Applicator_Seq[SelectedSequence - 1] = 5;
                    ApplicatorText.DrawString(XmlData.XMLSelectedStringRow.Applicator5, Globals.Font_Size_1, Globals.BrushTextTxt, 0, 0);
                }
                else if (e.Y > 89)
                {
                    this.Applicator_Seq[SelectedSequence - 1] = 4;
                    ApplicatorText.DrawString(XmlData.XMLSelectedStringRow.Applicator4, Globals.Font_Size_1, Globals.BrushTextTxt, 0, 0);
                }
                else if (e.Y > 59)
                {
                    this.Applicator_Seq[SelectedSequence - 1] = 3;
                    ApplicatorText.DrawString(XmlData.XMLSelectedStringRow.Applicator3, Globals.Font_Size_1, Globals.BrushTextTxt, 0, 0);
                }
                else if (e.Y > 30)
                {
                    this.Applicator_Seq[SelectedSequence - 1] = 2;
                    ApplicatorText.DrawString(XmlData.XMLSelectedStringRow.Applicator2, Globals.Font_Size_1, Globals.BrushTextTxt, 0, 0);
                }
                else
                {
                    this.Applicator_Seq[SelectedSequence - 1] = 1;
                    ApplicatorText.DrawString(XmlData.XMLSelectedStringRow.Applicator1, Globals.Font_Size_1, Globals.BrushTextTxt, 0, 0);
                }
                ApplicatorText.Dispose();
				
				// Choosing an applicator resets the ceiling and pulls an over-limit frequency down
				// to it, rewriting the box so that the display and the array agree.
				if(Applicator_Seq[SelectedSequence - 1] == 7)
				{
					MaxFrequency = ShockwaveModule.Freq_Vactor_Max;
				}
				else
				{
					MaxFrequency = ShockwaveModule.Freq_Standard_Max;
				}

				if(Frequency_Seq[this.SelectedSequence - 1] > this.MaxFrequency / 10)
				{
					Frequency_Seq[this.SelectedSequence - 1] = this.MaxFrequency / 10;
					
					this.Indication_Frequency.Text = Frequency_Seq[this.SelectedSequence - 1].ToString("0.0", Globals.CurrentCulture);
				}

                // The list closes after every pick, and the field is repainted to show the new
                // name.
                this.ApplicatorList.Visible = false;
                this.ApplicatorType.Refresh();

            }

            // Patient template: Next and Prev in the same corners as for indications step through
            // the names, address and remarks pages, changing which boxes are visible and redrawing
            // the labels, while the main keyboard stays the same on every page. On the remarks
            // page two areas at the right edge send window message 0xB6 to the remarks box, with
            // -1 for the upper area and 1 for the lower one.
            if (sender == this.TemplatePatient)
            {
                #region--------------------------------- Temnplate Patient 1 ------------------------

                // Button Next
                if (e.X > 730 && e.Y < 70)
                {
                    if (this.CurrentDataInput == DataInput.Input1)
                    {
                        // Patienten Eingabe
                        Patient_First_Name.Visible = false;
                        Patient_Last_Name.Visible = false;
                        Patient_Birth.Visible = false;
                        Patient_Tel.Visible = false;

                        Patient_Street.Visible = true;
                        Patient_Number.Visible = true;
                        Patient_Town.Visible = true;
                        Patient_Postcode.Visible = true;
                        Patient_Country.Visible = true;

                        Patient_Street.Focus();

                        Patient_Remarks.Visible = false;
                        Patient_Other.Visible = false;


                        // Schaltfläche für Patient Eingabe 2 auf Template zeichnen
                        Graphics TemplatePatient2 = Graphics.FromImage(this.TemplatePatient.Image);
                        TemplatePatient2.DrawImage(Bitmaps.PatientData2, 0, 0);
                        // Überschrift "Strasse:"
                        this.StrSize = TemplatePatient2.MeasureString(XmlData.XMLSelectedStringRow.Street_txt, Globals.Font_Size_1);
                        // Address labels end at x 135 for the left column, at 619 for the house
                        // number and at 387 for the country.
                        TemplatePatient2.DrawString(XmlData.XMLSelectedStringRow.Street_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 135 - StrSize.Width, 11);
                        // Überschrift "Nr:"
                        this.StrSize = TemplatePatient2.MeasureString(XmlData.XMLSelectedStringRow.Number_txt, Globals.Font_Size_1);
                        TemplatePatient2.DrawString(XmlData.XMLSelectedStringRow.Number_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 619 - StrSize.Width, 11);
                        // Überschrift "Ort:"
                        this.StrSize = TemplatePatient2.MeasureString(XmlData.XMLSelectedStringRow.Town_txt, Globals.Font_Size_1);
                        TemplatePatient2.DrawString(XmlData.XMLSelectedStringRow.Town_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 135 - StrSize.Width, 51);
                        // Überschrift "PLZ:"
                        this.StrSize = TemplatePatient2.MeasureString(XmlData.XMLSelectedStringRow.Postcode_txt, Globals.Font_Size_1);
                        TemplatePatient2.DrawString(XmlData.XMLSelectedStringRow.Postcode_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 135 - StrSize.Width, 91);
                        // Überschrift "Land:"
                        this.StrSize = TemplatePatient2.MeasureString(XmlData.XMLSelectedStringRow.Country_txt, Globals.Font_Size_1);
                        TemplatePatient2.DrawString(XmlData.XMLSelectedStringRow.Country_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 387 - StrSize.Width, 91);
                        TemplatePatient2.Dispose();

                        TemplatePatient.Refresh();

                        // The page changes only after the new page's boxes and labels are in
                        // place.
                        this.CurrentDataInput = DataInput.Input2;

                    }

                    else if (this.CurrentDataInput == DataInput.Input2)
                    {
                        // Patienten Eingabe
                        Patient_First_Name.Visible = false;
                        Patient_Last_Name.Visible = false;
                        Patient_Birth.Visible = false;
                        Patient_Tel.Visible = false;

                        Patient_Street.Visible = false;
                        Patient_Number.Visible = false;
                        Patient_Town.Visible = false;
                        Patient_Postcode.Visible = false;
                        Patient_Country.Visible = false;

                        Patient_Remarks.Visible = true;
                        Patient_Other.Visible = true;

                        // Focus moves to the remarks box, so the up and down keys now act on it.
                        Patient_Remarks.Focus();


                        // Schaltfläche für Patient Eingabe 3 auf Template zeichnen
                        Graphics TemplatePatient3 = Graphics.FromImage(this.TemplatePatient.Image);
                        TemplatePatient3.DrawImage(Bitmaps.PatientData3, 0, 0);
                        // Überschrift "Bemerkungen:"
                        this.StrSize = TemplatePatient3.MeasureString(XmlData.XMLSelectedStringRow.Remarks_txt, Globals.Font_Size_1);
                        TemplatePatient3.DrawString(XmlData.XMLSelectedStringRow.Remarks_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 165 - StrSize.Width, 11);
                        // Überschrift "Andere Daten:"
                        this.StrSize = TemplatePatient3.MeasureString(XmlData.XMLSelectedStringRow.Other_txt, Globals.Font_Size_1);
                        TemplatePatient3.DrawString(XmlData.XMLSelectedStringRow.Other_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 165 - StrSize.Width, 92);
                        TemplatePatient3.Dispose();

                        TemplatePatient.Refresh();

                        this.CurrentDataInput = DataInput.Input3;

                    }
                }

                // Button Prev
                if (e.X < 70 && e.Y < 70)
                {
                    if (this.CurrentDataInput == DataInput.Input2)
                    {
                        // Patienten Eingabe
                        Patient_First_Name.Visible = true;
                        Patient_Last_Name.Visible = true;
                        Patient_Birth.Visible = true;
                        Patient_Tel.Visible = true;
                        // Focus returns to the first-name box, the first box of page one.
                        Patient_First_Name.Focus();

                        Patient_Street.Visible = false;
                        Patient_Number.Visible = false;
                        Patient_Town.Visible = false;
                        Patient_Postcode.Visible = false;
                        Patient_Country.Visible = false;

                        Patient_Remarks.Visible = false;
                        Patient_Other.Visible = false;


                        // Schaltfläche für Patient Eingabe 1 auf Template zeichnen
                        Graphics TemplatePatient1 = Graphics.FromImage(this.TemplatePatient.Image);
                        TemplatePatient1.DrawImage(Bitmaps.PatientData1, 0, 0);
                        // Überschrift "Vorname:"
                        this.StrSize = TemplatePatient1.MeasureString(XmlData.XMLSelectedStringRow.First_Name_txt, Globals.Font_Size_1);
                        TemplatePatient1.DrawString(XmlData.XMLSelectedStringRow.First_Name_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 120 - StrSize.Width, 11);
                        // Überschrift "Nachname:"
                        this.StrSize = TemplatePatient1.MeasureString(XmlData.XMLSelectedStringRow.Last_Name_txt, Globals.Font_Size_1);
                        TemplatePatient1.DrawString(XmlData.XMLSelectedStringRow.Last_Name_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 120 - StrSize.Width, 51);
                        // Überschrift "Geburt:"
                        this.StrSize = TemplatePatient1.MeasureString(XmlData.XMLSelectedStringRow.Birthday_txt, Globals.Font_Size_1);
                        TemplatePatient1.DrawString(XmlData.XMLSelectedStringRow.Birthday_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 120 - StrSize.Width, 91);
                        // Überschrift "Telefon:"
                        this.StrSize = TemplatePatient1.MeasureString(XmlData.XMLSelectedStringRow.Tel_txt, Globals.Font_Size_1);
                        TemplatePatient1.DrawString(XmlData.XMLSelectedStringRow.Tel_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 347 - StrSize.Width, 91);
                        TemplatePatient1.Dispose();

                        TemplatePatient.Refresh();

                        this.CurrentDataInput = DataInput.Input1;

                    }

                    else if (this.CurrentDataInput == DataInput.Input3)
                    {
                        // Patienten Eingabe
                        Patient_First_Name.Visible = false;
                        Patient_Last_Name.Visible = false;
                        Patient_Birth.Visible = false;
                        Patient_Tel.Visible = false;

                        Patient_Street.Visible = true;
                        Patient_Number.Visible = true;
                        Patient_Town.Visible = true;
                        Patient_Postcode.Visible = true;
                        Patient_Country.Visible = true;

                        Patient_Street.Focus();

                        Patient_Remarks.Visible = false;
                        Patient_Other.Visible = false;

                        // Schaltfläche für Patient Eingabe 2 auf Template zeichnen
                        Graphics TemplatePatient2 = Graphics.FromImage(this.TemplatePatient.Image);
                        TemplatePatient2.DrawImage(Bitmaps.PatientData2, 0, 0);
                        // Überschrift "Strasse:"
                        this.StrSize = TemplatePatient2.MeasureString(XmlData.XMLSelectedStringRow.Street_txt, Globals.Font_Size_1);
                        TemplatePatient2.DrawString(XmlData.XMLSelectedStringRow.Street_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 135 - StrSize.Width, 11);
                        // Überschrift "Nr:"
                        this.StrSize = TemplatePatient2.MeasureString(XmlData.XMLSelectedStringRow.Number_txt, Globals.Font_Size_1);
                        TemplatePatient2.DrawString(XmlData.XMLSelectedStringRow.Number_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 619 - StrSize.Width, 11);
                        // Überschrift "Ort:"
                        this.StrSize = TemplatePatient2.MeasureString(XmlData.XMLSelectedStringRow.Town_txt, Globals.Font_Size_1);
                        TemplatePatient2.DrawString(XmlData.XMLSelectedStringRow.Town_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 135 - StrSize.Width, 51);
                        // Überschrift "PLZ:"
                        this.StrSize = TemplatePatient2.MeasureString(XmlData.XMLSelectedStringRow.Postcode_txt, Globals.Font_Size_1);
                        TemplatePatient2.DrawString(XmlData.XMLSelectedStringRow.Postcode_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 135 - StrSize.Width, 91);
                        // Überschrift "Land:"
                        this.StrSize = TemplatePatient2.MeasureString(XmlData.XMLSelectedStringRow.Country_txt, Globals.Font_Size_1);
                        TemplatePatient2.DrawString(XmlData.XMLSelectedStringRow.Country_txt, Globals.Font_Size_1, Globals.BrushTextTxt, 387 - StrSize.Width, 91);
                        TemplatePatient2.Dispose();

                        TemplatePatient.Refresh();

                        this.CurrentDataInput = DataInput.Input2;

                    }
                }

                // Cursor hoch
                if (e.X > 745 && e.Y > 6 && e.Y < 45
                    && this.CurrentDataInput == DataInput.Input3)
                    Program.SendMessage(this.Patient_Remarks.Handle, 0xB6, (IntPtr)0, (IntPtr)(-1));

                // Cursor runter
                if (e.X > 745 && e.Y > 45 && e.Y < 82
                    && this.CurrentDataInput == DataInput.Input3)
                    Program.SendMessage(this.Patient_Remarks.Handle, 0xB6, (IntPtr)0, (IntPtr)(1));
                #endregion
            }
        }

        /// <summary>
        /// A tab tap splits at x 83 of the 107-pixel tab: the left part selects sequence 1 and sets
        /// the frequency ceiling from its applicator, the right part asks to delete it. The
        /// handlers for tabs 2 to 5 do the same with their own number.
        /// </summary>
        private void Tab_Seq1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ApplicatorList.Visible = false;

            if (e.X < 83)
            {
                this.SelectedSequence = 1;
				
			if(this.Applicator_Seq[this.SelectedSequence-1] == 7)
			{
				MaxFrequency = ShockwaveModule.Freq_Vactor_Max;
			}
			else
			{
				MaxFrequency = ShockwaveModule.Freq_Standard_Max;
			}

			}
            else
            {
                RemoveSequence(1);
            }

            // The repaint runs after both branches, even when the deletion was refused, so the
            // boxes always match SelectedSequence.
            RefreshSequenceInput();
        }
        /// <summary>
        /// Same as Tab_Seq1_MouseDown, for sequence 2.
        /// </summary>
        private void Tab_Seq2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ApplicatorList.Visible = false;

            if (e.X < 83)
            {
                this.SelectedSequence = 2;
				
			if(this.Applicator_Seq[this.SelectedSequence-1] == 7)
			{
				MaxFrequency = ShockwaveModule.Freq_Vactor_Max;
			}
			else
			{
				MaxFrequency = ShockwaveModule.Freq_Standard_Max;
			}

			}
            else
            {
                RemoveSequence(2);
            }

            RefreshSequenceInput();
        }
        /// <summary>
        /// Same as Tab_Seq1_MouseDown, for sequence 3.
        /// </summary>
        private void Tab_Seq3_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ApplicatorList.Visible = false;

            if (e.X < 83)
            {
                this.SelectedSequence = 3;
				
			if(this.Applicator_Seq[this.SelectedSequence-1] == 7)
			{
				MaxFrequency = ShockwaveModule.Freq_Vactor_Max;
			}
			else
			{
				MaxFrequency = ShockwaveModule.Freq_Standard_Max;
			}
			}
            else
            {
                RemoveSequence(3);
            }

            RefreshSequenceInput();
        }
        /// <summary>
        /// Same as Tab_Seq1_MouseDown, for sequence 4.
        /// </summary>
        private void Tab_Seq4_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ApplicatorList.Visible = false;

            if (e.X < 83)
            {
                this.SelectedSequence = 4;

			if(this.Applicator_Seq[this.SelectedSequence-1] == 7)
			{
				MaxFrequency = ShockwaveModule.Freq_Vactor_Max;
			}
			else
			{
				MaxFrequency = ShockwaveModule.Freq_Standard_Max;
			}
            }
            else
            {
                RemoveSequence(4);
            }

            RefreshSequenceInput();
        }
        /// <summary>
        /// Same as Tab_Seq1_MouseDown, for sequence 5.
        /// </summary>
        private void Tab_Seq5_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ApplicatorList.Visible = false;

            if (e.X < 83)
            {
                this.SelectedSequence = 5;
				
			if(this.Applicator_Seq[this.SelectedSequence-1] == 7)
			{
				MaxFrequency = ShockwaveModule.Freq_Vactor_Max;
			}
			else
			{
				MaxFrequency = ShockwaveModule.Freq_Standard_Max;
			}
            }
            else
            {
                RemoveSequence(5);
            }

            RefreshSequenceInput();
        }

        /// <summary>
        /// Adds a sequence at the end when fewer than five exist, selects it and fills its slot
        /// with module defaults, overwriting whatever an earlier deletion left there; with five
        /// sequences it only repaints.
        /// </summary>
        private void Tab_Seq_New_Click(object sender, System.EventArgs e)
        {
            this.ApplicatorList.Visible = false;

            if (this.NrOfSequences < 5)
            {
                this.NrOfSequences += 1;

                this.SelectedSequence = this.NrOfSequences;
				
				Pressure_Seq[this.NrOfSequences - 1] = (double)ShockwaveModule.Pressure_default / 10;
				Frequency_Seq[this.NrOfSequences - 1] = (double)ShockwaveModule.Frequency_default / 10;
				Shocks_Seq[this.NrOfSequences - 1] = ShockwaveModule.Shocks_default;
				Applicator_Seq[this.NrOfSequences - 1] = ShockwaveModule.Applicator_default;
				
				// The ceiling is reset to the standard value without looking at
				// Applicator_default.
				this.MaxFrequency = ShockwaveModule.Freq_Standard_Max;
            }

            RefreshSequenceInput();
        }

        /// <summary>
        /// Any mouse-up on the controls wired to this handler hides every pressed-key overlay, so
        /// an overlay shows only while the finger is down.
        /// </summary>
        private void Mouse_Up(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.BackspaceButton.Visible = false;
            this.ReturnButton.Visible = false;
            this.KeyboardButton.Visible = false;
            this.KeyboardButton2.Visible = false;
            this.LeftButton.Visible = false;
            this.RightButton.Visible = false;
            this.UpButton.Visible = false;
            this.DownButton.Visible = false;
            this.SpaceButton.Visible = false;
            this.ButtonOK.Visible = false;
            this.ButtonCancel.Visible = false;
        }


        private void Indication_Remarks_TextChanged(object sender, System.EventArgs e)
        {
            
        }

        private void Patient_Remarks_TextChanged(object sender, System.EventArgs e)
        {
            
        }

        /// <summary>
        /// Recomputes the flag on every change of the text. TemplatePatient's bitmap is allocated
        /// by both constructors, so it serves as the measuring surface in either mode. Character
        /// keys stop once the text reaches within 15 pixels of the box's right edge.
        /// </summary>
        private void Indication_Name_TextChanged(object sender, System.EventArgs e)
        {
            this.Indication_Name_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Indication_Name.Text, this.Indication_Name.Font).Width > this.Indication_Name.Width - 15;
        }

        private void Patient_First_Name_TextChanged(object sender, System.EventArgs e)
        {
            this.Patient_First_Name_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_First_Name.Text, this.Patient_First_Name.Font).Width > this.Patient_First_Name.Width - 15;
        }

        private void Patient_Last_Name_TextChanged(object sender, System.EventArgs e)
        {
            this.Patient_Last_Name_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Last_Name.Text, this.Patient_Last_Name.Font).Width > this.Patient_Last_Name.Width - 15;
        }

        private void Patient_Birth_TextChanged(object sender, System.EventArgs e)
        {
            this.Patient_Birth_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Birth.Text, this.Patient_Birth.Font).Width > this.Patient_Birth.Width - 15;
        }

        private void Patient_Tel_TextChanged(object sender, System.EventArgs e)
        {
            this.Patient_Tel_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Tel.Text, this.Patient_Tel.Font).Width > this.Patient_Tel.Width - 15;
        }

        private void Patient_Street_TextChanged(object sender, System.EventArgs e)
        {
            this.Patient_Street_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Street.Text, this.Patient_Street.Font).Width > this.Patient_Street.Width - 15;
        }

        /// <summary>
        /// Same rule as the other full-flag handlers, applied to Patient_Number.
        /// </summary>
        private void Number_TextChanged(object sender, System.EventArgs e)
        {
            this.Patient_Number_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Number.Text, this.Patient_Number.Font).Width > this.Patient_Number.Width - 15;
        }

        private void Patient_Town_TextChanged(object sender, System.EventArgs e)
        {
            this.Patient_Town_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Town.Text, this.Patient_Town.Font).Width > this.Patient_Town.Width - 15;
        }

        private void Patient_Postcode_TextChanged(object sender, System.EventArgs e)
        {
            this.Patient_Postcode_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Postcode.Text, this.Patient_Postcode.Font).Width > this.Patient_Postcode.Width - 15;
        }

        private void Patient_Country_TextChanged(object sender, System.EventArgs e)
        {
            this.Patient_Country_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Country.Text, this.Patient_Country.Font).Width > this.Patient_Country.Width - 15;
        }

        private void Patient_Other_TextChanged(object sender, System.EventArgs e)
        {
            this.Patient_Other_Full = (int)Graphics.FromImage(this.TemplatePatient.Image).MeasureString(this.Patient_Other.Text, this.Patient_Other.Font).Width > this.Patient_Other.Width - 15;
        }


        /// <summary>
        /// Focusing a numeric box closes the applicator list.
        /// </summary>
        private void Indication_Pressure_GotFocus(object sender, System.EventArgs e)
        {
            this.ApplicatorList.Visible = false;
        }

        /// <summary>
        /// While this box has focus, the comma key is suppressed, and selecting all lets the first
        /// digit tapped replace the value shown.
        /// </summary>
        private void Indication_Shocks_GotFocus(object sender, System.EventArgs e)
        {
            this.ApplicatorList.Visible = false;
			
			this.SkipComma = true;
			
            this.Indication_Shocks.SelectAll();
        }

        private void Indication_Frequency_GotFocus(object sender, System.EventArgs e)
        {
            this.ApplicatorList.Visible = false;
			
				
                this.Indication_Frequency.SelectAll();
        }

        /// <summary>
        /// On leaving, the text is rewritten from the array, so a blank or unparsable entry shows
        /// the value the TextChanged handler fell back to, with one decimal.
        /// </summary>
        private void Indication_Pressure_LostFocus(object sender, System.EventArgs e)
        {
            this.Indication_Pressure.Text = Pressure_Seq[this.SelectedSequence - 1].ToString("0.0", Globals.CurrentCulture);
        }

        private void Indication_Shocks_LostFocus(object sender, System.EventArgs e)
        {
            this.Indication_Shocks.Text = Shocks_Seq[this.SelectedSequence - 1].ToString();
			
			// Clearing the flag gives the comma key back to the pressure and frequency boxes.
			this.SkipComma = false;
        }

        private void Indication_Frequency_LostFocus(object sender, System.EventArgs e)
        {
            this.Indication_Frequency.Text = Frequency_Seq[this.SelectedSequence - 1].ToString("0.0", Globals.CurrentCulture);
        }


        /// <summary>
        /// Parses on every change: unparsable text, including an empty box, falls back to the
        /// module default, values above Pressure_Max / 10 are capped and values below 1 are raised
        /// to 1. Rewriting Text fires this handler again, but the new value is in range, so it
        /// stops there. Example: a leading 0 is raised to 1 at once and the box shows 1 with one
        /// decimal.
        /// </summary>
        private void Indication_Pressure_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                this.Pressure_Seq[this.SelectedSequence - 1] = Convert.ToDouble(this.Indication_Pressure.Text, Globals.CurrentCulture);
            }
            catch
            {
                this.Pressure_Seq[this.SelectedSequence - 1] = (double)ShockwaveModule.Pressure_default / 10;
            }
            if (this.Pressure_Seq[this.SelectedSequence - 1] > (double)ShockwaveModule.Pressure_Max / 10)
            {
                this.Pressure_Seq[this.SelectedSequence - 1] = (double)ShockwaveModule.Pressure_Max / 10;
                this.Indication_Pressure.Text = this.Pressure_Seq[this.SelectedSequence - 1].ToString("0.0", Globals.CurrentCulture);
            }
            else if (this.Pressure_Seq[this.SelectedSequence - 1] < 1)
            {
                this.Pressure_Seq[this.SelectedSequence - 1] = 1;
                this.Indication_Pressure.Text = this.Pressure_Seq[this.SelectedSequence - 1].ToString("0.0", Globals.CurrentCulture);
            }
        }

        /// <summary>
        /// The shock count is parsed with the thread's current culture rather than
        /// Globals.CurrentCulture. A failure falls back to Shocks_default, and values above
        /// Set_Shocks_Max are capped; only this upper cap is applied.
        /// </summary>
        private void Indication_Shocks_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                this.Shocks_Seq[this.SelectedSequence - 1] = Convert.ToInt32(this.Indication_Shocks.Text);
            }
            catch
            {
                this.Shocks_Seq[this.SelectedSequence - 1] = ShockwaveModule.Shocks_default;
            }
			if (this.Shocks_Seq[this.SelectedSequence - 1] > ShockwaveModule.Set_Shocks_Max)
			{
				this.Shocks_Seq[this.SelectedSequence - 1] = ShockwaveModule.Set_Shocks_Max;
				this.Indication_Shocks.Text = Shocks_Seq[this.SelectedSequence - 1].ToString();
			}
        }

        /// <summary>
        /// The cap is the selected applicator's ceiling in tenths divided by 10: a ceiling of 150
        /// tenths caps the box at 15.0. A failed parse falls back to the module default, and only
        /// the upper cap is applied.
        /// </summary>
        private void Indication_Frequency_TextChanged(object sender, System.EventArgs e)
        {
           try
            {
                this.Frequency_Seq[this.SelectedSequence - 1] = Convert.ToDouble(this.Indication_Frequency.Text, Globals.CurrentCulture);
            }
            catch
            {
                this.Frequency_Seq[this.SelectedSequence - 1] = (double)ShockwaveModule.Frequency_default / 10;
            }
            if (Frequency_Seq[this.SelectedSequence - 1] > this.MaxFrequency / 10)
            {
                Frequency_Seq[this.SelectedSequence - 1] = this.MaxFrequency / 10;
                this.Indication_Frequency.Text = Frequency_Seq[this.SelectedSequence - 1].ToString("0.0", Globals.CurrentCulture);
            }
        }

        #endregion

        #region · Windows Designer-generierter Code (InitializeComponent)

        private void SubFormKeyboard_Load(object sender, EventArgs e)
        {

        }

        #endregion

		#region Windows Designer-generierter Code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Main keyboard surface; its image is redrawn per layout, and taps on it are resolved by
        /// coordinates in Mouse_Down.
        /// </summary>
        private System.Windows.Forms.PictureBox PictureKeyboard1;
        private System.Windows.Forms.Panel PanelIndication;
        private System.Windows.Forms.TextBox Indication_Name;
        private System.Windows.Forms.PictureBox TemplateIndication;
        private System.Windows.Forms.TextBox Indication_Remarks;
        private System.Windows.Forms.Panel Panel_Keyboard_1;
        private System.Windows.Forms.PictureBox UpButton;
        private System.Windows.Forms.PictureBox DownButton;
        private System.Windows.Forms.PictureBox BackspaceButton;
        private System.Windows.Forms.PictureBox ReturnButton;
        private System.Windows.Forms.PictureBox KeyboardButton;
        private System.Windows.Forms.Panel PanelPatient;
        /// <summary>
        /// Patient page background and label surface; its bitmap is also the Graphics source for
        /// every text-width measurement.
        /// </summary>
        private System.Windows.Forms.PictureBox TemplatePatient;
        private System.Windows.Forms.TextBox Patient_Last_Name;
        private System.Windows.Forms.TextBox Patient_Birth;
        private System.Windows.Forms.TextBox Patient_Tel;
        private System.Windows.Forms.TextBox Patient_First_Name;
        private System.Windows.Forms.TextBox Patient_Remarks;
        private System.Windows.Forms.PictureBox ButtonOK;
        private System.Windows.Forms.PictureBox LeftButton;
        private System.Windows.Forms.PictureBox SpaceButton;
        private System.Windows.Forms.PictureBox RightButton;
        private System.Windows.Forms.PictureBox ButtonCancel;
        private System.Windows.Forms.Panel Panel_Keyboard_2;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.PictureBox KeyboardButton2;
        /// <summary>
        /// Numeric pad surface of the sequence page, hit-tested against ButtonCoord_Num2.
        /// </summary>
        private System.Windows.Forms.PictureBox PictureKeyboard2;
        /// <summary>
        /// Tabs for sequences 1 to 5; only the first NrOfSequences are visible on the sequence
        /// page.
        /// </summary>
        private System.Windows.Forms.PictureBox Tab_Seq1;
        private System.Windows.Forms.PictureBox Tab_Seq2;
        /// <summary>
        /// Adds a sequence on click; RefreshSequenceInput moves it behind the last visible tab.
        /// </summary>
        private System.Windows.Forms.PictureBox Tab_Seq_New;
        private System.Windows.Forms.PictureBox Tab_Seq5;
        private System.Windows.Forms.PictureBox Tab_Seq4;
        private System.Windows.Forms.PictureBox Tab_Seq3;
        /// <summary>
        /// Drop-down of seven applicator names; the Y position of a tap selects the applicator.
        /// </summary>
        private System.Windows.Forms.PictureBox ApplicatorList;
        private System.Windows.Forms.TextBox Patient_Town;
        private System.Windows.Forms.TextBox Patient_Postcode;
        private System.Windows.Forms.TextBox Patient_Country;
        private System.Windows.Forms.TextBox Patient_Street;
        private System.Windows.Forms.TextBox Patient_Other;
        private System.Windows.Forms.TextBox Patient_Number;
        private System.Windows.Forms.TextBox Indication_Shocks;
        private System.Windows.Forms.TextBox Indication_Pressure;
        private System.Windows.Forms.TextBox Indication_Frequency;
        /// <summary>
        /// Shows the selected sequence's applicator name; tapping it toggles ApplicatorList.
        /// </summary>
        private System.Windows.Forms.PictureBox ApplicatorType;

        /// <summary>
        /// Disposes the designer components and then the form. The save and cancel paths reach this
        /// override through their base.Dispose() call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Die Methode InitializeComponent darf nicht über den Code-Editor
        /// verändert werden.
        /// </summary>
        private void InitializeComponent()
        {
			this.PictureKeyboard1 = new System.Windows.Forms.PictureBox();
			this.PanelIndication = new System.Windows.Forms.Panel();
			this.ApplicatorType = new System.Windows.Forms.PictureBox();
			this.Indication_Frequency = new System.Windows.Forms.TextBox();
			this.Indication_Pressure = new System.Windows.Forms.TextBox();
			this.Indication_Shocks = new System.Windows.Forms.TextBox();
			this.Tab_Seq_New = new System.Windows.Forms.PictureBox();
			this.Tab_Seq5 = new System.Windows.Forms.PictureBox();
			this.Tab_Seq4 = new System.Windows.Forms.PictureBox();
			this.Tab_Seq3 = new System.Windows.Forms.PictureBox();
			this.Tab_Seq2 = new System.Windows.Forms.PictureBox();
			this.Tab_Seq1 = new System.Windows.Forms.PictureBox();
			this.Indication_Remarks = new System.Windows.Forms.TextBox();
			this.Indication_Name = new System.Windows.Forms.TextBox();
			this.TemplateIndication = new System.Windows.Forms.PictureBox();
			this.Panel_Keyboard_1 = new System.Windows.Forms.Panel();
			this.ButtonOK = new System.Windows.Forms.PictureBox();
			this.LeftButton = new System.Windows.Forms.PictureBox();
			this.SpaceButton = new System.Windows.Forms.PictureBox();
			this.RightButton = new System.Windows.Forms.PictureBox();
			this.UpButton = new System.Windows.Forms.PictureBox();
			this.DownButton = new System.Windows.Forms.PictureBox();
			this.ButtonCancel = new System.Windows.Forms.PictureBox();
			this.BackspaceButton = new System.Windows.Forms.PictureBox();
			this.ReturnButton = new System.Windows.Forms.PictureBox();
			this.KeyboardButton = new System.Windows.Forms.PictureBox();
			this.PanelPatient = new System.Windows.Forms.Panel();
			this.Patient_Number = new System.Windows.Forms.TextBox();
			this.Patient_Other = new System.Windows.Forms.TextBox();
			this.Patient_Town = new System.Windows.Forms.TextBox();
			this.Patient_Postcode = new System.Windows.Forms.TextBox();
			this.Patient_Country = new System.Windows.Forms.TextBox();
			this.Patient_Street = new System.Windows.Forms.TextBox();
			this.Patient_Remarks = new System.Windows.Forms.TextBox();
			this.Patient_Last_Name = new System.Windows.Forms.TextBox();
			this.Patient_Birth = new System.Windows.Forms.TextBox();
			this.Patient_Tel = new System.Windows.Forms.TextBox();
			this.Patient_First_Name = new System.Windows.Forms.TextBox();
			this.TemplatePatient = new System.Windows.Forms.PictureBox();
			this.Panel_Keyboard_2 = new System.Windows.Forms.Panel();
			this.KeyboardButton2 = new System.Windows.Forms.PictureBox();
			this.pictureBox9 = new System.Windows.Forms.PictureBox();
			this.PictureKeyboard2 = new System.Windows.Forms.PictureBox();
			this.ApplicatorList = new System.Windows.Forms.PictureBox();
			this.PanelIndication.SuspendLayout();
			this.Panel_Keyboard_1.SuspendLayout();
			this.PanelPatient.SuspendLayout();
			this.Panel_Keyboard_2.SuspendLayout();
			this.SuspendLayout();
			// 
			// PictureKeyboard1
			// 
			this.PictureKeyboard1.BackColor = System.Drawing.Color.White;
			this.PictureKeyboard1.Location = new System.Drawing.Point(0, -1);
			this.PictureKeyboard1.Name = "PictureKeyboard1";
			this.PictureKeyboard1.Size = new System.Drawing.Size(800, 323);
			this.PictureKeyboard1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.PictureKeyboard1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// PanelIndication
			// 
			this.PanelIndication.BackColor = System.Drawing.Color.White;
			this.PanelIndication.Controls.Add(this.ApplicatorType);
			this.PanelIndication.Controls.Add(this.Indication_Frequency);
			this.PanelIndication.Controls.Add(this.Indication_Pressure);
			this.PanelIndication.Controls.Add(this.Indication_Shocks);
			this.PanelIndication.Controls.Add(this.Tab_Seq_New);
			this.PanelIndication.Controls.Add(this.Tab_Seq5);
			this.PanelIndication.Controls.Add(this.Tab_Seq4);
			this.PanelIndication.Controls.Add(this.Tab_Seq3);
			this.PanelIndication.Controls.Add(this.Tab_Seq2);
			this.PanelIndication.Controls.Add(this.Tab_Seq1);
			this.PanelIndication.Controls.Add(this.Indication_Remarks);
			this.PanelIndication.Controls.Add(this.Indication_Name);
			this.PanelIndication.Controls.Add(this.TemplateIndication);
			this.PanelIndication.Location = new System.Drawing.Point(0, 0);
			this.PanelIndication.Name = "PanelIndication";
			this.PanelIndication.Size = new System.Drawing.Size(800, 124);
			// 
			// ApplicatorType
			// 
			this.ApplicatorType.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.ApplicatorType.Location = new System.Drawing.Point(524, 116);
			this.ApplicatorType.Name = "ApplicatorType";
			this.ApplicatorType.Size = new System.Drawing.Size(127, 28);
			this.ApplicatorType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			// 
			// Indication_Frequency
			// 
			this.Indication_Frequency.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Indication_Frequency.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Indication_Frequency.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Indication_Frequency.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (10)))), ((int) (((byte) (24)))), ((int) (((byte) (0)))));
			this.Indication_Frequency.Location = new System.Drawing.Point(532, 52);
			this.Indication_Frequency.Name = "Indication_Frequency";
			this.Indication_Frequency.Size = new System.Drawing.Size(107, 28);
			this.Indication_Frequency.TabIndex = 24;
			this.Indication_Frequency.TextChanged += new System.EventHandler(this.Indication_Frequency_TextChanged);
			this.Indication_Frequency.GotFocus += new System.EventHandler(this.Indication_Frequency_GotFocus);
			this.Indication_Frequency.LostFocus += new System.EventHandler(this.Indication_Frequency_LostFocus);
			// 
			// Indication_Pressure
			// 
			this.Indication_Pressure.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Indication_Pressure.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Indication_Pressure.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Indication_Pressure.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (10)))), ((int) (((byte) (24)))), ((int) (((byte) (0)))));
			this.Indication_Pressure.Location = new System.Drawing.Point(220, 52);
			this.Indication_Pressure.Name = "Indication_Pressure";
			this.Indication_Pressure.Size = new System.Drawing.Size(94, 28);
			this.Indication_Pressure.TabIndex = 23;
			this.Indication_Pressure.TextChanged += new System.EventHandler(this.Indication_Pressure_TextChanged);
			this.Indication_Pressure.GotFocus += new System.EventHandler(this.Indication_Pressure_GotFocus);
			this.Indication_Pressure.LostFocus += new System.EventHandler(this.Indication_Pressure_LostFocus);
			// 
			// Indication_Shocks
			// 
			this.Indication_Shocks.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Indication_Shocks.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Indication_Shocks.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Indication_Shocks.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (10)))), ((int) (((byte) (24)))), ((int) (((byte) (0)))));
			this.Indication_Shocks.Location = new System.Drawing.Point(220, 116);
			this.Indication_Shocks.Name = "Indication_Shocks";
			this.Indication_Shocks.Size = new System.Drawing.Size(94, 28);
			this.Indication_Shocks.TabIndex = 11;
			this.Indication_Shocks.TextChanged += new System.EventHandler(this.Indication_Shocks_TextChanged);
			this.Indication_Shocks.GotFocus += new System.EventHandler(this.Indication_Shocks_GotFocus);
			this.Indication_Shocks.LostFocus += new System.EventHandler(this.Indication_Shocks_LostFocus);
			// 
			// Tab_Seq_New
			// 
			this.Tab_Seq_New.Location = new System.Drawing.Point(655, 4);
			this.Tab_Seq_New.Name = "Tab_Seq_New";
			this.Tab_Seq_New.Size = new System.Drawing.Size(37, 29);
			this.Tab_Seq_New.Visible = false;
			this.Tab_Seq_New.Click += new System.EventHandler(this.Tab_Seq_New_Click);
			// 
			// Tab_Seq5
			// 
			this.Tab_Seq5.Location = new System.Drawing.Point(539, 4);
			this.Tab_Seq5.Name = "Tab_Seq5";
			this.Tab_Seq5.Size = new System.Drawing.Size(107, 29);
			this.Tab_Seq5.Visible = false;
			this.Tab_Seq5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Tab_Seq5_MouseDown);
			// 
			// Tab_Seq4
			// 
			this.Tab_Seq4.Location = new System.Drawing.Point(423, 4);
			this.Tab_Seq4.Name = "Tab_Seq4";
			this.Tab_Seq4.Size = new System.Drawing.Size(107, 29);
			this.Tab_Seq4.Visible = false;
			this.Tab_Seq4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Tab_Seq4_MouseDown);
			// 
			// Tab_Seq3
			// 
			this.Tab_Seq3.Location = new System.Drawing.Point(307, 4);
			this.Tab_Seq3.Name = "Tab_Seq3";
			this.Tab_Seq3.Size = new System.Drawing.Size(107, 29);
			this.Tab_Seq3.Visible = false;
			this.Tab_Seq3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Tab_Seq3_MouseDown);
			// 
			// Tab_Seq2
			// 
			this.Tab_Seq2.Location = new System.Drawing.Point(191, 4);
			this.Tab_Seq2.Name = "Tab_Seq2";
			this.Tab_Seq2.Size = new System.Drawing.Size(107, 29);
			this.Tab_Seq2.Visible = false;
			this.Tab_Seq2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Tab_Seq2_MouseDown);
			// 
			// Tab_Seq1
			// 
			this.Tab_Seq1.Location = new System.Drawing.Point(75, 4);
			this.Tab_Seq1.Name = "Tab_Seq1";
			this.Tab_Seq1.Size = new System.Drawing.Size(107, 29);
			this.Tab_Seq1.Visible = false;
			this.Tab_Seq1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Tab_Seq1_MouseDown);
			// 
			// Indication_Remarks
			// 
			this.Indication_Remarks.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Indication_Remarks.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Indication_Remarks.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Indication_Remarks.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (20)))), ((int) (((byte) (40)))), ((int) (((byte) (5)))));
			this.Indication_Remarks.Location = new System.Drawing.Point(184, 13);
			this.Indication_Remarks.Multiline = true;
			this.Indication_Remarks.Name = "Indication_Remarks";
			this.Indication_Remarks.Size = new System.Drawing.Size(566, 99);
			this.Indication_Remarks.TabIndex = 21;
			this.Indication_Remarks.Visible = false;
			this.Indication_Remarks.TextChanged += new System.EventHandler(this.Indication_Remarks_TextChanged);
			// 
			// Indication_Name
			// 
			this.Indication_Name.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Indication_Name.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Indication_Name.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Indication_Name.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (20)))), ((int) (((byte) (40)))), ((int) (((byte) (5)))));
			this.Indication_Name.Location = new System.Drawing.Point(85, 16);
			this.Indication_Name.Name = "Indication_Name";
			this.Indication_Name.Size = new System.Drawing.Size(444, 28);
			this.Indication_Name.TabIndex = 2;
			this.Indication_Name.TextChanged += new System.EventHandler(this.Indication_Name_TextChanged);
			// 
			// TemplateIndication
			// 
			this.TemplateIndication.BackColor = System.Drawing.Color.White;
			this.TemplateIndication.Location = new System.Drawing.Point(0, 0);
			this.TemplateIndication.Name = "TemplateIndication";
			this.TemplateIndication.Size = new System.Drawing.Size(800, 174);
			this.TemplateIndication.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.TemplateIndication.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// Panel_Keyboard_1
			// 
			this.Panel_Keyboard_1.Controls.Add(this.ButtonOK);
			this.Panel_Keyboard_1.Controls.Add(this.LeftButton);
			this.Panel_Keyboard_1.Controls.Add(this.SpaceButton);
			this.Panel_Keyboard_1.Controls.Add(this.RightButton);
			this.Panel_Keyboard_1.Controls.Add(this.UpButton);
			this.Panel_Keyboard_1.Controls.Add(this.DownButton);
			this.Panel_Keyboard_1.Controls.Add(this.ButtonCancel);
			this.Panel_Keyboard_1.Controls.Add(this.BackspaceButton);
			this.Panel_Keyboard_1.Controls.Add(this.ReturnButton);
			this.Panel_Keyboard_1.Controls.Add(this.KeyboardButton);
			this.Panel_Keyboard_1.Controls.Add(this.PictureKeyboard1);
			this.Panel_Keyboard_1.Location = new System.Drawing.Point(0, 124);
			this.Panel_Keyboard_1.Name = "Panel_Keyboard_1";
			this.Panel_Keyboard_1.Size = new System.Drawing.Size(800, 323);
			this.Panel_Keyboard_1.Visible = false;
			// 
			// ButtonOK
			// 
			this.ButtonOK.BackColor = System.Drawing.Color.White;
			this.ButtonOK.Location = new System.Drawing.Point(314, 256);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(58, 59);
			this.ButtonOK.Visible = false;
			// 
			// LeftButton
			// 
			this.LeftButton.BackColor = System.Drawing.Color.White;
			this.LeftButton.Location = new System.Drawing.Point(567, 191);
			this.LeftButton.Name = "LeftButton";
			this.LeftButton.Size = new System.Drawing.Size(68, 64);
			this.LeftButton.Visible = false;
			this.LeftButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// SpaceButton
			// 
			this.SpaceButton.BackColor = System.Drawing.Color.White;
			this.SpaceButton.Location = new System.Drawing.Point(216, 191);
			this.SpaceButton.Name = "SpaceButton";
			this.SpaceButton.Size = new System.Drawing.Size(360, 64);
			this.SpaceButton.Visible = false;
			// 
			// RightButton
			// 
			this.RightButton.BackColor = System.Drawing.Color.White;
			this.RightButton.Location = new System.Drawing.Point(705, 191);
			this.RightButton.Name = "RightButton";
			this.RightButton.Size = new System.Drawing.Size(68, 64);
			this.RightButton.Visible = false;
			this.RightButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// UpButton
			// 
			this.UpButton.BackColor = System.Drawing.Color.White;
			this.UpButton.Location = new System.Drawing.Point(636, 127);
			this.UpButton.Name = "UpButton";
			this.UpButton.Size = new System.Drawing.Size(68, 64);
			this.UpButton.Visible = false;
			this.UpButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// DownButton
			// 
			this.DownButton.BackColor = System.Drawing.Color.White;
			this.DownButton.Location = new System.Drawing.Point(636, 191);
			this.DownButton.Name = "DownButton";
			this.DownButton.Size = new System.Drawing.Size(68, 64);
			this.DownButton.Visible = false;
			this.DownButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.BackColor = System.Drawing.Color.White;
			this.ButtonCancel.Location = new System.Drawing.Point(439, 256);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(58, 59);
			this.ButtonCancel.Visible = false;
			// 
			// BackspaceButton
			// 
			this.BackspaceButton.BackColor = System.Drawing.Color.White;
			this.BackspaceButton.Location = new System.Drawing.Point(704, 2);
			this.BackspaceButton.Name = "BackspaceButton";
			this.BackspaceButton.Size = new System.Drawing.Size(68, 64);
			this.BackspaceButton.Visible = false;
			// 
			// ReturnButton
			// 
			this.ReturnButton.BackColor = System.Drawing.Color.White;
			this.ReturnButton.Location = new System.Drawing.Point(667, 66);
			this.ReturnButton.Name = "ReturnButton";
			this.ReturnButton.Size = new System.Drawing.Size(106, 63);
			this.ReturnButton.Visible = false;
			// 
			// KeyboardButton
			// 
			this.KeyboardButton.BackColor = System.Drawing.Color.White;
			this.KeyboardButton.Location = new System.Drawing.Point(19, 235);
			this.KeyboardButton.Name = "KeyboardButton";
			this.KeyboardButton.Size = new System.Drawing.Size(68, 64);
			this.KeyboardButton.Visible = false;
			// 
			// PanelPatient
			// 
			this.PanelPatient.Controls.Add(this.Patient_Number);
			this.PanelPatient.Controls.Add(this.Patient_Other);
			this.PanelPatient.Controls.Add(this.Patient_Town);
			this.PanelPatient.Controls.Add(this.Patient_Postcode);
			this.PanelPatient.Controls.Add(this.Patient_Country);
			this.PanelPatient.Controls.Add(this.Patient_Street);
			this.PanelPatient.Controls.Add(this.Patient_Remarks);
			this.PanelPatient.Controls.Add(this.Patient_Last_Name);
			this.PanelPatient.Controls.Add(this.Patient_Birth);
			this.PanelPatient.Controls.Add(this.Patient_Tel);
			this.PanelPatient.Controls.Add(this.Patient_First_Name);
			this.PanelPatient.Controls.Add(this.TemplatePatient);
			this.PanelPatient.Location = new System.Drawing.Point(0, 0);
			this.PanelPatient.Name = "PanelPatient";
			this.PanelPatient.Size = new System.Drawing.Size(800, 124);
			// 
			// Patient_Number
			// 
			this.Patient_Number.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Patient_Number.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Patient_Number.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Patient_Number.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (20)))), ((int) (((byte) (40)))), ((int) (((byte) (5)))));
			this.Patient_Number.Location = new System.Drawing.Point(636, 11);
			this.Patient_Number.Name = "Patient_Number";
			this.Patient_Number.Size = new System.Drawing.Size(96, 28);
			this.Patient_Number.TabIndex = 29;
			this.Patient_Number.TextChanged += new System.EventHandler(this.Number_TextChanged);
			// 
			// Patient_Other
			// 
			this.Patient_Other.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Patient_Other.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Patient_Other.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Patient_Other.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (20)))), ((int) (((byte) (40)))), ((int) (((byte) (5)))));
			this.Patient_Other.Location = new System.Drawing.Point(180, 89);
			this.Patient_Other.Name = "Patient_Other";
			this.Patient_Other.Size = new System.Drawing.Size(593, 28);
			this.Patient_Other.TabIndex = 27;
			this.Patient_Other.TextChanged += new System.EventHandler(this.Patient_Other_TextChanged);
			// 
			// Patient_Town
			// 
			this.Patient_Town.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Patient_Town.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Patient_Town.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Patient_Town.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (20)))), ((int) (((byte) (40)))), ((int) (((byte) (5)))));
			this.Patient_Town.Location = new System.Drawing.Point(153, 51);
			this.Patient_Town.Name = "Patient_Town";
			this.Patient_Town.Size = new System.Drawing.Size(577, 28);
			this.Patient_Town.TabIndex = 26;
			this.Patient_Town.TextChanged += new System.EventHandler(this.Patient_Town_TextChanged);
			// 
			// Patient_Postcode
			// 
			this.Patient_Postcode.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Patient_Postcode.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Patient_Postcode.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Patient_Postcode.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (20)))), ((int) (((byte) (40)))), ((int) (((byte) (5)))));
			this.Patient_Postcode.Location = new System.Drawing.Point(153, 89);
			this.Patient_Postcode.Name = "Patient_Postcode";
			this.Patient_Postcode.Size = new System.Drawing.Size(145, 28);
			this.Patient_Postcode.TabIndex = 25;
			this.Patient_Postcode.TextChanged += new System.EventHandler(this.Patient_Postcode_TextChanged);
			// 
			// Patient_Country
			// 
			this.Patient_Country.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Patient_Country.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Patient_Country.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Patient_Country.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (20)))), ((int) (((byte) (40)))), ((int) (((byte) (5)))));
			this.Patient_Country.Location = new System.Drawing.Point(404, 89);
			this.Patient_Country.Name = "Patient_Country";
			this.Patient_Country.Size = new System.Drawing.Size(328, 28);
			this.Patient_Country.TabIndex = 24;
			this.Patient_Country.TextChanged += new System.EventHandler(this.Patient_Country_TextChanged);
			// 
			// Patient_Street
			// 
			this.Patient_Street.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Patient_Street.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Patient_Street.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Patient_Street.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (20)))), ((int) (((byte) (40)))), ((int) (((byte) (5)))));
			this.Patient_Street.Location = new System.Drawing.Point(153, 11);
			this.Patient_Street.Name = "Patient_Street";
			this.Patient_Street.Size = new System.Drawing.Size(376, 28);
			this.Patient_Street.TabIndex = 23;
			this.Patient_Street.TextChanged += new System.EventHandler(this.Patient_Street_TextChanged);
			// 
			// Patient_Remarks
			// 
			this.Patient_Remarks.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Patient_Remarks.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Patient_Remarks.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Patient_Remarks.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (20)))), ((int) (((byte) (40)))), ((int) (((byte) (5)))));
			this.Patient_Remarks.Location = new System.Drawing.Point(180, 10);
			this.Patient_Remarks.Multiline = true;
			this.Patient_Remarks.Name = "Patient_Remarks";
			this.Patient_Remarks.Size = new System.Drawing.Size(562, 70);
			this.Patient_Remarks.TabIndex = 17;
			this.Patient_Remarks.Visible = false;
			// 
			// Patient_Last_Name
			// 
			this.Patient_Last_Name.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Patient_Last_Name.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Patient_Last_Name.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Patient_Last_Name.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (20)))), ((int) (((byte) (40)))), ((int) (((byte) (5)))));
			this.Patient_Last_Name.Location = new System.Drawing.Point(137, 49);
			this.Patient_Last_Name.Name = "Patient_Last_Name";
			this.Patient_Last_Name.Size = new System.Drawing.Size(555, 28);
			this.Patient_Last_Name.TabIndex = 21;
			this.Patient_Last_Name.TextChanged += new System.EventHandler(this.Patient_Last_Name_TextChanged);
			// 
			// Patient_Birth
			// 
			this.Patient_Birth.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Patient_Birth.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Patient_Birth.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Patient_Birth.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (20)))), ((int) (((byte) (40)))), ((int) (((byte) (5)))));
			this.Patient_Birth.Location = new System.Drawing.Point(137, 89);
			this.Patient_Birth.Name = "Patient_Birth";
			this.Patient_Birth.Size = new System.Drawing.Size(149, 28);
			this.Patient_Birth.TabIndex = 20;
			this.Patient_Birth.TextChanged += new System.EventHandler(this.Patient_Birth_TextChanged);
			// 
			// Patient_Tel
			// 
			this.Patient_Tel.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Patient_Tel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Patient_Tel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Patient_Tel.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (20)))), ((int) (((byte) (40)))), ((int) (((byte) (5)))));
			this.Patient_Tel.Location = new System.Drawing.Point(364, 89);
			this.Patient_Tel.Name = "Patient_Tel";
			this.Patient_Tel.Size = new System.Drawing.Size(328, 28);
			this.Patient_Tel.TabIndex = 19;
			this.Patient_Tel.TextChanged += new System.EventHandler(this.Patient_Tel_TextChanged);
			// 
			// Patient_First_Name
			// 
			this.Patient_First_Name.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (219)))), ((int) (((byte) (215)))), ((int) (((byte) (203)))));
			this.Patient_First_Name.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Patient_First_Name.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
			this.Patient_First_Name.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (20)))), ((int) (((byte) (40)))), ((int) (((byte) (5)))));
			this.Patient_First_Name.Location = new System.Drawing.Point(137, 11);
			this.Patient_First_Name.Name = "Patient_First_Name";
			this.Patient_First_Name.Size = new System.Drawing.Size(555, 28);
			this.Patient_First_Name.TabIndex = 18;
			this.Patient_First_Name.TextChanged += new System.EventHandler(this.Patient_First_Name_TextChanged);
			// 
			// TemplatePatient
			// 
			this.TemplatePatient.BackColor = System.Drawing.Color.White;
			this.TemplatePatient.Location = new System.Drawing.Point(0, 0);
			this.TemplatePatient.Name = "TemplatePatient";
			this.TemplatePatient.Size = new System.Drawing.Size(801, 124);
			this.TemplatePatient.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.TemplatePatient.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// Panel_Keyboard_2
			// 
			this.Panel_Keyboard_2.Controls.Add(this.KeyboardButton2);
			this.Panel_Keyboard_2.Controls.Add(this.pictureBox9);
			this.Panel_Keyboard_2.Controls.Add(this.PictureKeyboard2);
			this.Panel_Keyboard_2.Location = new System.Drawing.Point(0, 173);
			this.Panel_Keyboard_2.Name = "Panel_Keyboard_2";
			this.Panel_Keyboard_2.Size = new System.Drawing.Size(800, 273);
			this.Panel_Keyboard_2.Visible = false;
			// 
			// KeyboardButton2
			// 
			this.KeyboardButton2.BackColor = System.Drawing.Color.White;
			this.KeyboardButton2.Location = new System.Drawing.Point(19, 235);
			this.KeyboardButton2.Name = "KeyboardButton2";
			this.KeyboardButton2.Size = new System.Drawing.Size(68, 64);
			this.KeyboardButton2.Visible = false;
			// 
			// pictureBox9
			// 
			this.pictureBox9.BackColor = System.Drawing.Color.White;
			this.pictureBox9.Location = new System.Drawing.Point(667, 66);
			this.pictureBox9.Name = "pictureBox9";
			this.pictureBox9.Size = new System.Drawing.Size(106, 63);
			this.pictureBox9.Visible = false;
			// 
			// PictureKeyboard2
			// 
			this.PictureKeyboard2.BackColor = System.Drawing.Color.White;
			this.PictureKeyboard2.Location = new System.Drawing.Point(0, 0);
			this.PictureKeyboard2.Name = "PictureKeyboard2";
			this.PictureKeyboard2.Size = new System.Drawing.Size(800, 273);
			this.PictureKeyboard2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.PictureKeyboard2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// ApplicatorList
			// 
			this.ApplicatorList.BackColor = System.Drawing.Color.White;
			this.ApplicatorList.Location = new System.Drawing.Point(522, 145);
			this.ApplicatorList.Name = "ApplicatorList";
			this.ApplicatorList.Size = new System.Drawing.Size(148, 212);
			this.ApplicatorList.Visible = false;
			this.ApplicatorList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Mouse_Down);
			this.ApplicatorList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mouse_Up);
			// 
			// SubFormKeyboard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(800, 438);
			this.ControlBox = false;
			this.Controls.Add(this.PanelIndication);
			this.Controls.Add(this.PanelPatient);
			this.Controls.Add(this.ApplicatorList);
			this.Controls.Add(this.Panel_Keyboard_2);
			this.Controls.Add(this.Panel_Keyboard_1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Location = new System.Drawing.Point(0, 42);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SubFormKeyboard";
			this.Text = "Keyboard";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.SubFormKeyboard_Load);
			this.PanelIndication.ResumeLayout(false);
			this.Panel_Keyboard_1.ResumeLayout(false);
			this.PanelPatient.ResumeLayout(false);
			this.Panel_Keyboard_2.ResumeLayout(false);
			this.ResumeLayout(false);

        }

		#endregion
    }
}
