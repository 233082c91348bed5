/*
 * Holds process-wide state for the user interface: the font set, folder paths, text brushes and a
 * few status flags, all kept in static fields that other code reads directly. SetFontType rebuilds
 * the fonts from the language number in the first entry of XmlData.XMLParameters.Params, so that
 * data must be loaded before it runs, and each later call disposes the set made by the call
 * before. The folder paths and brushes are created once by static initializers when the class is
 * first used. SimulateKeyboardTouch turns one character into synthetic key events, and
 * Truncate_String shortens text to a measured width for drawing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;

namespace Shockmaster
{
    public static class Globals
    {

        #region Type Definitions

        /// <summary>
        /// The values are set explicitly, so casting to or from int gives 0 to 3 no matter how the
        /// members are ordered.
        /// </summary>
        public enum IndicationType { Normal = 0, Triggerpoints = 1, Sports = 2, Custom = 3 };

        public enum µCMode { Compulab = 0, Tegra2 = 1}

        /// <summary>
        /// Managed copy of the Win32 LOGFONT structure handed to Program.CreateFontIndirect.
        /// Sequential layout keeps the fields in the declared order, which has to match the native
        /// structure, so fields must not be reordered, removed or added. Because it is a class, it
        /// is marshalled by reference as a pointer. CharSet.Auto picks the wide or narrow string
        /// form of lfFaceName to suit the platform.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class LOGFONT
        {
            /// <summary>
            /// A positive height asks GDI to match the character cell height in logical units.
            /// SetFontType only sets positive values, from 20 up to 65.
            /// </summary>
            public int lfHeight;
            public int lfWidth;
            public int lfEscapement;
            public int lfOrientation;
            /// <summary>
            /// Weight on the Windows 0 to 1000 scale, where 400 is normal and 700 is bold.
            /// SetFontType uses values from 50 to 700.
            /// </summary>
            public int lfWeight;
            public byte lfItalic;
            public byte lfUnderline;
            public byte lfStrikeOut;
            public byte lfCharSet;
            public byte lfOutPrecision;
            public byte lfClipPrecision;
            /// <summary>
            /// SetFontType sets this to 5 on every font it builds. The byte fields it never sets
            /// keep their default of 0.
            /// </summary>
            public byte lfQuality;
            public byte lfPitchAndFamily;
            /// <summary>
            /// Marshalled as a fixed buffer of 32 characters, so a longer face name is cut to fit
            /// together with its terminating null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string lfFaceName = string.Empty;
        }


        #endregion Type Definitions

        #region Variables

        public static System.Globalization.CultureInfo CurrentCulture;
        public static µCMode CurrentµCMode = µCMode.Compulab;


        public static Font FontListChineseTxt; //Size 2.1

        #region Fonts
        /// <summary>
        /// SetFontType assigns these fonts, and they stay null until it has run at least once.
        /// </summary>
        public static Font Font_Size_0, Font_Size_0_Bold, Font_Size_1, Font_Size_1_Bold, Font_Size_2, Font_Size_3, Font_Size_3_Bold, Font_Size_4;


        /// <summary>
        /// Builds the font set for XmlData.XMLParameters.Params[0].LanguageID, which needs at least
        /// one entry in Params. Language 14 gets SimSun fonts built directly in points. Languages
        /// 6, 9, 10 and 11 get Tahoma built from LOGFONT pixel heights. Every other language gets
        /// HelveticaNeue, with Tahoma only for size 2. Font_Size_4 and FontListChineseTxt come out
        /// the same for every language.
        /// </summary>
        public static void SetFontType()
        {
            // No control keeps these fonts and each draw reads them from here, so the ones made by
            // an earlier call are released before they are replaced. Font_Size_4 is released where
            // it is replaced below, as language 14 makes it twice.
            if (Font_Size_0 != null)
            {
                // Font_Size_0 stands for the whole set, because every call assigns all of these
                // fonts together. On the first call it is null, so nothing is disposed.
                Font_Size_0.Dispose();
                Font_Size_1.Dispose();
                Font_Size_1_Bold.Dispose();
                Font_Size_2.Dispose();
                Font_Size_3.Dispose();
                Font_Size_3_Bold.Dispose();
                FontListChineseTxt.Dispose();
            }
            // Language 14 uses the Font constructor, where the size is given in points. The other
            // languages go through LOGFONT, where lfHeight is given in pixels.
            if (XmlData.XMLParameters.Params[0].LanguageID == 14)
            {
                Font_Size_0 = new Font("simsun", 14, FontStyle.Regular);	//Size 0
                Font_Size_1 = new Font("simsun", 16, FontStyle.Regular);	//Size 1
                Font_Size_1_Bold = new Font("simsun", 16, FontStyle.Bold);	//Size 1 Bold
                Font_Size_2 = new Font("simsun", 18, FontStyle.Bold);	//Size 2
                Font_Size_3 = new Font("simsun", 20, FontStyle.Bold);	//Size 3
                Font_Size_3_Bold = new Font("simsun", 22, FontStyle.Bold);	//Size 3 Bold
                // This SimSun size 4 font is disposed and replaced further down, so language 14
                // ends up with the same HelveticaNeue size 4 font as every other language.
                Font_Size_4 = new Font("simsun", 24, FontStyle.Bold);	//Size 4
            }
            else
            {
                // Each size gets its own LOGFONT. Fields not set below, such as width, italic and
                // character set, keep their zero defaults.
                LOGFONT lf_Size_0 = new LOGFONT();
                LOGFONT lf_Size_1 = new LOGFONT();
                LOGFONT lf_Size_1_Bold = new LOGFONT();
                LOGFONT lf_Size_2 = new LOGFONT();
                LOGFONT lf_Size_3 = new LOGFONT();
                LOGFONT lf_Size_3_Bold = new LOGFONT();

                // In this branch every size uses Tahoma. Heights match the other branch size for
                // size. The only weight changes are sizes 0 and 1, which are lighter here: 100
                // against 500.
                if (XmlData.XMLParameters.Params[0].LanguageID == 6 || XmlData.XMLParameters.Params[0].LanguageID == 9 || XmlData.XMLParameters.Params[0].LanguageID == 10 || XmlData.XMLParameters.Params[0].LanguageID == 11)
                {
                    lf_Size_0.lfFaceName = "Tahoma";	//Size 0
                    lf_Size_0.lfWeight = 100;
                    lf_Size_0.lfHeight = 20;

                    
                    lf_Size_0.lfQuality = 5;
                    lf_Size_1.lfFaceName = "Tahoma";	//Size 1
                    lf_Size_1.lfWeight = 100;
                    lf_Size_1.lfHeight = 23;
                    lf_Size_1.lfQuality = 5;
                    lf_Size_1_Bold.lfFaceName = "Tahoma";	//Size 1 Bold
                    lf_Size_1_Bold.lfWeight = 700;
                    lf_Size_1_Bold.lfHeight = 23;
                    lf_Size_1_Bold.lfQuality = 5;
                    lf_Size_2.lfFaceName = "Tahoma";	//Size 2
                    lf_Size_2.lfWeight = 100;
                    lf_Size_2.lfHeight = 30;
                    lf_Size_2.lfQuality = 5;
                    lf_Size_3.lfFaceName = "Tahoma";	//Size 3
                    lf_Size_3.lfWeight = 550;
                    lf_Size_3.lfHeight = 33;
                    lf_Size_3.lfQuality = 5;
                    lf_Size_3_Bold.lfFaceName = "Tahoma";	//Size 3 Bold
                    lf_Size_3_Bold.lfWeight = 600;
                    lf_Size_3_Bold.lfHeight = 33;
                    lf_Size_3_Bold.lfQuality = 5;
                }
                else
                {
                    // GDI matches faces by name, so if HelveticaNeue is not installed it chooses a
                    // substitute face instead.
                    lf_Size_0.lfFaceName = "HelveticaNeue";	//Size 0
                    lf_Size_0.lfWeight = 500;
                    lf_Size_0.lfHeight = 20;
                    lf_Size_0.lfQuality = 5;
                    lf_Size_1.lfFaceName = "HelveticaNeue";	//Size 1
                    lf_Size_1.lfWeight = 500;
                    lf_Size_1.lfHeight = 23;
                    lf_Size_1.lfQuality = 5;
                    lf_Size_1_Bold.lfFaceName = "HelveticaNeue";	//Size 1 Bold
                    lf_Size_1_Bold.lfWeight = 700;
                    lf_Size_1_Bold.lfHeight = 23;
                    lf_Size_1_Bold.lfQuality = 5;
                    lf_Size_2.lfFaceName = "Tahoma";	//Size 2
                    lf_Size_2.lfWeight = 100;
                    lf_Size_2.lfHeight = 30;
                    lf_Size_2.lfQuality = 5;
                    lf_Size_3.lfFaceName = "HelveticaNeue";	//Size 3
                    lf_Size_3.lfWeight = 550;
                    lf_Size_3.lfHeight = 33;
                    lf_Size_3.lfQuality = 5;
                    lf_Size_3_Bold.lfFaceName = "HelveticaNeue";	//Size 3 Bold
                    lf_Size_3_Bold.lfWeight = 600;
                    lf_Size_3_Bold.lfHeight = 33;
                    lf_Size_3_Bold.lfQuality = 5;
                }

                // Each LOGFONT becomes a GDI font handle through Program.CreateFontIndirect, and
                // that handle becomes a managed Font through Font.FromHfont. The six pairs below
                // work the same way, one pair per size.
                IntPtr font_ptr = Program.CreateFontIndirect(lf_Size_0);
                Font_Size_0 = Font.FromHfont(font_ptr);

                IntPtr font_ptr1 = Program.CreateFontIndirect(lf_Size_1);
                Font_Size_1 = Font.FromHfont(font_ptr1);

                IntPtr font_ptr2 = Program.CreateFontIndirect(lf_Size_1_Bold);
                Font_Size_1_Bold = Font.FromHfont(font_ptr2);

                IntPtr font_ptr3 = Program.CreateFontIndirect(lf_Size_2);
                Font_Size_2 = Font.FromHfont(font_ptr3);

                IntPtr font_ptr4 = Program.CreateFontIndirect(lf_Size_3);
                Font_Size_3 = Font.FromHfont(font_ptr4);

                IntPtr font_ptr5 = Program.CreateFontIndirect(lf_Size_3_Bold);
                Font_Size_3_Bold = Font.FromHfont(font_ptr5);
            }

            // Size 4 is built after both language branches, so every language gets the same font:
            // HelveticaNeue, height 65, weight 50.
            LOGFONT lf_Size_4 = new LOGFONT();
            lf_Size_4.lfFaceName = "HelveticaNeue";	//Size 4
            lf_Size_4.lfWeight = 50;
            lf_Size_4.lfHeight = 65;
            lf_Size_4.lfQuality = 5;
            IntPtr font_ptr6 = Program.CreateFontIndirect(lf_Size_4);
            // The old Font_Size_4 is disposed here, after the new handle already exists. For
            // language 14 this releases the SimSun font made a few lines above. For any other
            // language on a repeat call it releases the previous size 4 font.
            if (Font_Size_4 != null)
            {
                Font_Size_4.Dispose();
            }
            Font_Size_4 = Font.FromHfont(font_ptr6);


            // Built for every language in points, like the language 14 set. The instance from the
            // previous call was disposed at the top of the method.
            FontListChineseTxt = new Font("simsun", 21, FontStyle.Bold);	//Custom Indications List

        }
        #endregion Fonts

        #region ASCII DIR
        /// <summary>
        /// The folder of the program file. Every folder below is built from it, and all are set
        /// once when the class is first used.
        /// </summary>
        public static string CurrentDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Static initializers run in declaration order, so each path must stay below the paths it
        /// is built from. If DatafilesDir were moved above CurrentDir, it would read null and
        /// become just \Datafiles\. CurrentDir has no trailing separator, which is why the paths
        /// built on it begin with a backslash. DatafilesDir ends with one, so the paths built on it
        /// do not. Every path here ends in a backslash, so a file name can be appended directly.
        /// </summary>
        public static string DatafilesDir = CurrentDir + @"\Datafiles\";
        public static string BitmapsDir = CurrentDir + @"\Bitmaps\";
        public static string FontsDir = CurrentDir + @"\Fonts\";
        public static string FixedIndicationsDir = DatafilesDir + @"IndicationPics\";
        public static string CustomIndicationsDir = DatafilesDir + @"Indications\";
        public static string ApplicatorsDir = DatafilesDir + @"ApplicatorPics\";
        public static string AnatomicalDir = DatafilesDir + @"AnatomicalPics\";
        public static string PatientsDir = DatafilesDir + @"Patients\";
        /// <summary>
        /// The archive folders lie inside the Patients and Indications folders, which are the same
        /// folders as PatientsDir and CustomIndicationsDir.
        /// </summary>
        public static string PatientsArchiveDir = DatafilesDir + @"Patients\Archive\";
        public static string IndicationsArchiveDir = DatafilesDir + @"Indications\Archive\";
        public static string BackupDir = CurrentDir + @"\Backup\";
        /// <summary>
        /// Built from CurrentDir directly rather than from BackupDir, but it points to the Patients
        /// folder inside the same Backup folder.
        /// </summary>
        public static string PatientsBackupDir = CurrentDir + @"\Backup\Patients\";
        #endregion ASCII DIR

        #region Brushes
        /// <summary>
        /// Each brush is one shared instance that lives for the whole process. Code that draws with
        /// a brush must not dispose it, or every later draw that uses that brush fails.
        /// </summary>
        public static Brush BrushTitleTxt = new SolidBrush(Color.White);	//Titel im Blauen Balken
        public static Brush BrushFormTitleTxt = new SolidBrush(Color.FromArgb(30, 44, 10));		//Blauer Text neben Shockmaster Logo
        public static Brush BrushTreatmentParameterNameTxt = new SolidBrush(Color.FromArgb(141, 146, 92));	//Behandlungsparameter im Balken unten
        public static Brush BrushTreatmentParameterValueTxt = new SolidBrush(Color.White);	//Parameterwerte im Behandlungsbalken

        public static Brush BrushMenuItemTxt = new SolidBrush(Color.White);		//Titelzeile Menü, enabled
        public static Brush BrushMenuItemSelTxt = new SolidBrush(Color.FromArgb(30, 44, 10));		//Titelzeile Menü, disabled
        public static Brush BrushMenuItemDisabledTxt = new SolidBrush(Color.FromArgb(95, 96, 62));		//Gedimmt im Hauptmenü

        public static Brush BrushListGreyTxt = new SolidBrush(Color.FromArgb(30, 44, 10));		//Allgemein Graucode
        public static Brush BrushListOrangeTxt = new SolidBrush(Color.FromArgb(223, 83, 13));	//PatientenID, Custom Indications
        public static Brush BrushListGreenTxt = new SolidBrush(Color.FromArgb(111, 150, 5));
        public static Brush BrushListBlueTxt = new SolidBrush(Color.FromArgb(8, 146, 251));
        public static Brush BrushListBlueDarkTxt = new SolidBrush(Color.FromArgb(63, 72, 204));

        public static Brush BrushListSelTxt = new SolidBrush(Color.White);

        public static Brush BrushTextTxt = new SolidBrush(Color.FromArgb(10, 24, 0));	//Textfenster, Statustext

        public static Brush BrushGraphTextTxt = new SolidBrush(Color.FromArgb(29, 61, 76));	//Texte in der Grafik
        public static Brush BrushBodyAreaTxt = new SolidBrush(Color.FromArgb(30, 44, 10));		//Texte im Behandlungsbereich

        public static Brush BrushLargeButtonTxt = new SolidBrush(Color.FromArgb(30, 44, 10));	//Texte grosser Buttonf
        public static Brush BrushKeyboardButtonTxt = new SolidBrush(Color.Black);	//Texte Tastaturtasten
        public static Brush BrushLeftRightTxt = new SolidBrush(Color.FromArgb(122, 137, 68));					//Grauer Graphcode
        public static Brush BrushLeftRightSelTxt = new SolidBrush(Color.FromArgb(17, 69, 112));					//Blauer Graphcode

        public static Brush BrushSeqTabTxt = new SolidBrush(Color.FromArgb(158, 159, 144));		//Therapy Parameter Multi Seq Menüreiter
        public static Brush BrushSeqTabSelTxt = new SolidBrush(Color.FromArgb(30, 44, 10));		//Therapy Parameter Multi Seq Menüreiter Schrift
        public static Brush BrushPicNr = new SolidBrush(Color.FromArgb(35, 61, 205));		//Schriftfarbe der Zähler im Applikatormenü
        #endregion Brushes

        /// <summary>
        /// Flags and a counter shared between forms. The values shown are only their starting
        /// values.
        /// </summary>
        public static bool Show_Normal_Indications = true;
        public static bool Show_TriggerPoints_Indications = true;
        public static bool Show_Sports_Indications = true;
        public static bool Show_Custom_Indications = true;
        public static bool TreatmentRunning = false;
        public static bool EnableStartStopTrig = true;
        public static bool EnableParams = true;
        public static int CurrentRXMessageLength = 0;

        public static bool FadeInStart = false;
        #endregion Variables


        #region Methods
        #region SimulateKeyboardTouch
        /// <summary>
        /// Types one character by sending synthetic keyboard events through Program.keybd_event.
        /// Letters and digits are sent as virtual-key codes, which equal the codes of A to Z and 0
        /// to 9. Other characters are entered by holding Alt while their decimal code is typed on
        /// the numeric keypad.
        /// </summary>
        public static void SimulateKeyboardTouch(char InputChar)
        {
            // The character's code picks the path. Only the three ranges below and the characters
            // listed in the switch produce text.
            int keyvalue = Convert.ToInt32(InputChar);

            // Lower case a to z is codes 97 to 122. Subtracting 32 gives the virtual key of the
            // same letter: 'a' is 97, which becomes 65 (A). Without Shift that key types the lower
            // case letter. A single key-down event is sent.
            if (keyvalue > 96 && keyvalue < 123)
            {
                keyvalue = keyvalue - 32;
                Shockmaster.Program.keybd_event((byte)keyvalue, 0x00, 0, 0);    //Key Down
                return;
            }
            // Upper case A to Z is codes 65 to 90, which already equal their virtual keys. Shift
            // is pressed around the letter, and the flag value 2 in the third call marks a key
            // release.
            if (keyvalue > 64 && keyvalue < 91)
            {
                Shockmaster.Program.keybd_event((byte)Keys.LShiftKey, 0x00, 0, 0);    //Key Down
                Shockmaster.Program.keybd_event((byte)keyvalue, 0x00, 0, 0);    //Key Down
                Shockmaster.Program.keybd_event((byte)Keys.LShiftKey, 0x00, 2, 0);    //Key Up
                return;
            }
            // The digits 0 to 9 are codes 48 to 57, and each is its own virtual key.
            if (keyvalue > 47 && keyvalue < 58)
            {
                Shockmaster.Program.keybd_event((byte)keyvalue, 0x00, 0, 0);    //Key Down
                return;
            }

            // Alt is held for the whole keypad sequence and released after the switch. A character
            // not listed in the switch gets only this Alt press and release, and nothing is typed.
            Shockmaster.Program.keybd_event((byte)Keys.Menu, 0x00, 0, 0);    //Key Down

            // Each case types its character's decimal code on the keypad. For example, '&' is 38,
            // so NumPad3 then NumPad8 are sent. Characters above 127, such as 'é' typed as 0233 or
            // '§' typed as 0167, get a leading zero, which makes Windows read the code in the ANSI
            // code page rather than the OEM one.
            switch (InputChar)
            {
                case '&':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad3, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad8, 0x00, 0, 0);    //Key Down
                    break;
                case 'é':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad0, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad2, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad3, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad3, 0x00, 0, 0);    //Key Down
                    break;
                case '"':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad3, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad4, 0x00, 0, 0);    //Key Down
                    break;
                case '\'':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad3, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad9, 0x00, 0, 0);    //Key Down
                    break;
                case '(':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad4, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad0, 0x00, 0, 0);    //Key Down
                    break;
                case '§':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad0, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad1, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad6, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad7, 0x00, 0, 0);    //Key Down
                    break;
                case 'è':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad0, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad2, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad3, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad2, 0x00, 0, 0);    //Key Down
                    break;
                case '!':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad3, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad3, 0x00, 0, 0);    //Key Down
                    break;
                case 'ç':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad0, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad2, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad3, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad1, 0x00, 0, 0);    //Key Down
                    break;
                case ')':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad4, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad1, 0x00, 0, 0);    //Key Down
                    break;
                case '/':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad4, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad7, 0x00, 0, 0);    //Key Down
                    break;
                case '\\':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad9, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad2, 0x00, 0, 0);    //Key Down
                    break;
                case '*':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad4, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad2, 0x00, 0, 0);    //Key Down
                    break;
                case '@':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad6, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad4, 0x00, 0, 0);    //Key Down
                    break;
                case '[':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad9, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad1, 0x00, 0, 0);    //Key Down
                    break;
                case ']':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad9, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad3, 0x00, 0, 0);    //Key Down
                    break;
                case '%':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad3, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad7, 0x00, 0, 0);    //Key Down
                    break;
                case '²':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad0, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad1, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad7, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad8, 0x00, 0, 0);    //Key Down
                    break;
                case '|':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad1, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad2, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad4, 0x00, 0, 0);    //Key Down
                    break;
                case '<':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad6, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad0, 0x00, 0, 0);    //Key Down
                    break;
                case '>':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad6, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad2, 0x00, 0, 0);    //Key Down
                    break;
                case '?':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad6, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad3, 0x00, 0, 0);    //Key Down
                    break;
                case ';':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad5, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad9, 0x00, 0, 0);    //Key Down
                    break;
                case ':':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad5, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad8, 0x00, 0, 0);    //Key Down
                    break;
                case '=':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad6, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad1, 0x00, 0, 0);    //Key Down
                    break;
                case '+':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad4, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad3, 0x00, 0, 0);    //Key Down
                    break;
                case '-':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad4, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad5, 0x00, 0, 0);    //Key Down
                    break;
                case '#':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad3, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad5, 0x00, 0, 0);    //Key Down
                    break;
                case '.':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad4, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad6, 0x00, 0, 0);    //Key Down
                    break;
                case ',':
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad4, 0x00, 0, 0);    //Key Down
                    Shockmaster.Program.keybd_event((byte)Keys.NumPad4, 0x00, 0, 0);    //Key Down
                    break;
            }
            // Releasing Alt ends the keypad entry, and Windows inserts the character at this
            // point.
            Shockmaster.Program.keybd_event((byte)Keys.Menu, 0x00, 2, 0);    //Key Up
        }
        #endregion SimulateKeyboardTouch

        
        #region Truncate_String
        /// <summary>
        /// Returns s unchanged if it fits Available_Space when drawn with f on e. Otherwise it
        /// returns a shortened start of s followed by "...". Available_Space is in the same units
        /// that MeasureString returns.
        /// </summary>
        public static string Truncate_String(Graphics e,float Available_Space, string s, Font f)
        {
            SizeF Str;
            bool Truncated = false;

            // Repeats until the measured width fits. Once s has been cut it is measured together
            // with the "..." suffix that is added after the loop, so the returned text fits
            // Available_Space (unless the space is narrower than "..." alone).
            do
            {
                // After a cut the suffix is measured as well. Once s has become empty, only the
                // empty string is measured; its width fits, and the method returns "..." alone.
                Str = e.MeasureString(Truncated && s.Length > 0 ? s + "..." : s, f);
                if (Str.Width > Available_Space)
                {
                    // The new length scales the current length by the space left after the suffix,
                    // divided by the measured width. Example: 20 characters measuring 200, with
                    // 100 available and a suffix 20 wide, gives 20 * (100 - 20) / 200 = 8
                    // characters. That ratio is below 1 whenever the text is too wide, and the
                    // cast rounds down, so each pass leaves s strictly shorter and the loop ends.
                    s = s.Substring(0, (int)(s.Length * (Available_Space - e.MeasureString("...", f).Width) / Str.Width));
                    Truncated = true;
                }
            } while (Str.Width > Available_Space);

            // The suffix is added only after the loop, so the Substring step never cuts it away.
            if (Truncated)
            {
                s += "...";
            }

            return s;
        }
        #endregion Truncate_String
        #endregion Methods
    }
}
