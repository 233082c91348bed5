/*
 * Runs a borderless, top-most settings screen: eight left picture boxes pick a page, and seven
 * right picture boxes, two large buttons and a slider show that page. Every control is painted by
 * hand into a bitmap that the constructor gives each picture box, through Graphics.FromImage
 * followed by Refresh. Mouse_Down switches pages and acts on buttons, Mouse_Up restores pushed
 * images and applies a tapped language, and SelIndex_Left, SelIndex_Date and the language scroll
 * fields decide what each tap means. The pages set the clock, reset counters, change the fade-in
 * speed and copy patient files to and from the \Hard Disk\ folder, converting older formats on
 * import. InitSettingsForm must run before any mouse event.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Shockmaster
{
    public partial class FormSettings : Form
    {
        /// <summary>
        /// Number of rows in the left list. Scroll_List and Move_Slider_Button also use it as the
        /// visible row count of the language list, which has seven rows too, so the largest scroll
        /// index there is TotalListItems_Language minus 7.
        /// </summary>
        private const int TotalVisibleItems_Left = 7;
        /// <summary>
        /// The language list shows seven rows, PicSettingsLanguage1 to 7; the slider and scroll
        /// button appear only when more languages than this exist.
        /// </summary>
        private const int TotalVisibleItems_Language = 7;
        /// <summary>
        /// Top limits of ScrollButton in form coordinates. Their difference, 263 - 77 = 186, is the
        /// travel written as the literal 186 in UpdateScrollButtonPosition_Language and
        /// Move_Slider_Button, so changing either limit means changing that literal as well.
        /// </summary>
        private const int Scroll_Button_Y_Min = 77; // min Top
        private const int Scroll_Button_Y_Max = 263; // max Top

        /// <summary>
        /// Set by InitSettingsForm. The mouse handlers call into it and into its child forms, so
        /// they fail if a mouse event arrives before that call.
        /// </summary>
        private FormMain FormMain;
        /// <summary>
        /// Scratch size from MeasureString, shared by every method that centres a caption on a
        /// large button; each use measures and draws straight away, so a value left from an earlier
        /// call is never relied on.
        /// </summary>
        private SizeF StrSize;

        /// <summary>
        /// The open left page. It decides what Mouse_Down does for ButtonLarge2 and the right rows,
        /// what Mouse_Up restores, and which page RefreshTimer_Tick redraws.
        /// </summary>
        public SelItemIndex_Left SelIndex_Left;
        /// <summary>
        /// The date field that the arrow button changes. InitSettingsForm resets it to Year;
        /// leaving and reopening the Date page keeps it.
        /// </summary>
        private SelItemIndex_Date SelIndex_Date;

        /// <summary>
        /// The value being edited on the Date page: DrawDateList reloads it from the clock, and
        /// each arrow press shifts it by one unit and passes it to SystemTime.SetTime.
        /// </summary>
        public DateTime DateTimeObject = DateTime.Now;

        /// <summary>
        /// Row position in XmlData.XMLLanguageStrings.String of the highlighted language. Opening
        /// the Language page seeds it from the stored LanguageID, and a release on a language row
        /// sets it to that row.
        /// </summary>
        private int SelItemIndex_Language;
        /// <summary>
        /// Position of the language shown in the top row, kept between 0 and
        /// TotalListItems_Language - 7 by Scroll_List.
        /// </summary>
        private int ScrollIndex_Language;
        /// <summary>
        /// Scroll index last drawn during a drag, so Move_Slider_Button redraws the rows only when
        /// the index changes.
        /// </summary>
        private int ScrollIndex_Language_Previous;
        /// <summary>
        /// Number of language rows, counted when the Language page opens.
        /// </summary>
        private int TotalListItems_Language;

        /// <summary>
        /// True while an end of SliderRight is held. HoldDownTimer_Tick keeps scrolling until
        /// Mouse_Up clears both flags, and Mouse_Move ignores dragging while either is set.
        /// </summary>
        private bool Scroll_Down;
        private bool Scroll_Up;
        // Set by the patient import when a file of the card could not be imported.
        private bool ImportFailed;

        /// <summary>
        /// Confirmation dialog for language changes and counter resets; the import code uses a
        /// local variable of the same name instead.
        /// </summary>
        private DialogBox NewDialogBox;

        /// <summary>
        /// Date fields in the order of the first five right rows on the Date page,
        /// PicSettingsLanguage1 to 5.
        /// </summary>
        private enum SelItemIndex_Date
        {
            Year,
            Month,
            Day,
            Hour,
            Minute
        }

        /// <summary>
        /// Left pages in the order of PicSettings1 to PicSettings8. DrawSettingsList pairs each row
        /// with one value and Mouse_Down sets one value per row, so this order and those rows must
        /// stay aligned.
        /// </summary>
        public enum SelItemIndex_Left
        {
            Info,
            Language,
            Date,
            HpCounterBlack,
            HpCounterYellow,
            HpCounterVactor,
            PatientData,
            FadeIn
        }

        /// <summary>
        /// Gives each picture box a blank bitmap of its own size so the Draw methods can paint into
        /// Image with Graphics.FromImage. Nothing is drawn until InitSettingsForm runs.
        /// </summary>
        public FormSettings()
        {
            InitializeComponent();
            // The background bitmap is as large as the form, 800 x 438, and later holds the
            // template image and the title.
            SettingsTemplate.Image = new Bitmap(SettingsTemplate.Width, SettingsTemplate.Height);

            PicSettings1.Image = new Bitmap(PicSettings1.Width, PicSettings1.Height);
            PicSettings2.Image = new Bitmap(PicSettings2.Width, PicSettings2.Height);
            PicSettings3.Image = new Bitmap(PicSettings3.Width, PicSettings3.Height);
            PicSettings4.Image = new Bitmap(PicSettings4.Width, PicSettings4.Height);
            PicSettings5.Image = new Bitmap(PicSettings5.Width, PicSettings5.Height);
            PicSettings6.Image = new Bitmap(PicSettings6.Width, PicSettings6.Height);
            PicSettings7.Image = new Bitmap(PicSettings7.Width, PicSettings7.Height);
            PicSettings8.Image = new Bitmap(PicSettings8.Width, PicSettings8.Height);

            PicSettingsLanguage1.Image = new Bitmap(PicSettingsLanguage1.Width, PicSettingsLanguage1.Height);
            PicSettingsLanguage2.Image = new Bitmap(PicSettingsLanguage2.Width, PicSettingsLanguage2.Height);
            PicSettingsLanguage3.Image = new Bitmap(PicSettingsLanguage3.Width, PicSettingsLanguage3.Height);
            PicSettingsLanguage4.Image = new Bitmap(PicSettingsLanguage4.Width, PicSettingsLanguage4.Height);
            PicSettingsLanguage5.Image = new Bitmap(PicSettingsLanguage5.Width, PicSettingsLanguage5.Height);
            PicSettingsLanguage6.Image = new Bitmap(PicSettingsLanguage6.Width, PicSettingsLanguage6.Height);
            PicSettingsLanguage7.Image = new Bitmap(PicSettingsLanguage7.Width, PicSettingsLanguage7.Height);

            ButtonLarge1.Image = new Bitmap(ButtonLarge1.Width, ButtonLarge1.Height);
            ButtonLarge2.Image = new Bitmap(ButtonLarge2.Width, ButtonLarge2.Height);
            SliderRight.Image = new Bitmap(SliderRight.Width, SliderRight.Height);
            
            // ScrollButton's 17 x 62 bitmap later receives Button_Slider; half its height, 31, is
            // the offset Move_Slider_Button uses to centre the button under the finger.
            ScrollButton.Image = new Bitmap(ScrollButton.Width, ScrollButton.Height);
        }

        /// <summary>
        /// Links the form to FormMain, opens the Info page with Year as the date field, paints the
        /// fixed images on the large buttons, slider and scroll button, then draws the title, the
        /// left list and the Info page.
        /// </summary>
        public void InitSettingsForm(FormMain FormMain)
        {
            this.FormMain = FormMain;
            SelIndex_Left = SelItemIndex_Left.Info;
            SelIndex_Date = SelItemIndex_Date.Year;

            // These images are painted once here. The page methods and the pushed states later
            // paint over ButtonLarge1 and ButtonLarge2, so each page repaints the image it needs.
            Graphics graphics = Graphics.FromImage(ButtonLarge1.Image);
            graphics.DrawImage(Bitmaps.Button_Large, 0, 0);
            graphics.Dispose();
            graphics = Graphics.FromImage(ButtonLarge2.Image);
            graphics.DrawImage(Bitmaps.Button_Large, 0, 0);
            graphics.Dispose();
            graphics = Graphics.FromImage(SliderRight.Image);
            graphics.DrawImage(Bitmaps.Settings_Slider, 0, 0);
            graphics.Dispose();
            graphics = Graphics.FromImage(ScrollButton.Image);
            graphics.DrawImage(Bitmaps.Button_Slider, 0, 0);
            graphics.Dispose();

            // DrawInfoList comes last because it hides the slider and both large buttons, which
            // the Info page does not use.
            DrawFormElements();
            DrawSettingsList();
            DrawInfoList();
        }

        /// <summary>
        /// Paints the full-size template and the title in the current language at (19, 7);
        /// Update_All_Strings calls it again after a language change.
        /// </summary>
        public void DrawFormElements()
        {
            Graphics graphics = Graphics.FromImage(SettingsTemplate.Image);
            graphics.DrawImage(Bitmaps.Template_Settings, 0, 0);
            graphics.DrawString(XmlData.XMLSelectedStringRow.Settings_txt, Globals.Font_Size_3_Bold, Globals.BrushFormTitleTxt, 19, 7);
            SettingsTemplate.Refresh();
            graphics.Dispose();
        }

        /// <summary>
        /// Redraws all eight left rows with captions of the current language. Only the row matching
        /// SelIndex_Left gets the selection image, so callers set SelIndex_Left first and then call
        /// this.
        /// </summary>
        public void DrawSettingsList()
        {
            DrawListItem_Left(PicSettings1, XmlData.XMLSelectedStringRow.Info_txt, SelIndex_Left == SelItemIndex_Left.Info);
            DrawListItem_Left(PicSettings2, XmlData.XMLSelectedStringRow.Language_txt, SelIndex_Left == SelItemIndex_Left.Language);
            DrawListItem_Left(PicSettings3, XmlData.XMLSelectedStringRow.Time_txt, SelIndex_Left == SelItemIndex_Left.Date);
            DrawListItem_Left(PicSettings4, XmlData.XMLSelectedStringRow.HP_ShockCounter_txt, SelIndex_Left == SelItemIndex_Left.HpCounterBlack);
            DrawListItem_Left(PicSettings5, XmlData.XMLSelectedStringRow.HP_ShockCounter2_txt, SelIndex_Left == SelItemIndex_Left.HpCounterYellow);
            DrawListItem_Left(PicSettings6, XmlData.XMLSelectedStringRow.HP_VActorCounter_txt, SelIndex_Left == SelItemIndex_Left.HpCounterVactor);
            DrawListItem_Left(PicSettings7, XmlData.XMLSelectedStringRow.PatientData_txt, SelIndex_Left == SelItemIndex_Left.PatientData);
            DrawListItem_Left(PicSettings8, XmlData.XMLSelectedStringRow.Fade_in_time_txt, SelIndex_Left == SelItemIndex_Left.FadeIn);
        }

        /// <summary>
        /// Info page: hides the slider, scroll button and large buttons, then fills the seven right
        /// rows with the version label and number, a processor and OS line, and the device shock
        /// counter.
        /// </summary>
        public void DrawInfoList()
        {
            SliderRight.Visible = false;
            ScrollButton.Visible = false;
            ButtonLarge1.Visible = false;
            ButtonLarge2.Visible = false;
            // Repaints the form after hiding those controls, so the previous page does not linger
            // behind the new rows.
            Refresh();
            string shVersion = Assembly.GetExecutingAssembly().GetName().Version.Major + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor + "." + Assembly.GetExecutingAssembly().GetName().Version.Build;
            // The last argument is true when the stored LanguageID equals 14, which draws the text
            // with FontListChineseTxt; every localized right row uses the same test.
            DrawListItem_Right(PicSettingsLanguage1, XmlData.XMLSelectedStringRow.Software_Version_txt, "", false, false, XmlData.XMLParameters.Params[0].LanguageID == 14);
            DrawListItem_Right(PicSettingsLanguage2, shVersion, "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage3, "", "", false, false, false);

            // Row 4 gets a label chosen by the major OS version, 5 or 6; for any other major
            // version the row is not redrawn and keeps what the previous page painted there.
            OperatingSystem os = Environment.OSVersion;
            if (os.Version.Major == 5)
            {
                DrawListItem_Right(PicSettingsLanguage4, "PXA270 - WinCE 5", "", false, false, false);
            }
            else if (os.Version.Major == 6)
            {
                DrawListItem_Right(PicSettingsLanguage4, "PXA300 - WinCE 6", "", false, false, false);
            }

            DrawListItem_Right(PicSettingsLanguage5, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage6, XmlData.XMLSelectedStringRow.Device_Counter_txt, "", false, false, XmlData.XMLParameters.Params[0].LanguageID == 14);
            // DeviceCounter is read from the first parameter row on every call, so a RefreshTimer
            // tick shows its current value.
            DrawListItem_Right(PicSettingsLanguage7, XmlData.XMLParameters.Params[0].DeviceCounter.ToString() + "   " + XmlData.XMLSelectedStringRow.Shocks_txt, "", false, false, XmlData.XMLParameters.Params[0].LanguageID == 14);
        }

        /// <summary>
        /// Language page: the slider and scroll button show only for more than seven languages,
        /// e.g. 9 languages show them and 7 hide them; the rows come from DrawLanguagesListItems.
        /// </summary>
        private void DrawLanguagesList()
        {
            ButtonLarge1.Visible = false;
            ButtonLarge2.Visible = false;

            if (TotalListItems_Language > TotalVisibleItems_Language)
            {
                SliderRight.Visible = true;
                ScrollButton.Visible = true;
            }
            else
            {
                SliderRight.Visible = false;
                ScrollButton.Visible = false;
            }

            DrawLanguagesListItems();
        }

        /// <summary>
        /// Date page: reloads DateTimeObject from the clock so editing starts at the current time,
        /// lists year to minute with each value in a second column, and turns ButtonLarge2 into the
        /// arrow button.
        /// </summary>
        private void DrawDateList()
        {
            SliderRight.Visible = false;
            ScrollButton.Visible = false;
            ButtonLarge1.Visible = false;
            Refresh();
            DateTimeObject = DateTime.Now;
            // Tabspace true draws the value from half the row width, 341 / 2 = 170 pixels, after
            // two spaces; the row matching SelIndex_Date is drawn selected.
            DrawListItem_Right(PicSettingsLanguage1, XmlData.XMLSelectedStringRow.Year_txt, "  " + DateTimeObject.Year.ToString(), SelIndex_Date == SelItemIndex_Date.Year, true, XmlData.XMLParameters.Params[0].LanguageID == 14);
            DrawListItem_Right(PicSettingsLanguage2, XmlData.XMLSelectedStringRow.Month_txt, "  " + DateTimeObject.Month.ToString(), SelIndex_Date == SelItemIndex_Date.Month, true, XmlData.XMLParameters.Params[0].LanguageID == 14);
            DrawListItem_Right(PicSettingsLanguage3, XmlData.XMLSelectedStringRow.Day_txt, "  " + DateTimeObject.Day.ToString(), SelIndex_Date == SelItemIndex_Date.Day, true, XmlData.XMLParameters.Params[0].LanguageID == 14);
            DrawListItem_Right(PicSettingsLanguage4, XmlData.XMLSelectedStringRow.Hour_txt, "  " + DateTimeObject.Hour.ToString(), SelIndex_Date == SelItemIndex_Date.Hour, true, XmlData.XMLParameters.Params[0].LanguageID == 14);
            DrawListItem_Right(PicSettingsLanguage5, XmlData.XMLSelectedStringRow.Minute_txt, "  " + DateTimeObject.Minute.ToString(), SelIndex_Date == SelItemIndex_Date.Minute, true, XmlData.XMLParameters.Params[0].LanguageID == 14);
            // Rows 6 and 7 are cleared so text from the previous page does not stay.
            DrawListItem_Right(PicSettingsLanguage6, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage7, "", "", false, false, false);
            // ButtonLarge1 stays hidden; ButtonLarge2 works as two buttons, its left half for
            // minus and its right half for plus, as Mouse_Down checks.
            ButtonLarge2.Visible = true;
            Graphics graphics = Graphics.FromImage(ButtonLarge2.Image);
            graphics.DrawImage(Bitmaps.Button_Arrows, 0, 0);
            ButtonLarge2.Refresh();
            graphics.Dispose();
        }

        /// <summary>
        /// Counter page: shows HandpieceCounter1 with the shocks label on row 3, clears the other
        /// rows and shows ButtonLarge2 with the Reset caption.
        /// </summary>
        private void DrawHandpieceBlackList()
        {
            SliderRight.Visible = false;
            ScrollButton.Visible = false;
            ButtonLarge1.Visible = false;
            Refresh();

            DrawListItem_Right(PicSettingsLanguage1, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage2, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage3, "   " + XmlData.XMLParameters.Params[0].HandpieceCounter1 + "   " + XmlData.XMLSelectedStringRow.Shocks_txt, "", false, false, XmlData.XMLParameters.Params[0].LanguageID == 14);
            DrawListItem_Right(PicSettingsLanguage4, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage5, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage6, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage7, "", "", false, false, false);
            ButtonLarge2.Visible = true;

            Graphics graphics = Graphics.FromImage(ButtonLarge2.Image);
            graphics.DrawImage(Bitmaps.Button_Large, 0, 0);
            StrSize = graphics.MeasureString(XmlData.XMLSelectedStringRow.Reset_txt, Globals.Font_Size_2);
            // Centres the caption across the 143-pixel button, e.g. a caption 63 pixels wide
            // starts at x 40, at y 14; the pushed state in Mouse_Down draws it one pixel to the
            // right and lower.
            graphics.DrawString(XmlData.XMLSelectedStringRow.Reset_txt, Globals.Font_Size_2, Globals.BrushLargeButtonTxt, (ButtonLarge2.Width - StrSize.Width) / 2, 14);
            ButtonLarge2.Refresh();
            graphics.Dispose();
        }

        /// <summary>
        /// Same layout as the first counter page, with HandpieceCounter2 on row 3.
        /// </summary>
        private void DrawHandpieceYellowList()
        {
            SliderRight.Visible = false;
            ScrollButton.Visible = false;
            ButtonLarge1.Visible = false;
            Refresh();

            DrawListItem_Right(PicSettingsLanguage1, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage2, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage3, "   " + XmlData.XMLParameters.Params[0].HandpieceCounter2 + "   " + XmlData.XMLSelectedStringRow.Shocks_txt, "", false, false, XmlData.XMLParameters.Params[0].LanguageID == 14);
            DrawListItem_Right(PicSettingsLanguage4, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage5, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage6, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage7, "", "", false, false, false);
            ButtonLarge2.Visible = true;

            Graphics graphics = Graphics.FromImage(ButtonLarge2.Image);
            graphics.DrawImage(Bitmaps.Button_Large, 0, 0);
            StrSize = graphics.MeasureString(XmlData.XMLSelectedStringRow.Reset_txt, Globals.Font_Size_2);
            graphics.DrawString(XmlData.XMLSelectedStringRow.Reset_txt, Globals.Font_Size_2, Globals.BrushLargeButtonTxt, (ButtonLarge2.Width - StrSize.Width) / 2, 14);
            ButtonLarge2.Refresh();
            graphics.Dispose();
        }

        /// <summary>
        /// Same layout as the other counter pages, with VactorCounter on row 3.
        /// </summary>
        private void DrawVactorList()
        {
            SliderRight.Visible = false;
            ScrollButton.Visible = false;
            ButtonLarge1.Visible = false;
            Refresh();

            DrawListItem_Right(PicSettingsLanguage1, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage2, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage3, "   " + XmlData.XMLParameters.Params[0].VactorCounter + "   " + XmlData.XMLSelectedStringRow.Shocks_txt, "", false, false, XmlData.XMLParameters.Params[0].LanguageID == 14);
            DrawListItem_Right(PicSettingsLanguage4, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage5, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage6, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage7, "", "", false, false, false);
            ButtonLarge2.Visible = true;

            Graphics graphics = Graphics.FromImage(ButtonLarge2.Image);
            graphics.DrawImage(Bitmaps.Button_Large, 0, 0);
            StrSize = graphics.MeasureString(XmlData.XMLSelectedStringRow.Reset_txt, Globals.Font_Size_2);
            graphics.DrawString(XmlData.XMLSelectedStringRow.Reset_txt, Globals.Font_Size_2, Globals.BrushLargeButtonTxt, (ButtonLarge2.Width - StrSize.Width) / 2, 14);
            ButtonLarge2.Refresh();
            graphics.Dispose();
        }

        /// <summary>
        /// Patient data page: clears all seven rows, paints the import pictures into rows 1 and 2
        /// and the export picture into row 5, and shows ButtonLarge1 as Import and ButtonLarge2 as
        /// Export. Rows 3, 6 and 7 stay blank until an import or export paints its result there.
        /// </summary>
        private void DrawPatientDataList()
        {
            SliderRight.Visible = false;
            ScrollButton.Visible = false;
            Refresh();

            DrawListItem_Right(PicSettingsLanguage1, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage2, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage3, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage4, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage5, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage6, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage7, "", "", false, false, false);

            Graphics graphics = Graphics.FromImage(PicSettingsLanguage1.Image);
            graphics.DrawImage(Bitmaps.Import1, 0, 0);
            graphics.Dispose();
            graphics = Graphics.FromImage(PicSettingsLanguage2.Image);
            graphics.DrawImage(Bitmaps.Import2, 0, 0);
            graphics.Dispose();
            graphics = Graphics.FromImage(PicSettingsLanguage5.Image);
            graphics.DrawImage(Bitmaps.Export, 0, 0);
            graphics.Dispose();

            // Rows that just received a picture are refreshed so it appears; the cleared rows were
            // already refreshed inside DrawListItem_Right.
            PicSettingsLanguage1.Refresh();
            PicSettingsLanguage2.Refresh();
            PicSettingsLanguage4.Refresh();
            PicSettingsLanguage5.Refresh();

            ButtonLarge1.Visible = true;
            graphics = Graphics.FromImage(ButtonLarge1.Image);
            graphics.DrawImage(Bitmaps.Button_Large, 0, 0);
            StrSize = graphics.MeasureString(XmlData.XMLSelectedStringRow.Import_Txt, Globals.Font_Size_2);
            graphics.DrawString(XmlData.XMLSelectedStringRow.Import_Txt, Globals.Font_Size_2, Globals.BrushLargeButtonTxt, (ButtonLarge1.Width - StrSize.Width) / 2, 14);
            ButtonLarge1.Refresh();
            graphics.Dispose();

            ButtonLarge2.Visible = true;
            graphics = Graphics.FromImage(ButtonLarge2.Image);
            graphics.DrawImage(Bitmaps.Button_Large, 0, 0);
            StrSize = graphics.MeasureString(XmlData.XMLSelectedStringRow.Export_Txt, Globals.Font_Size_2);
            graphics.DrawString(XmlData.XMLSelectedStringRow.Export_Txt, Globals.Font_Size_2, Globals.BrushLargeButtonTxt, (ButtonLarge2.Width - StrSize.Width) / 2, 14);
            ButtonLarge2.Refresh();
            graphics.Dispose();
        }

        /// <summary>
        /// Fade-in page: row 4 shows FadeInSpeed divided by 100 with the bar and seconds labels,
        /// formatted by Globals.CurrentCulture, e.g. 30 shows as 0.3 and 100 as 1; ButtonLarge2
        /// becomes the arrow button.
        /// </summary>
        private void DrawFadeInList()
        {
            SliderRight.Visible = false;
            ScrollButton.Visible = false;
            ButtonLarge1.Visible = false;
            Refresh();

            DrawListItem_Right(PicSettingsLanguage1, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage2, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage3, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage4, "   " + (XmlData.XMLParameters.Params[0].FadeInSpeed / 100.0).ToString("0.##", Globals.CurrentCulture) + " " + XmlData.XMLSelectedStringRow.Bar_txt + " / " + XmlData.XMLSelectedStringRow.Sec_txt, "", false, false, XmlData.XMLParameters.Params[0].LanguageID == 14);
            DrawListItem_Right(PicSettingsLanguage5, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage6, "", "", false, false, false);
            DrawListItem_Right(PicSettingsLanguage7, "", "", false, false, false);
            ButtonLarge2.Visible = true;

            Graphics graphics = Graphics.FromImage(ButtonLarge2.Image);
            graphics.DrawImage(Bitmaps.Button_Arrows, 0, 0);
            ButtonLarge2.Refresh();
            graphics.Dispose();
        }

        /// <summary>
        /// Fills the seven rows with language names starting at ScrollIndex_Language. Each block
        /// runs only while a name remains, e.g. with 5 languages at scroll index 0 rows 1 to 5 are
        /// drawn and rows 6 and 7 keep their old content.
        /// </summary>
        private void DrawLanguagesListItems()
        {
            if ((TotalListItems_Language - ScrollIndex_Language) > 0)
            {
                // A row is drawn selected when SelItemIndex_Language minus the scroll index equals
                // its position, e.g. selection 4 at scroll index 2 highlights row 3; a language
                // whose own ID is 14 is drawn with FontListChineseTxt.
                DrawListItem_Right(PicSettingsLanguage1, XmlData.XMLLanguageStrings.String[ScrollIndex_Language].Lang_Name, "", (SelItemIndex_Language - ScrollIndex_Language) == 0, false, XmlData.XMLLanguageStrings.String[ScrollIndex_Language].ID == 14);
            }
            if ((TotalListItems_Language - ScrollIndex_Language) > 1)
            {
                DrawListItem_Right(PicSettingsLanguage2, XmlData.XMLLanguageStrings.String[ScrollIndex_Language + 1].Lang_Name, "", (SelItemIndex_Language - ScrollIndex_Language) == 1, false, XmlData.XMLLanguageStrings.String[ScrollIndex_Language + 1].ID == 14);
            }
            if ((TotalListItems_Language - ScrollIndex_Language) > 2)
            {
                DrawListItem_Right(PicSettingsLanguage3, XmlData.XMLLanguageStrings.String[ScrollIndex_Language + 2].Lang_Name, "", (SelItemIndex_Language - ScrollIndex_Language) == 2, false, XmlData.XMLLanguageStrings.String[ScrollIndex_Language + 2].ID == 14);
            }
            if ((TotalListItems_Language - ScrollIndex_Language) > 3)
            {
                DrawListItem_Right(PicSettingsLanguage4, XmlData.XMLLanguageStrings.String[ScrollIndex_Language + 3].Lang_Name, "", (SelItemIndex_Language - ScrollIndex_Language) == 3, false, XmlData.XMLLanguageStrings.String[ScrollIndex_Language + 3].ID == 14);
            }
            if ((TotalListItems_Language - ScrollIndex_Language) > 4)
            {
                DrawListItem_Right(PicSettingsLanguage5, XmlData.XMLLanguageStrings.String[ScrollIndex_Language + 4].Lang_Name, "", (SelItemIndex_Language - ScrollIndex_Language) == 4, false, XmlData.XMLLanguageStrings.String[ScrollIndex_Language + 4].ID == 14);
            }
            if ((TotalListItems_Language - ScrollIndex_Language) > 5)
            {
                DrawListItem_Right(PicSettingsLanguage6, XmlData.XMLLanguageStrings.String[ScrollIndex_Language + 5].Lang_Name, "", (SelItemIndex_Language - ScrollIndex_Language) == 5, false, XmlData.XMLLanguageStrings.String[ScrollIndex_Language + 5].ID == 14);
            }
            if ((TotalListItems_Language - ScrollIndex_Language) > 6)
            {
                DrawListItem_Right(PicSettingsLanguage7, XmlData.XMLLanguageStrings.String[ScrollIndex_Language + 6].Lang_Name, "", (SelItemIndex_Language - ScrollIndex_Language) == 6, false, XmlData.XMLLanguageStrings.String[ScrollIndex_Language + 6].ID == 14);
            }
            Refresh();
        }

        /// <summary>
        /// Paints one left row: a selected row gets the Selection_Settings image under text in
        /// BrushListSelTxt, any other row is cleared to RGB 241, 238, 233 and gets grey text; text
        /// always starts at (4, 1).
        /// </summary>
        private void DrawListItem_Left(PictureBox PicItem, string TxtItem, bool Selected)
        {
            Graphics g = Graphics.FromImage(PicItem.Image);
            if (Selected)
            {
                g.DrawImage(Bitmaps.Selection_Settings, 0, 0);
                g.DrawString(TxtItem, Globals.Font_Size_2, Globals.BrushListSelTxt, 4, 1);
            }
            else
            {
                g.Clear(Color.FromArgb(241, 238, 233));
                g.DrawString(TxtItem, Globals.Font_Size_2, Globals.BrushListGreyTxt, 4, 1);
            }
            // The bitmap was changed in place, so the PictureBox must be told to repaint before
            // the change shows.
            PicItem.Refresh();
            g.Dispose();
        }

        /// <summary>
        /// Paints one right row like DrawListItem_Left with two extra choices: ChineseListFont
        /// draws the first text with FontListChineseTxt, and Tabspace draws TxtItem2 from the
        /// middle of the row. With Tabspace false, TxtItem2 is ignored; empty texts with false
        /// flags simply clear a row to the panel colour.
        /// </summary>
        private void DrawListItem_Right(PictureBox PicItem, string TxtItem1, string TxtItem2, bool Selected, bool Tabspace, bool ChineseListFont)
        {
            Graphics g = Graphics.FromImage(PicItem.Image);
            if (Selected)
            {
                g.DrawImage(Bitmaps.Selection_Settings, 0, 0);
                if (ChineseListFont)
                {
                    g.DrawString(TxtItem1, Globals.FontListChineseTxt, Globals.BrushListSelTxt, 4, 1);
                }
                else
                {
                    g.DrawString(TxtItem1, Globals.Font_Size_2, Globals.BrushListSelTxt, 4, 1);
                }
                if (Tabspace)
                {
                    g.DrawString(TxtItem2, Globals.Font_Size_2, Globals.BrushListSelTxt, PicItem.Width / 2, 1);
                }
            }
            else
            {
                g.Clear(Color.FromArgb(241, 238, 233));
                if (ChineseListFont)
                {
                    g.DrawString(TxtItem1, Globals.FontListChineseTxt, Globals.BrushListGreyTxt, 4, 1);
                }
                else
                {
                    g.DrawString(TxtItem1, Globals.Font_Size_2, Globals.BrushListGreyTxt, 4, 1);
                }
                if (Tabspace)
                {
                    g.DrawString(TxtItem2, Globals.Font_Size_2, Globals.BrushListGreyTxt, PicItem.Width / 2, 1);
                }
            }
            PicItem.Refresh();
            g.Dispose();
        }

        /// <summary>
        /// Places ScrollButton for the current scroll index. totalScrollIndex counts scroll
        /// positions, e.g. 12 languages give 12 - 7 + 1 = 6. Index 0 or fewer than two positions
        /// put the button at the top, 77, the last position puts it at the bottom, 263, and indexes
        /// between are spread over the 186-pixel travel.
        /// </summary>
        private void UpdateScrollButtonPosition_Language()
        {
            int totalScrollIndex = TotalListItems_Language - TotalVisibleItems_Language + 1;
            if ((totalScrollIndex < 2) || (ScrollIndex_Language <= 0))
            {
                ScrollButton.Top = Scroll_Button_Y_Min;
            }
            else if ((ScrollIndex_Language + 1 >= totalScrollIndex) || (totalScrollIndex == 2))
            {
                // The last position is pinned to the bottom so rounding leaves no gap; with
                // exactly two positions any index above 0 lands here.
                ScrollButton.Top = Scroll_Button_Y_Max;
            }
            else
            {
                // Worked case with 12 languages: 6 positions make 5 steps of 186 / 5 = 37.2
                // pixels, so index 2 gives 77 + 74.4, cut to 151.
                totalScrollIndex = totalScrollIndex - 1;
                double Distance_Per_Index = 186d / totalScrollIndex;
                ScrollButton.Top = (int)(Scroll_Button_Y_Min + (ScrollIndex_Language * Distance_Per_Index));
            }
        }

        /// <summary>
        /// Redraws the five date rows from DateTimeObject without reading the clock, so arrow
        /// presses show the edited value; the row for SelIndex_Date is drawn selected.
        /// </summary>
        public void Update_Date_Strings()
        {
            DrawListItem_Right(PicSettingsLanguage1, XmlData.XMLSelectedStringRow.Year_txt, "  " + DateTimeObject.Year.ToString(), SelIndex_Date == SelItemIndex_Date.Year, true, XmlData.XMLParameters.Params[0].LanguageID == 14);
            DrawListItem_Right(PicSettingsLanguage2, XmlData.XMLSelectedStringRow.Month_txt, "  " + DateTimeObject.Month.ToString(), SelIndex_Date == SelItemIndex_Date.Month, true, XmlData.XMLParameters.Params[0].LanguageID == 14);
            DrawListItem_Right(PicSettingsLanguage3, XmlData.XMLSelectedStringRow.Day_txt, "  " + DateTimeObject.Day.ToString(), SelIndex_Date == SelItemIndex_Date.Day, true, XmlData.XMLParameters.Params[0].LanguageID == 14);
            DrawListItem_Right(PicSettingsLanguage4, XmlData.XMLSelectedStringRow.Hour_txt, "  " + DateTimeObject.Hour.ToString(), SelIndex_Date == SelItemIndex_Date.Hour, true, XmlData.XMLParameters.Params[0].LanguageID == 14);
            DrawListItem_Right(PicSettingsLanguage5, XmlData.XMLSelectedStringRow.Minute_txt, "  " + DateTimeObject.Minute.ToString(), SelIndex_Date == SelItemIndex_Date.Minute, true, XmlData.XMLParameters.Params[0].LanguageID == 14);
        }

        /// <summary>
        /// Applies the language at SelItemIndex_Language after a confirmation dialog. The list is
        /// redrawn first, so the tapped row is highlighted while the dialog asks.
        /// </summary>
        private void Update_All_Strings()
        {
            DrawLanguagesListItems();

            NewDialogBox = new DialogBox(true, false, XmlData.XMLSelectedStringRow.Language_txt, XmlData.XMLSelectedStringRow.Change_Language_txt, XmlData.XMLSelectedStringRow.Are_you_sure_txt, true, false);
            if (NewDialogBox.ShowDialog() == DialogResult.Yes)
            {
                // Stores the ID of the chosen row, then picks the string row by using that ID as a
                // row position, so the language rows must be ordered with each ID equal to its
                // position.
                XmlData.XMLParameters.Params[0].LanguageID = XmlData.XMLLanguageStrings.String[SelItemIndex_Language].ID;
                XmlData.XMLSelectedStringRow = XmlData.XMLLanguageStrings.String[XmlData.XMLParameters.Params[0].LanguageID];

                // Fonts are reset before any redraw so each form draws with the fonts of the new
                // language.
                FormMain.SetFonts();

                DrawSettingsList();
                DrawFormElements();
                // The main form's elements are redrawn only when no patient is selected, that is
                // when XMLSelectedPatientID is -1.
                if (XmlData.XMLSelectedPatientID == -1)
                {
                    FormMain.DrawFormElements();
                }
                FormMain.FormTreatment.DrawFormElements();

                // Indication texts are read again and sorted for the new language before the
                // indications list is rebuilt, keeping the selected indication when one is set.
                XmlData.Read_Fixed_Indications();
                XmlData.Merge_Sort_Indications();
                FormMain.FormIndications.DrawFormElements();
                if (XmlData.XMLSelectedIndicationID == -1)
                {
                    FormMain.FormIndications.UpdateList(-1);
                }
                else
                {
                    FormMain.FormIndications.UpdateList(XmlData.XMLSelectedIndicationID);
                }

                FormMain.FormBodyArea.DrawFormElements(false);

                FormMain.FormPatients.DrawFormElements();
                FormMain.FormPatients.DrawList();

                // The help texts are read again from their files before FormHelp redraws.
                XmlData.Read_Treatment_Info_File();
                XmlData.Read_Medical_Info_File();
                XmlData.Read_Anatomical_File();
                XmlData.Read_Contra_Indications_File();
                FormMain.FormHelp.DrawFormElements();

                // The parameter file is written last, so the new LanguageID is saved after all
                // forms were redrawn.
                XmlData.Write_Parameter_File();
            }
        }

        /// <summary>
        /// Moves the language list one row per call toward the held slider end. Down stops at
        /// TotalListItems_Language - 7 so the bottom row stays filled, up stops at 0; it runs once
        /// on the press and then on each HoldDownTimer tick.
        /// </summary>
        private void Scroll_List()
        {
            if (Scroll_Down && (ScrollIndex_Language < (TotalListItems_Language - TotalVisibleItems_Left)))
            {
                ScrollIndex_Language = ScrollIndex_Language + 1;
                DrawLanguagesListItems();
                UpdateScrollButtonPosition_Language();
            }
            if (Scroll_Up && (ScrollIndex_Language > 0))
            {
                ScrollIndex_Language = ScrollIndex_Language - 1;
                DrawLanguagesListItems();
                UpdateScrollButtonPosition_Language();
            }
        }

        /// <summary>
        /// Moves ScrollButton to the finger and derives the scroll index from where it ends up. The
        /// mouse's screen Y minus the form's Y gives a form Y, and subtracting half the button
        /// height, 31, centres the button on it.
        /// </summary>
        private void Move_Slider_Button()
        {
            int PosY;
            PosY = Control.MousePosition.Y - Location.Y - ScrollButton.Height / 2;

            // The button is clamped to 77 to 263; inside that range it moves only when the change
            // exceeds four pixels, so small movements leave it in place.
            if (PosY > Scroll_Button_Y_Max)
            {
                ScrollButton.Top = Scroll_Button_Y_Max;
            }
            else if (PosY < Scroll_Button_Y_Min)
            {
                ScrollButton.Top = Scroll_Button_Y_Min;
            }
            else if (Math.Abs(ScrollButton.Top - PosY) > 4)
            {
                ScrollButton.Top = PosY;
            }
            // Maps the button position to a scroll index by integer division, e.g. with 12
            // languages, 5 scroll steps: Top 170 gives (93 * 5) / 186 = 2, and Top 263 gives 5.
            ScrollIndex_Language = (ScrollButton.Top - Scroll_Button_Y_Min) * (TotalListItems_Language - TotalVisibleItems_Left) / 186;
            // The rows are redrawn only when the index differs from the last drag, while
            // ScrollButton itself moves on every call.
            if (ScrollIndex_Language != ScrollIndex_Language_Previous)
            {
                DrawLanguagesListItems();
                ScrollIndex_Language_Previous = ScrollIndex_Language;
            }
        }

        /// <summary>
        /// Handles a press on every clickable control. The blocks are separate if statements
        /// checked in turn, keyed on the sender and, for the right rows and ButtonLarge2, on
        /// SelIndex_Left; a page change sets SelIndex_Left before redrawing the left list and the
        /// page.
        /// </summary>
        private void Mouse_Down(object sender, MouseEventArgs e)
        {
            // HoldDownTimer starts on every press; its ticks only scroll when a slider end has set
            // Scroll_Up or Scroll_Down, and Mouse_Up stops it.
            HoldDownTimer.Enabled = true;
            FormMain.Comment.Hide();

            if (sender == PicSettings1)
            {
                SelIndex_Left = SelItemIndex_Left.Info;
                DrawSettingsList();
                DrawInfoList();
            }

            if (sender == PicSettings2)
            {
                SelIndex_Left = SelItemIndex_Left.Language;
                // Opening the Language page highlights the stored language, found by its ID,
                // resets the list to the top and puts the scroll button at the top before it is
                // shown.
                SelItemIndex_Language = XmlData.XMLLanguageStrings.String.Rows.IndexOf(XmlData.XMLLanguageStrings.String.FindByID(XmlData.XMLParameters.Params[0].LanguageID));
                TotalListItems_Language = XmlData.XMLLanguageStrings.String.Rows.Count;
                ScrollIndex_Language = 0;
                ScrollIndex_Language_Previous = 0;
                UpdateScrollButtonPosition_Language();
                DrawSettingsList();
                DrawLanguagesList();
            }

            if (sender == PicSettings3)
            {
                SelIndex_Left = SelItemIndex_Left.Date;
                DrawSettingsList();
                DrawDateList();
            }

            if (sender == PicSettings4)
            {
                SelIndex_Left = SelItemIndex_Left.HpCounterBlack;
                DrawSettingsList();
                DrawHandpieceBlackList();
            }

            if (sender == PicSettings5)
            {
                SelIndex_Left = SelItemIndex_Left.HpCounterYellow;
                DrawSettingsList();
                DrawHandpieceYellowList();
            }

            if (sender == PicSettings6)
            {
                SelIndex_Left = SelItemIndex_Left.HpCounterVactor;
                DrawSettingsList();
                DrawVactorList();
            }

            if (sender == PicSettings7)
            {
                SelIndex_Left = SelItemIndex_Left.PatientData;
                DrawSettingsList();
                DrawPatientDataList();
            }

            if (sender == PicSettings8)
            {
                SelIndex_Left = SelItemIndex_Left.FadeIn;
                DrawSettingsList();
                DrawFadeInList();
            }

            //Select Date Strings
            if ((sender == PicSettingsLanguage1) && (SelIndex_Left == SelItemIndex_Left.Date))
            {
                // Tapping the Year row when it is already selected skips the redraw; the other
                // date rows always redraw.
                if (SelIndex_Date != SelItemIndex_Date.Year)
                {
                    SelIndex_Date = SelItemIndex_Date.Year;
                    Update_Date_Strings();
                }
            }
            if ((sender == PicSettingsLanguage2) && (SelIndex_Left == SelItemIndex_Left.Date))
            {
                SelIndex_Date = SelItemIndex_Date.Month;
                Update_Date_Strings();
            }
            if ((sender == PicSettingsLanguage3) && (SelIndex_Left == SelItemIndex_Left.Date))
            {
                SelIndex_Date = SelItemIndex_Date.Day;
                Update_Date_Strings();
            }
            if ((sender == PicSettingsLanguage4) && (SelIndex_Left == SelItemIndex_Left.Date))
            {
                SelIndex_Date = SelItemIndex_Date.Hour;
                Update_Date_Strings();
            }
            if ((sender == PicSettingsLanguage5) && (SelIndex_Left == SelItemIndex_Left.Date))
            {
                SelIndex_Date = SelItemIndex_Date.Minute;
                Update_Date_Strings();
            }

            // Zurück Button
            if ((sender == SettingsTemplate) && (e.Y > 360) && (e.X > 5) && (e.X < 80))
            {
                // A press in the lower left of the background, below y 360 and between x 5 and 80,
                // leaves settings for the treatment menu.
                FormMain.GotoMenu(FormMain.MenuType.Treatment);
            }

            //Slider
            if (sender == SliderRight)
            {
                // SliderRight is 371 pixels high: a press in its top 58 pixels scrolls up, below
                // 308 scrolls down, and between them jumps the scroll button to the finger.
                if (e.Y < 58)
                {
                    Scroll_Up = true;
                    Scroll_List();
                }
                else if (e.Y > 308)
                {
                    Scroll_Down = true;
                    Scroll_List();
                }
                else
                {
                    Move_Slider_Button();
                }
            }

            //Import
            if (sender == ButtonLarge1)
            {
                // Import first paints the pushed button, caption one pixel right and lower, then
                // asks whether to overwrite patients; Mouse_Up paints the normal button back
                // whatever the answer.
                Graphics graphics = Graphics.FromImage(ButtonLarge1.Image);
                graphics.DrawImage(Bitmaps.Button_Large_Pushed, 0, 0);
                StrSize = graphics.MeasureString(XmlData.XMLSelectedStringRow.Import_Txt, Globals.Font_Size_2);
                graphics.DrawString(XmlData.XMLSelectedStringRow.Import_Txt, Globals.Font_Size_2, Globals.BrushLargeButtonTxt, (ButtonLarge1.Width - StrSize.Width) / 2 + 1, 15);
                ButtonLarge1.Refresh();
                graphics.Dispose();

                DialogBox NewDialogBox = new DialogBox(false, true, XmlData.XMLSelectedStringRow.OverwritePatients_txt, XmlData.XMLSelectedStringRow.OverwritePatients1_msg, XmlData.XMLSelectedStringRow.Are_you_sure_txt, true, false);
                if (NewDialogBox.ShowDialog() == DialogResult.Yes)
                {
                    NewDialogBox.Close();
                    NewDialogBox.Dispose();

                    // Rows 1 and 2 are cleared to make room for ImportProgress, which each import
                    // method moves through the steps 1 to 4 of its designer maximum of 4; the
                    // archive import starts again from 1.
                    graphics = Graphics.FromImage(PicSettingsLanguage1.Image);
                    graphics.Clear(Color.FromArgb(241, 238, 233));
                    graphics.Dispose();
                    graphics = Graphics.FromImage(PicSettingsLanguage2.Image);
                    graphics.Clear(Color.FromArgb(241, 238, 233));
                    PicSettingsLanguage1.Refresh();
                    PicSettingsLanguage2.Refresh();
                    ImportProgress.Value = 0;
                    ImportProgress.Visible = true;
                    Refresh();

                    // ImportFailed is reset here and set by either import method when a file
                    // cannot be converted or copied; a file of unrecognised version does not set
                    // it.
                    ImportFailed = false;
                    Import_Normal_Patients();
                    Import_Archived_Patients();

                    Refresh();
                    graphics.Dispose();
                    graphics = Graphics.FromImage(PicSettingsLanguage3.Image);
                    // Fail when the card is missing or a patient file of it could not be imported.
                    if (Directory.Exists(@"\Hard Disk\") && !ImportFailed)
                    {
                        graphics.DrawImage(Bitmaps.Pass_Import, 0, 0);
                    }
                    else
                    {
                        graphics.DrawImage(Bitmaps.Fail_Import, 0, 0);
                    }

                    // Both patient lists on FormPatients are rebuilt so they show the imported
                    // files.
                    FormMain.FormPatients.UpdateList(-1);
                    FormMain.FormPatients.UpdateArchiveList();

                    ImportProgress.Visible = false;

                    graphics.Dispose();
                    // The import pictures are painted back into rows 1 and 2, and the pass or fail
                    // picture stays in row 3 until the page is drawn again.
                    graphics = Graphics.FromImage(PicSettingsLanguage1.Image);
                    graphics.DrawImage(Bitmaps.Import1, 0, 0);
                    PicSettingsLanguage1.Refresh();
                    graphics.Dispose();
                    graphics = Graphics.FromImage(PicSettingsLanguage2.Image);
                    graphics.DrawImage(Bitmaps.Import2, 0, 0);
                    PicSettingsLanguage2.Refresh();
                    PicSettingsLanguage3.Refresh();
                    graphics.Dispose();
                }
            }

            // Export
            if (sender == ButtonLarge2)
            {
                // On the Date page ButtonLarge2 is a two-way arrow: a press left of x 71, half of
                // 143, goes back one unit of the selected field, otherwise forward. DateTime rules
                // apply, e.g. one month after 31 January gives the last day of February.
                if ((SelIndex_Left == SelItemIndex_Left.Date))
                {
                    Graphics graphics = Graphics.FromImage(ButtonLarge2.Image);
                    if (e.X < ButtonLarge2.Width / 2)
                    {
                        graphics.DrawImage(Bitmaps.Button_Arrows_Left_Pushed, 0, 0);
                        ButtonLarge2.Refresh();
                        graphics.Dispose();

                        switch (SelIndex_Date)
                        {
                            case SelItemIndex_Date.Year:
                                DateTimeObject = DateTimeObject.AddYears(-1);
                                break;
                            case SelItemIndex_Date.Month:
                                DateTimeObject = DateTimeObject.AddMonths(-1);
                                break;
                            case SelItemIndex_Date.Day:
                                DateTimeObject = DateTimeObject.AddDays(-1);
                                break;
                            case SelItemIndex_Date.Hour:
                                DateTimeObject = DateTimeObject.AddHours(-1);
                                break;
                            case SelItemIndex_Date.Minute:
                                DateTimeObject = DateTimeObject.AddMinutes(-1);
                                break;
                        }
                    }
                    else
                    {
                        graphics.DrawImage(Bitmaps.Button_Arrows_Right_Pushed, 0, 0);
                        ButtonLarge2.Refresh();
                        graphics.Dispose();

                        switch (SelIndex_Date)
                        {
                            case SelItemIndex_Date.Year:
                                DateTimeObject = DateTimeObject.AddYears(1);
                                break;
                            case SelItemIndex_Date.Month:
                                DateTimeObject = DateTimeObject.AddMonths(1);
                                break;
                            case SelItemIndex_Date.Day:
                                DateTimeObject = DateTimeObject.AddDays(1);
                                break;
                            case SelItemIndex_Date.Hour:
                                DateTimeObject = DateTimeObject.AddHours(1);
                                break;
                            case SelItemIndex_Date.Minute:
                                DateTimeObject = DateTimeObject.AddMinutes(1);
                                break;
                        }
                    }
                    // The new value is shown, written to the system clock through
                    // SystemTime.SetTime and then shown on the main form, so each press changes
                    // the clock at once.
                    Update_Date_Strings();

                    SystemTime.SetTime(DateTimeObject);
                    FormMain.Update_Date_Time_String();
                }

                // All three counter pages share the same pushed Reset look.
                if ((SelIndex_Left == SelItemIndex_Left.HpCounterBlack) || (SelIndex_Left == SelItemIndex_Left.HpCounterYellow) || (SelIndex_Left == SelItemIndex_Left.HpCounterVactor))
                {
                    Graphics graphics = Graphics.FromImage(ButtonLarge2.Image);
                    graphics.DrawImage(Bitmaps.Button_Large_Pushed, 0, 0);
                    StrSize = graphics.MeasureString(XmlData.XMLSelectedStringRow.Reset_txt, Globals.Font_Size_2);
                    graphics.DrawString(XmlData.XMLSelectedStringRow.Reset_txt, Globals.Font_Size_2, Globals.BrushLargeButtonTxt, (ButtonLarge2.Width - StrSize.Width) / 2 + 1, 15);
                    ButtonLarge2.Refresh();
                    graphics.Dispose();
                }

                // On Yes, HandpieceCounter1 is set to 0, the parameter file is written at once and
                // the page is redrawn; on No the pushed button stays until Mouse_Up.
                if ((SelIndex_Left == SelItemIndex_Left.HpCounterBlack))
                {
                    NewDialogBox = new DialogBox(true, false, XmlData.XMLSelectedStringRow.Reset_txt + " " + XmlData.XMLSelectedStringRow.HP_ShockCounter_txt, XmlData.XMLSelectedStringRow.ResetPulsCounterQuestion, "", true, false);
                    if (NewDialogBox.ShowDialog() == DialogResult.Yes)
                    {
                        XmlData.XMLParameters.Params[0].HandpieceCounter1 = 0;
                        XmlData.Write_Parameter_File();
                        DrawHandpieceBlackList();
                    }
                }

                // The yellow page is redrawn after the dialog whatever the answer, so it ends
                // showing HandpieceCounter2, which is 0 after a confirmed reset once the parameter
                // file has been written.
                if ((SelIndex_Left == SelItemIndex_Left.HpCounterYellow))
                {
                    NewDialogBox = new DialogBox(true, false, XmlData.XMLSelectedStringRow.Reset_txt + " " + XmlData.XMLSelectedStringRow.HP_ShockCounter2_txt, XmlData.XMLSelectedStringRow.ResetPulsCounterQuestion, "", true, false);
                    if (NewDialogBox.ShowDialog() == DialogResult.Yes)
                    {
                        XmlData.XMLParameters.Params[0].HandpieceCounter2 = 0;
                        XmlData.Write_Parameter_File();
                        DrawHandpieceBlackList();
                    }
                    DrawHandpieceYellowList();
                }

                // Likewise DrawVactorList runs after the dialog whatever the answer, so the page
                // ends showing VactorCounter.
                if ((SelIndex_Left == SelItemIndex_Left.HpCounterVactor))
                {
                    NewDialogBox = new DialogBox(true, false, XmlData.XMLSelectedStringRow.Reset_txt + " " + XmlData.XMLSelectedStringRow.HP_VActorCounter_txt, XmlData.XMLSelectedStringRow.ResetPulsCounterQuestion, "", true, false);
                    if (NewDialogBox.ShowDialog() == DialogResult.Yes)
                    {
                        XmlData.XMLParameters.Params[0].VactorCounter = 0;
                        XmlData.Write_Parameter_File();
                        DrawHandpieceBlackList();
                    }
                    DrawVactorList();
                }

                // Export copies the local patient and archive folders to \Hard Disk\Patients and
                // its Archive subfolder, replacing what was there; row 5 holds the progress bar
                // and rows 6 and 7 get the result pictures.
                if ((SelIndex_Left == SelItemIndex_Left.PatientData))
                {
                    Graphics graphics = Graphics.FromImage(ButtonLarge2.Image);
                    graphics.DrawImage(Bitmaps.Button_Large_Pushed, 0, 0);
                    StrSize = graphics.MeasureString(XmlData.XMLSelectedStringRow.Export_Txt, Globals.Font_Size_2);
                    graphics.DrawString(XmlData.XMLSelectedStringRow.Export_Txt, Globals.Font_Size_2, Globals.BrushLargeButtonTxt, (ButtonLarge2.Width - StrSize.Width) / 2 + 1, 15);
                    ButtonLarge2.Refresh();
                    bool ExportFailed = false;


                    // Runs only when both the \Hard Disk\ folder and the local patient folder
                    // exist; the progress maximum is twice the file count, e.g. 10 files give 20,
                    // and each copied file adds one.
                    if (Directory.Exists("\\Hard Disk\\") && Directory.Exists(Globals.PatientsDir))
                    {
                        graphics.Dispose();
                        graphics = Graphics.FromImage(PicSettingsLanguage5.Image);
                        graphics.Clear(Color.FromArgb(241, 238, 233));
                        PicSettingsLanguage5.Refresh();
                        ExportProgress.Value = 0;
                        ExportProgress.Visible = true;
                        ExportProgress.Maximum = Directory.GetFiles(Globals.PatientsDir).Length * 2;
                        Refresh();

                        if (Directory.Exists(@"\Hard Disk\Patients"))
                        {
                            // The whole target folder is deleted, which also removes its Archive
                            // subfolder, and then created again empty; the archive block below
                            // creates Archive again.
                            XmlData.RecursiveDelete(@"\Hard Disk\Patients");
                        }

                        Directory.CreateDirectory(@"\Hard Disk\Patients");

                        string[] TempFiles = Directory.GetFiles(Globals.PatientsDir);
                        foreach (string TempFile in TempFiles)
                        {
                            try
                            {
                                // A file that fails to copy is skipped, the progress bar does not
                                // advance for it and the export shows the fail pictures.
                                File.Copy(TempFile, @"\Hard Disk\Patients\" + Path.GetFileName(TempFile), true);
                                ExportProgress.Value = ExportProgress.Value + 1;
                                Refresh();
                            }
                            catch (Exception)
                            {
                                ExportFailed = true;
                            }
                        }
                    }

                    //Archiv verzeichnis
                    if (Directory.Exists("\\Hard Disk\\") && Directory.Exists(Globals.PatientsArchiveDir))
                    {
                        // The archive block restarts the same progress bar at 0 with its own
                        // maximum and writes into \Hard Disk\Patients\Archive, deleting any copy
                        // still there.
                        graphics.Dispose();
                        graphics = Graphics.FromImage(PicSettingsLanguage5.Image);
                        graphics.Clear(Color.FromArgb(241, 238, 233));
                        PicSettingsLanguage5.Refresh();
                        ExportProgress.Value = 0;
                        ExportProgress.Visible = true;
                        ExportProgress.Maximum = Directory.GetFiles(Globals.PatientsArchiveDir).Length * 2;
                        Refresh();

                        if (Directory.Exists(@"\Hard Disk\Patients\Archive"))
                        {
                            XmlData.RecursiveDelete(@"\Hard Disk\Patients\Archive");
                        }
                        Directory.CreateDirectory(@"\Hard Disk\Patients\Archive");

                        string[] TempFiles = Directory.GetFiles(Globals.PatientsArchiveDir);
                        foreach (string TempFile in TempFiles)
                        {
                            try
                            {
                                File.Copy(TempFile, @"\Hard Disk\Patients\Archive\" + Path.GetFileName(TempFile), true);

                                ExportProgress.Value = ExportProgress.Value + 1;
                                Refresh();
                            }
                            catch (Exception)
                            {
                                ExportFailed = true;
                            }
                        }
                    }

                    // The pass pictures need the \Hard Disk\ folder and no failed copy; when the
                    // folder exists but neither local folder does, nothing is copied and pass is
                    // still shown.
                    if (Directory.Exists("\\Hard Disk\\") && !ExportFailed)
                    {
                        graphics.Dispose();
                        graphics = Graphics.FromImage(PicSettingsLanguage6.Image);
                        graphics.DrawImage(Bitmaps.Pass_Export1, 0, 0);
                        graphics.Dispose();
                        graphics = Graphics.FromImage(PicSettingsLanguage7.Image);
                        graphics.DrawImage(Bitmaps.Pass_Export2, 0, 0);
                    }
                    else
                    {
                        graphics.Dispose();
                        graphics = Graphics.FromImage(PicSettingsLanguage6.Image);
                        graphics.DrawImage(Bitmaps.Fail_Export1, 0, 0);
                        graphics.Dispose();
                        graphics = Graphics.FromImage(PicSettingsLanguage7.Image);
                        graphics.DrawImage(Bitmaps.Fail_Export2, 0, 0);
                    }
                    ExportProgress.Visible = false;

                    // Row 5 gets the export picture back, while the pass or fail result stays in
                    // rows 6 and 7.
                    graphics.Dispose();
                    graphics = Graphics.FromImage(PicSettingsLanguage5.Image);
                    graphics.DrawImage(Bitmaps.Export, 0, 0);
                    PicSettingsLanguage5.Refresh();
                    PicSettingsLanguage6.Refresh();
                    PicSettingsLanguage7.Refresh();
                    graphics.Dispose();
                }

                // Fade In
                if ((SelIndex_Left == SelItemIndex_Left.FadeIn))
                {
                    // The left half lowers FadeInSpeed by 10 with a floor of 5, e.g. 30 becomes
                    // 20, 15 becomes 5 and 10 becomes 5. The right half raises values under 10 to
                    // 10 and adds 10 below 100, e.g. 5 becomes 10, 90 becomes 100, and 100 stays.
                    Graphics graphics = Graphics.FromImage(ButtonLarge2.Image);
                    if (e.X < ButtonLarge2.Width / 2)
                    {
                        graphics.DrawImage(Bitmaps.Button_Arrows_Left_Pushed, 0, 0);

                        if (XmlData.XMLParameters.Params[0].FadeInSpeed <= 10)
                        {
                            XmlData.XMLParameters.Params[0].FadeInSpeed = 5;
                        }
                        else
                        {
                            XmlData.XMLParameters.Params[0].FadeInSpeed = XmlData.XMLParameters.Params[0].FadeInSpeed - 10;
                        }
                    }
                    else
                    {
                        graphics.DrawImage(Bitmaps.Button_Arrows_Right_Pushed, 0, 0);

                        if (XmlData.XMLParameters.Params[0].FadeInSpeed < 10)
                        {
                            XmlData.XMLParameters.Params[0].FadeInSpeed = 10;
                        }
                        else if (XmlData.XMLParameters.Params[0].FadeInSpeed < 100)
                        {
                            XmlData.XMLParameters.Params[0].FadeInSpeed = XmlData.XMLParameters.Params[0].FadeInSpeed + 10;
                        }
                    }
                    ButtonLarge2.Refresh();
                    graphics.Dispose();

                    DrawListItem_Right(PicSettingsLanguage4, "   " + (XmlData.XMLParameters.Params[0].FadeInSpeed / 100.0).ToString("0.##", Globals.CurrentCulture) + " " + XmlData.XMLSelectedStringRow.Bar_txt + " / " + XmlData.XMLSelectedStringRow.Sec_txt, "", false, false, XmlData.XMLParameters.Params[0].LanguageID == 14);
                    // The fade-in timer interval is 10000 / FadeInSpeed milliseconds, rounded,
                    // e.g. 50 gives 200 ms, 30 gives 333 ms, 5 gives 2000 ms and 100 gives 100 ms.
                    FormMain.FormTreatment.FadeInTimer.Interval = Convert.ToInt32((1.0 / XmlData.XMLParameters.Params[0].FadeInSpeed) * 10000);

                    // Unlike the counter resets, the new speed is not written to the parameter
                    // file here; only ShockwaveModule.ParamSave_Pending is set.
                    ShockwaveModule.ParamSave_Pending = true;
                }
            }
        }

        /// <summary>
        /// A release ends hold-down scrolling: the timer stops and gets its 500 ms first delay
        /// back, and both scroll flags clear. Pushed button images are painted back to the normal
        /// state of the current page, and a release on a language row applies that language.
        /// </summary>
        private void Mouse_Up(object sender, MouseEventArgs e)
        {
            HoldDownTimer.Enabled = false;
            HoldDownTimer.Interval = 500;
            Scroll_Down = false;
            Scroll_Up = false;

            // Import
            if (sender == ButtonLarge1)
            {
                Graphics graphics = Graphics.FromImage(ButtonLarge1.Image);
                graphics.DrawImage(Bitmaps.Button_Large, 0, 0);
                StrSize = graphics.MeasureString(XmlData.XMLSelectedStringRow.Import_Txt, Globals.Font_Size_2);
                graphics.DrawString(XmlData.XMLSelectedStringRow.Import_Txt, Globals.Font_Size_2, Globals.BrushLargeButtonTxt, (ButtonLarge1.Width - StrSize.Width) / 2, 14);
                ButtonLarge1.Refresh();
                graphics.Dispose();
            }

            if (sender == ButtonLarge2)
            {
                if ((SelIndex_Left == SelItemIndex_Left.Date) || (SelIndex_Left == SelItemIndex_Left.FadeIn))
                {
                    Graphics graphics = Graphics.FromImage(ButtonLarge2.Image);
                    graphics.DrawImage(Bitmaps.Button_Arrows, 0, 0);
                    ButtonLarge2.Refresh();
                    graphics.Dispose();
                }

                if ((SelIndex_Left == SelItemIndex_Left.HpCounterBlack) || (SelIndex_Left == SelItemIndex_Left.HpCounterYellow) || (SelIndex_Left == SelItemIndex_Left.HpCounterVactor))
                {
                    Graphics graphics = Graphics.FromImage(ButtonLarge2.Image);
                    graphics.DrawImage(Bitmaps.Button_Large, 0, 0);
                    StrSize = graphics.MeasureString(XmlData.XMLSelectedStringRow.Reset_txt, Globals.Font_Size_2);
                    graphics.DrawString(XmlData.XMLSelectedStringRow.Reset_txt, Globals.Font_Size_2, Globals.BrushLargeButtonTxt, (ButtonLarge2.Width - StrSize.Width) / 2, 14);
                    ButtonLarge2.Refresh();
                    graphics.Dispose();
                }

                if ((SelIndex_Left == SelItemIndex_Left.PatientData))
                {
                    Graphics graphics = Graphics.FromImage(ButtonLarge2.Image);
                    graphics.DrawImage(Bitmaps.Button_Large, 0, 0);
                    StrSize = graphics.MeasureString(XmlData.XMLSelectedStringRow.Export_Txt, Globals.Font_Size_2);
                    graphics.DrawString(XmlData.XMLSelectedStringRow.Export_Txt, Globals.Font_Size_2, Globals.BrushLargeButtonTxt, (ButtonLarge2.Width - StrSize.Width) / 2, 14);
                    ButtonLarge2.Refresh();
                    graphics.Dispose();
                }
            }

            // Language rows act on release, not on press; the row position plus the scroll index
            // gives the list position, e.g. row 3 at scroll index 2 selects language 4.
            if ((sender == PicSettingsLanguage1) && (SelIndex_Left == SelItemIndex_Left.Language))
            {
                // Select Language
                SelItemIndex_Language = ScrollIndex_Language;
                Update_All_Strings();
            }
            if ((sender == PicSettingsLanguage2) && (SelIndex_Left == SelItemIndex_Left.Language))
            {
                // Select Language
                SelItemIndex_Language = ScrollIndex_Language + 1;
                Update_All_Strings();
            }
            if ((sender == PicSettingsLanguage3) && (SelIndex_Left == SelItemIndex_Left.Language))
            {
                // Select Language
                SelItemIndex_Language = ScrollIndex_Language + 2;
                Update_All_Strings();
            }
            if ((sender == PicSettingsLanguage4) && (SelIndex_Left == SelItemIndex_Left.Language))
            {
                // Select Language
                SelItemIndex_Language = ScrollIndex_Language + 3;
                Update_All_Strings();
            }
            if ((sender == PicSettingsLanguage5) && (SelIndex_Left == SelItemIndex_Left.Language))
            {
                // Select Language
                SelItemIndex_Language = ScrollIndex_Language + 4;
                Update_All_Strings();
            }
            if ((sender == PicSettingsLanguage6) && (SelIndex_Left == SelItemIndex_Left.Language))
            {
                // Select Language
                SelItemIndex_Language = ScrollIndex_Language + 5;
                Update_All_Strings();
            }
            if ((sender == PicSettingsLanguage7) && (SelIndex_Left == SelItemIndex_Left.Language))
            {
                // Select Language
                SelItemIndex_Language = ScrollIndex_Language + 6;
                Update_All_Strings();
            }
        }

        /// <summary>
        /// Replaces local patient files with patients from the \Hard Disk\ folder. The source is
        /// chosen in order: a single Patients.xml, else Patient_*.xml in the Patients subfolder,
        /// else Patients_*.xml in the root. Each converted patient is written to its own
        /// Patient_&lt;id&gt;.xml in Globals.PatientsDir.
        /// </summary>
        public void Import_Normal_Patients()
        {
            Boolean CompactFlashImport = false;
            string PatientFilesPath = "";
            string PatientFileNameFilter1 = "";
            string PatientsXmlFile = "";

            // Local patient files are deleted only when the \Hard Disk\ folder exists, so without
            // it the local patients remain.
            if (Directory.Exists("\\Hard Disk\\") && Directory.Exists(Globals.PatientsDir))
            {
                foreach (string TempFile in Directory.GetFiles(Globals.PatientsDir))
                {
                    File.Delete(TempFile);
                }
            }

            ImportProgress.Value = 1;
            if (!Directory.Exists(Globals.PatientsDir))
            {
                Directory.CreateDirectory(Globals.PatientsDir);
            }

            ImportProgress.Value = 2;
            // The checks form one else-if chain: when the Patients subfolder exists but holds no
            // Patient_*.xml files, the root is not searched.
            if (File.Exists(@"\Hard Disk\Patients.xml"))
            {
                PatientsXmlFile = @"\Hard Disk\Patients.xml";
            }
            else if (Directory.Exists(@"\Hard Disk\Patients\"))
            {
                if (Directory.GetFiles(@"\Hard Disk\Patients\", "Patient_*.xml").Length > 0)
                {
                    CompactFlashImport = true;
                    PatientFilesPath = @"\Hard Disk\Patients\";
                    PatientFileNameFilter1 = "Patient_*.xml";
                }
            }
            else if (Directory.Exists("\\Hard Disk\\"))
            {
                if (Directory.GetFiles(@"\Hard Disk\", "Patients_*.xml").Length > 0)
                {
                    CompactFlashImport = true;
                    PatientFilesPath = @"\Hard Disk\";
                    PatientFileNameFilter1 = "Patients_*.xml";
                }
            }

            ImportProgress.Value = 3;
            // The id and row counters start at 0 on every import, and output files are named
            // Patient_<id>.xml.
            int id = 0;
            int TreatmentID = 0;
            int SequenceID = 0;
            int PictureID = 0;
            // Patients.xml is converted only when GetPatientsVersion reports version 1; any other
            // version of that file imports nothing.
            if (PatientsXmlFile != "")
            {
                if (GetPatientsVersion(PatientsXmlFile) == 1)
                {
                    try
                    {
                        Shockmaster.Datafiles.Patients_V1 OldData = new Shockmaster.Datafiles.Patients_V1();
                        Shockmaster.Datafiles.Patients NewData = new Shockmaster.Datafiles.Patients();
                        OldData.ReadXml(PatientsXmlFile);

                        foreach (Shockmaster.Datafiles.Patients_V1.PatientRow Patient in OldData.Patient)
                        {
                            // Each old patient becomes the only patient in NewData, so
                            // NewData.Patient[0] is that patient; the new row takes the running
                            // id, and fields with no old source are left empty.
                            NewData.Patient.AddPatientRow(Patient.Name, "", Patient.BirthDay, Patient.Tel, Patient.Address, "", "", "", "", Patient.Remarks, "", 4).ID = id;
                            for (int i = 0; i < OldData.Patient.FindByID(Patient.ID).GetTreadmentRows().Length; i++)
                            {
                                Datafiles.Patients_V1.TreadmentRow Treatment = OldData.Patient.FindByID(Patient.ID).GetTreadmentRows()[i];

                                // Each old treatment gets one sequence named Seq. 1 with
                                // applicator 0, finished true and the old pressure, shock count
                                // and frequency; the new treatment is found again by position i,
                                // matching the order in which the rows were just added.
                                NewData.Treatment.AddTreatmentRow(NewData.Patient[0], Treatment.Name, Treatment.Date, "", Treatment.Vas, false).ID = TreatmentID;
                                NewData.Sequence.AddSequenceRow(NewData.Patient[0].GetTreatmentRows()[i], "Seq. 1", 0, Treatment.Bar, Treatment.Shocks, Treatment.Freq, true).ID = SequenceID;

                                SequenceID = SequenceID + 1;
                                TreatmentID = TreatmentID + 1;
                            }

                            // After writing, the dataset is cleared for the next patient, while
                            // TreatmentID and SequenceID keep counting, so their values stay
                            // unique across every file of this import.
                            NewData.AcceptChanges();
                            NewData.WriteXml(Globals.PatientsDir + "Patient_" + id + ".xml");
                            NewData.Clear();
                            NewData.AcceptChanges();

                            id++;
                        }
                    }
                    catch
                    {
                        ImportFailed = true;
                    }
                }
            }
            else if (CompactFlashImport)
            {
                // Each file is routed by its detected version; a file matching no case, such as -1
                // or 1, is skipped without setting ImportFailed.
                foreach (string File_Name in Directory.GetFiles(PatientFilesPath, PatientFileNameFilter1))
                {
                    switch (GetPatientsVersion(File_Name))
                    {

                        // Version 2 is converted the same way as version 1, through
                        // GetTreatmentRows instead of GetTreadmentRows.
                        case 2:
                            try
                            {
                                Shockmaster.Datafiles.Patients_V2 OldData = new Shockmaster.Datafiles.Patients_V2();
                                Shockmaster.Datafiles.Patients NewData = new Shockmaster.Datafiles.Patients();
                                OldData.ReadXml(File_Name);

                                foreach (Shockmaster.Datafiles.Patients_V2.PatientRow Patient in OldData.Patient)
                                {
                                    NewData.Patient.AddPatientRow(Patient.Name, "", Patient.BirthDay, Patient.Tel, Patient.Address, "", "", "", "", Patient.Remarks, "", 4).ID = id;

                                    for (int i = 0; i < OldData.Patient.FindByID(Patient.ID).GetTreatmentRows().Length; i++)
                                    {
                                        Datafiles.Patients_V2.TreatmentRow Treatment = OldData.Patient.FindByID(Patient.ID).GetTreatmentRows()[i];

                                        NewData.Treatment.AddTreatmentRow(NewData.Patient[0], Treatment.Name, Treatment.Date, "", Treatment.Vas, false).ID = TreatmentID;
                                        NewData.Sequence.AddSequenceRow(NewData.Patient[0].GetTreatmentRows()[i], "Seq. 1", 0, Treatment.Bar, Treatment.Shocks, Treatment.Freq, true).ID = SequenceID;

                                        SequenceID = SequenceID + 1;
                                        TreatmentID = TreatmentID + 1;

                                    }

                                    NewData.AcceptChanges();
                                    NewData.WriteXml(Globals.PatientsDir + "Patient_" + id + ".xml");
                                    NewData.Clear();
                                    NewData.AcceptChanges();

                                    id++;
                                }
                            }
                            catch
                            {
                                ImportFailed = true;
                            }
                            break;
                        // Version 3 keeps all address fields and every sequence with its pictures;
                        // PictureID also runs across the whole import, and each picture row is
                        // attached to the sequence just added, found by SequenceID.
                        case 3:
                            try
                            {
                                Shockmaster.Datafiles.Patients_V3 OldData = new Shockmaster.Datafiles.Patients_V3();
                                Shockmaster.Datafiles.Patients NewData = new Shockmaster.Datafiles.Patients();
                                OldData.ReadXml(File_Name);

                                foreach (Shockmaster.Datafiles.Patients_V3.PatientRow Patient in OldData.Patient)
                                {
                                    NewData.Patient.AddPatientRow(Patient.First_Name, Patient.Last_Name, Patient.BirthDay, Patient.Tel, Patient.Street, Patient.Number, Patient.Town, Patient.Postcode, Patient.Country, Patient.Remarks, Patient.Other, 4).ID = id;
                                    for (int i = 0; i < OldData.Patient.FindByID(Patient.ID).GetTreatmentRows().Length; i++)
                                    {
                                        Datafiles.Patients_V3.TreatmentRow Treatment = OldData.Patient.FindByID(Patient.ID).GetTreatmentRows()[i];

                                        NewData.Treatment.AddTreatmentRow(NewData.Patient[0], Treatment.Name, Treatment.Date, Treatment.MusclePicPath, Treatment.Vas, Treatment.Free_Mode).ID = TreatmentID;

                                        for (int y = 0; y < OldData.Patient.FindByID(Patient.ID).GetTreatmentRows()[i].GetSequenceRows().Length; y++)
                                        {
                                            Datafiles.Patients_V3.SequenceRow Sequence = OldData.Patient.FindByID(Patient.ID).GetTreatmentRows()[i].GetSequenceRows()[y];

                                            NewData.Sequence.AddSequenceRow(NewData.Patient[0].GetTreatmentRows()[i], Sequence.Name, Sequence.Applicator, Sequence.Pressure, Sequence.Shocks, Sequence.Frequency, Sequence.Finished).ID = SequenceID;
                                            for (int x = 0; x < OldData.Patient.FindByID(Patient.ID).GetTreatmentRows()[i].GetSequenceRows()[y].GetTreatmentPicRows().Length; x++)
                                            {
                                                NewData.TreatmentPic.AddTreatmentPicRow(PictureID, NewData.Sequence.FindByID(SequenceID), Sequence.GetTreatmentPicRows()[x].TreatmentPicPath);
                                                PictureID = PictureID + 1;
                                            }
                                            SequenceID = SequenceID + 1;

                                        }

                                        TreatmentID = TreatmentID + 1;
                                    }

                                    NewData.AcceptChanges();
                                    NewData.WriteXml(Globals.PatientsDir + "Patient_" + id + ".xml");
                                    NewData.Clear();
                                    NewData.AcceptChanges();

                                    id++;
                                }
                            }
                            catch
                            {
                                ImportFailed = true;
                            }
                            break;
                        case 4:
                            try
                            {
                                // The file name is taken by removing the prefix of the folder it
                                // was listed from.
                                string FileName = File_Name.Substring(PatientFilesPath.Length);
                                // Copy is called without overwrite, so it fails when the target
                                // name already exists. The catch below marks the import failed.
                                File.Copy(File_Name, Globals.PatientsDir + FileName);
                            }
                            catch
                            {
                                ImportFailed = true;
                            }
                            break;
                    }
                }
                // ImportProgress reaches 4 only on this branch; with Patients.xml or no source it
                // stays at 3.
                ImportProgress.Value = 4;
            }
        }

        /// <summary>
        /// Replaces the local archive with archived patient files from \Hard Disk\Patients\Archive.
        /// Unlike Import_Normal_Patients it has a single source, handles versions 3 and 4 only, and
        /// starts its ids and counters again at 0.
        /// </summary>
        public void Import_Archived_Patients()
        {

            string PatientFilesPath = "";
            string PatientFileNameFilter = "";
            // This clears the local archive folder, which the branches below fill again.
            if (Directory.Exists("\\Hard Disk\\") && Directory.Exists(Globals.PatientsArchiveDir))
            {
                foreach (string TempFile in Directory.GetFiles(Globals.PatientsArchiveDir))
                {
                    File.Delete(TempFile);
                }
            }

            ImportProgress.Value = 1;
            if (!Directory.Exists(Globals.PatientsArchiveDir))
            {
                Directory.CreateDirectory(Globals.PatientsArchiveDir);
            }

            ImportProgress.Value = 2;

            // Without that folder or without matching files the path stays empty and nothing is
            // imported, leaving the local archive folder empty if it was cleared above.
            if (Directory.Exists(@"\Hard Disk\Patients\Archive\") && Directory.GetFiles(@"\Hard Disk\Patients\Archive\", "Patient_*.xml").Length > 0)
            {
                PatientFilesPath = @"\Hard Disk\Patients\Archive\";
                PatientFileNameFilter = "Patient_*.xml";
            }

            ImportProgress.Value = 3;
            int id = 0;
            int TreatmentID = 0;
            int SequenceID = 0;
            int PictureID = 0;
            if (PatientFilesPath != "")
            {
                foreach (string File_Name in Directory.GetFiles(PatientFilesPath, PatientFileNameFilter))
                {
                    switch (GetPatientsVersion(File_Name))
                    {
                        case 3:
                            try
                            {
                                Shockmaster.Datafiles.Patients_V3 OldData = new Shockmaster.Datafiles.Patients_V3();
                                Shockmaster.Datafiles.Patients NewData = new Shockmaster.Datafiles.Patients();
                                OldData.ReadXml(File_Name);

                                foreach (Shockmaster.Datafiles.Patients_V3.PatientRow Patient in OldData.Patient)
                                {
                                    NewData.Patient.AddPatientRow(Patient.First_Name, Patient.Last_Name, Patient.BirthDay, Patient.Tel, Patient.Street, Patient.Number, Patient.Town, Patient.Postcode, Patient.Country, Patient.Remarks, Patient.Other, 4).ID = id;
                                    for (int i = 0; i < OldData.Patient.FindByID(Patient.ID).GetTreatmentRows().Length; i++)
                                    {
                                        Datafiles.Patients_V3.TreatmentRow Treatment = OldData.Patient.FindByID(Patient.ID).GetTreatmentRows()[i];

                                        NewData.Treatment.AddTreatmentRow(NewData.Patient[0], Treatment.Name, Treatment.Date, Treatment.MusclePicPath, Treatment.Vas, Treatment.Free_Mode).ID = TreatmentID;

                                        for (int y = 0; y < OldData.Patient.FindByID(Patient.ID).GetTreatmentRows()[i].GetSequenceRows().Length; y++)
                                        {
                                            Datafiles.Patients_V3.SequenceRow Sequence = OldData.Patient.FindByID(Patient.ID).GetTreatmentRows()[i].GetSequenceRows()[y];

                                            NewData.Sequence.AddSequenceRow(NewData.Patient[0].GetTreatmentRows()[i], Sequence.Name, Sequence.Applicator, Sequence.Pressure, Sequence.Shocks, Sequence.Frequency, Sequence.Finished).ID = SequenceID;
                                            for (int x = 0; x < OldData.Patient.FindByID(Patient.ID).GetTreatmentRows()[i].GetSequenceRows()[y].GetTreatmentPicRows().Length; x++)
                                            {
                                                NewData.TreatmentPic.AddTreatmentPicRow(PictureID, NewData.Sequence.FindByID(SequenceID), Sequence.GetTreatmentPicRows()[x].TreatmentPicPath);
                                                PictureID = PictureID + 1;
                                            }
                                            SequenceID = SequenceID + 1;

                                        }

                                        TreatmentID = TreatmentID + 1;
                                    }

                                    NewData.AcceptChanges();
                                    // Converted archive patients are written into
                                    // Globals.PatientsArchiveDir with the same Patient_<id>.xml
                                    // naming.
                                    NewData.WriteXml(Globals.PatientsArchiveDir + "Patient_" + id + ".xml");
                                    NewData.Clear();
                                    NewData.AcceptChanges();

                                    id++;
                                }
                            }
                            catch
                            {
                                ImportFailed = true;
                            }
                            break;
                        case 4:
                            try
                            {
                                // Version 4 files are copied unconverted; the name kept is the
                                // path after \Hard Disk\Patients\, e.g. \Hard
                                // Disk\Patients\Archive\Patient_3.xml gives Archive\Patient_3.xml
                                // appended to Globals.PatientsDir. Copy without overwrite fails on
                                // an existing target, which marks the import failed.
                                string FileName = File_Name.Substring(@"\Hard Disk\Patients\".Length);
                                File.Copy(File_Name, Globals.PatientsDir + FileName);
                            }
                            catch
                            {
                                ImportFailed = true;
                            }
                            break;
                    }
                }
                ImportProgress.Value = 4;
            }
        }

        /// <summary>
        /// Detects the patient file format by searching the whole text for tags: any FileVersion
        /// tag means 4; otherwise, with a Patient tag, a Country tag means 3, a Treadment tag means
        /// 1 and neither means 2; without a Patient tag it returns -1. The order matters, e.g. a
        /// file with both Country and Treadment counts as 3.
        /// </summary>
        public int GetPatientsVersion(string XMLFile)
        {
            StreamReader SR = new StreamReader(XMLFile);
            string Data = SR.ReadToEnd();
            SR.Close();

            if ((Data.IndexOf("<FileVersion>") >= 0) || (Data.IndexOf("<FileVersion />") >= 0))
            {
                return 4;
            }
            else if (Data.IndexOf("<Patient>") >= 0)
            {
                if ((Data.IndexOf("<Country>") >= 0 || Data.IndexOf("<Country />") >= 0))
                {
                    return 3;
                }
                if (Data.IndexOf("<Treadment>") >= 0 || Data.IndexOf("<Treadment />") >= 0)
                {
                    return 1;
                }
                return 2;

            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Repeats Scroll_List while a slider end is held: the first tick comes after 500 ms, then
        /// the interval drops to 100 ms, so scrolling runs at ten rows a second until Mouse_Up sets
        /// 500 back.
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
        /// Dragging with any mouse button down over ScrollButton, or over SliderRight between y 58
        /// and 308, moves the scroll button; it is ignored while an arrow end is held.
        /// </summary>
        private void Mouse_Move(object sender, MouseEventArgs e)
        {
            if ((sender == ScrollButton) && (!Scroll_Up) && (!Scroll_Down))
            {
                if (e.Button != MouseButtons.None)
                {
                    Move_Slider_Button();
                }
            }

            if ((sender == SliderRight) && (e.Y > 58) && (e.Y < 308) && (!Scroll_Up) && (!Scroll_Down))
            {
                if (e.Button != MouseButtons.None)
                {
                    Move_Slider_Button();
                }
            }
        }

        /// <summary>
        /// One-shot redraw: the timer disables itself first, then redraws the Info page or a
        /// counter page so changed counters show; other pages are left alone. The timer is public,
        /// and each run happens once until it is enabled again.
        /// </summary>
        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            RefreshTimer.Enabled = false;

            if (SelIndex_Left == FormSettings.SelItemIndex_Left.Info)
            {
                DrawInfoList();
            }

            if (SelIndex_Left == FormSettings.SelItemIndex_Left.HpCounterBlack)
            {
                DrawHandpieceBlackList();
            }

            if (SelIndex_Left == FormSettings.SelItemIndex_Left.HpCounterYellow)
            {
                DrawHandpieceYellowList();
            }

            if (SelIndex_Left == FormSettings.SelItemIndex_Left.HpCounterVactor)
            {
                DrawVactorList();
            }
        }
    }
}
