/*
 * Loads every image the user interface draws from disk once, into public static fields of one
 * shared class, and substitutes a one-pixel placeholder for any file that cannot be opened. The
 * field initializers call the two loaders in the order they appear, before any field of the class
 * is first used, so the whole set of images is read in one pass. Any failed load sets a shared
 * flag instead of throwing, so startup continues with whatever images could be read. Every caller
 * receives the same Bitmap instances, so none of them should dispose or draw onto these images.
 */
using System;
using System.Drawing;

/*
 * Class:       Bitmaps
 * Description: Contains methods to load images from disc.
 *              Contains public fields that can be used to display images
 *              on the screen.
 */
namespace Shockmaster
{
    /// <summary>
    /// Static field initializers run in the order they are written, so BitmapLoadfailed is set to
    /// false before any loader below can set it to true; moving that declaration below the image
    /// fields would let its initializer wipe out an earlier failure. Nothing in this class clears
    /// the flag again, so once one image fails it stays true.
    /// </summary>
    public static class Bitmaps
    {
        #region Load Images
        //
        // Load a single image.
        //
        // If the image is not located in the bitmaps directory
        // <Sub-Directory> it will return a dummy bitmap.
        //
        public static bool BitmapLoadfailed = false;
        /// <summary>
        /// With DataFile true, Path is used exactly as given; with DataFile false, it is appended
        /// directly to Globals.BitmapsDir with no separator added. For example,
        /// "Pics_Treatment\\Press_Up.jpg" only resolves if BitmapsDir ends with a directory
        /// separator.
        /// </summary>
        public static Bitmap LoadPictureFromDisk(string Path, bool DataFile)
        {
          Bitmap bitmap;
          // Evaluating Globals.BitmapsDir and constructing the Bitmap both happen inside the try,
          // so a bad path, a missing file or an unreadable format all end in the fallback and
          // never escape from a field initializer.
          try
          {
            if (DataFile)
               bitmap = new Bitmap(Path);
            else bitmap = new Bitmap(Globals.BitmapsDir + Path);
          }
          catch (Exception)
          {
            // A 1x1 bitmap stands in for the missing image so that drawing code never receives
            // null; callers can only tell it apart by its size or by checking BitmapLoadfailed.
            bitmap = new Bitmap(1,1);
            BitmapLoadfailed = true;
          }
          // A successfully loaded Bitmap keeps its source file open for as long as the object
          // lives, which is normally the whole run here, so the image files cannot be replaced
          // while the program is running.
          return bitmap;
        }

        //
        // Load Bitmap array from disc.
        //
        private static Bitmap[] LoadPictureArrayFromDisk(string Path, int Number_of_bitmaps, bool bmp)
        {
          // Path is a file-name prefix, not a full name; each element gets the index and an
          // extension appended. A count of zero returns an empty array. A negative count throws on
          // this line, outside the try.
          Bitmap[] Bitmaps = new Bitmap[Number_of_bitmaps];
          for(int i=0;i<Number_of_bitmaps;i++)
          {
            // Each index is caught separately, so one missing frame leaves the other frames loaded
            // and only its own slot is replaced by a placeholder.
            try
            {
              // The flag picks the extension for the whole array. For example, prefix
              // "Pics_Treatment\\App_" with 8 and true reads App_0.bmp through App_7.bmp, while
              // false would read .jpg files.
              if (bmp)
                 Bitmaps[i] = new Bitmap(Globals.BitmapsDir + Path + i.ToString()+".bmp");
              else Bitmaps[i] = new Bitmap(Globals.BitmapsDir + Path + i.ToString()+".jpg");
            }
            catch (Exception)
            {
              Bitmaps[i] = new Bitmap(1,1);
              BitmapLoadfailed = true;
            }
          }
          // The array always has exactly Number_of_bitmaps elements and none of them is null,
          // whatever failed.
          return Bitmaps;
        }
        #endregion
        #region Available Bitmaps
        /// <summary>
        /// The relative paths below are all read under Globals.BitmapsDir, one subfolder per
        /// screen, and the file names are written out exactly as they must exist on disk.
        /// </summary>
        public static Bitmap Template_Treatment = LoadPictureFromDisk("Pics_Treatment\\Template_Treatment.jpg", false);
        public static Bitmap Press_Down = LoadPictureFromDisk("Pics_Treatment\\Press_Down.jpg", false);
        public static Bitmap Press_Up = LoadPictureFromDisk("Pics_Treatment\\Press_Up.jpg", false);
        public static Bitmap Shocks_Down = LoadPictureFromDisk("Pics_Treatment\\Shocks_Down.jpg", false);
        public static Bitmap Shocks_Up = LoadPictureFromDisk("Pics_Treatment\\Shocks_Up.jpg", false);
        public static Bitmap Hz_Down = LoadPictureFromDisk("Pics_Treatment\\Hz_Down.jpg", false);
        public static Bitmap Hz_Up = LoadPictureFromDisk("Pics_Treatment\\Hz_Up.jpg", false);
        public static Bitmap Reset_shocks = LoadPictureFromDisk("Pics_Treatment\\Reset_shocks.jpg", false);
        public static Bitmap Pressure_Background = LoadPictureFromDisk("Pics_Treatment\\Pressure_Background.jpg", false);
        public static Bitmap Set_Shocks_Background = LoadPictureFromDisk("Pics_Treatment\\Set_Shocks_Background.jpg", false);
        public static Bitmap Set_Shocks_Infinite = LoadPictureFromDisk("Pics_Treatment\\Set_Shocks_Infinite.jpg", false);
        public static Bitmap Freq_Background = LoadPictureFromDisk("Pics_Treatment\\Freq_Background.jpg", false);
        public static Bitmap Current_Shocks_Background = LoadPictureFromDisk("Pics_Treatment\\Current_Shocks_Background.jpg", false);
        /// <summary>
        /// Reads Leds_0.jpg through Leds_20.jpg, so valid indexes are 0 to 20; index 21 would be
        /// out of range.
        /// </summary>
        public static Bitmap[] Leds = LoadPictureArrayFromDisk("Pics_Treatment\\Leds_", 21, false);

        /// <summary>
        /// These two sequence-step images come from the same treatment folder as the images above.
        /// </summary>
        public static Bitmap Previous_Sequence = LoadPictureFromDisk("Pics_Treatment\\Previous_Sequence.jpg", false);
        public static Bitmap Next_Sequence = LoadPictureFromDisk("Pics_Treatment\\Next_Sequence.jpg", false);

        /// <summary>
        /// Templates and controls for the applicator, VAS and sequence views, all still read from
        /// the treatment folder.
        /// </summary>
        public static Bitmap Template_Applicators = LoadPictureFromDisk("Pics_Treatment\\Template_Applicators.jpg", false);
        public static Bitmap Template_Vas = LoadPictureFromDisk("Pics_Treatment\\Template_Vas.jpg", false);
        public static Bitmap Button_Vas = LoadPictureFromDisk("Pics_Treatment\\Button_Vas.jpg", false);
        public static Bitmap Button_Save = LoadPictureFromDisk("Pics_Treatment\\Button_Save.jpg", false);
        public static Bitmap Template_Sequence = LoadPictureFromDisk("Pics_Treatment\\Template_Sequence.jpg", false);
        public static Bitmap Check_Symbol = LoadPictureFromDisk("Pics_Treatment\\Check_Symbol.jpg", false);
        public static Bitmap Fade_In = LoadPictureFromDisk("Pics_Treatment\\Fade_In.jpg", false);
        /// <summary>
        /// The only loader call in this class that asks for .bmp files: it reads App_0.bmp to
        /// App_7.bmp, indexes 0 to 7.
        /// </summary>
        public static Bitmap[] Applicators = LoadPictureArrayFromDisk("Pics_Treatment\\App_", 8, true);

        /// <summary>
        /// Ten numbered buttons, 0 to 9, are kept as separate fields rather than an array, so each
        /// one is named individually by the code that draws it.
        /// </summary>
        public static Bitmap Template_BodyArea = LoadPictureFromDisk("Pics_BodyArea\\Template_BodyArea.jpg", false);
        public static Bitmap Button0 = LoadPictureFromDisk("Pics_BodyArea\\Button0.jpg", false);
        public static Bitmap Button1 = LoadPictureFromDisk("Pics_BodyArea\\Button1.jpg", false);
        public static Bitmap Button2 = LoadPictureFromDisk("Pics_BodyArea\\Button2.jpg", false);
        public static Bitmap Button3 = LoadPictureFromDisk("Pics_BodyArea\\Button3.jpg", false);
        public static Bitmap Button4 = LoadPictureFromDisk("Pics_BodyArea\\Button4.jpg", false);
        public static Bitmap Button5 = LoadPictureFromDisk("Pics_BodyArea\\Button5.jpg", false);
        public static Bitmap Button6 = LoadPictureFromDisk("Pics_BodyArea\\Button6.jpg", false);
        public static Bitmap Button7 = LoadPictureFromDisk("Pics_BodyArea\\Button7.jpg", false);
        public static Bitmap Button8 = LoadPictureFromDisk("Pics_BodyArea\\Button8.jpg", false);
        public static Bitmap Button9 = LoadPictureFromDisk("Pics_BodyArea\\Button9.jpg", false);
        public static Bitmap HideCancel = LoadPictureFromDisk("Pics_BodyArea\\HideCancel.jpg", false);

        /// <summary>
        /// Images shared by several screens; the Green and Grey pairs are separate files, not
        /// colour changes made in code.
        /// </summary>
        public static Bitmap Button_Next_Green = LoadPictureFromDisk("Pics_Common\\Button_Next_Green.jpg", false);
        public static Bitmap Button_Next_Grey = LoadPictureFromDisk("Pics_Common\\Button_Next_Grey.jpg", false);
        public static Bitmap Button_Previous_Green = LoadPictureFromDisk("Pics_Common\\Button_Previous_Green.jpg", false);
        public static Bitmap Button_Previous_Grey = LoadPictureFromDisk("Pics_Common\\Button_Previous_Grey.jpg", false);
        public static Bitmap Button_OK = LoadPictureFromDisk("Pics_Common\\Button_OK.jpg", false);
        public static Bitmap Button_Slider = LoadPictureFromDisk("Pics_Common\\Button_Slider.jpg", false);
        public static Bitmap Selection_Green = LoadPictureFromDisk("Pics_Common\\Selection_Green.jpg", false);
        public static Bitmap Selection_Grey = LoadPictureFromDisk("Pics_Common\\Selection_Grey.jpg", false);
        public static Bitmap Slider_Grey = LoadPictureFromDisk("Pics_Common\\Slider_Grey.jpg", false);
        public static Bitmap Button_LevelUp_Grey = LoadPictureFromDisk("Pics_Common\\Button_LevelUp_Grey.jpg", false);

        /// <summary>
        /// Help-screen templates come from their own subfolder.
        /// </summary>
        public static Bitmap Template_Treatment_Info = LoadPictureFromDisk("Pics_Help\\Template_Treatment_Info.jpg", false);
        public static Bitmap Template_Medical_Info = LoadPictureFromDisk("Pics_Help\\Template_Medical_Info.jpg", false);
        public static Bitmap Template_Anatomical = LoadPictureFromDisk("Pics_Help\\Template_Anatomical.jpg", false);
        public static Bitmap Template_CI = LoadPictureFromDisk("Pics_Help\\Template_CI.jpg", false);

        /// <summary>
        /// Info_Up and Info_Down read Up.jpg and Down.jpg from Pics_Info, which are different files
        /// from the Up.jpg and Down.jpg that the keyboard images below read from Pics_Keyboard.
        /// </summary>
        public static Bitmap Template_Info = LoadPictureFromDisk("Pics_Info\\Template_Info.jpg", false);
        public static Bitmap Graph = LoadPictureFromDisk("Pics_Info\\Graph.jpg", false);
        public static Bitmap Info_Up = LoadPictureFromDisk("Pics_Info\\Up.jpg", false);
        public static Bitmap Info_Down = LoadPictureFromDisk("Pics_Info\\Down.jpg", false);
        public static Bitmap OK_Cancel = LoadPictureFromDisk("Pics_Info\\OK_Cancel.jpg", false);

        /// <summary>
        /// Images for the list, search, archive and filter views.
        /// </summary>
        public static Bitmap Template_List = LoadPictureFromDisk("Pics_List\\Template_List.jpg", false);
        public static Bitmap Template_Search = LoadPictureFromDisk("Pics_List\\Template_Search.jpg", false);
        public static Bitmap Template_Archive = LoadPictureFromDisk("Pics_List\\Template_Archive.jpg", false);
        public static Bitmap Template_Filter = LoadPictureFromDisk("Pics_List\\Template_Filter.jpg", false);
        public static Bitmap Item_Selection = LoadPictureFromDisk("Pics_List\\Item_Selection.jpg", false);
        public static Bitmap Archive_Up = LoadPictureFromDisk("Pics_List\\Archive_Up.jpg", false);
        public static Bitmap Archive_Down = LoadPictureFromDisk("Pics_List\\Archive_Down.jpg", false);
        public static Bitmap HideArchive = LoadPictureFromDisk("Pics_List\\HideArchive.jpg", false);
        public static Bitmap HideFilter = LoadPictureFromDisk("Pics_List\\HideFilter.jpg", false);
        public static Bitmap HideHome = LoadPictureFromDisk("Pics_List\\HideHome.jpg", false);
        public static Bitmap Move_Right = LoadPictureFromDisk("Pics_List\\Move_Right.jpg", false);
        public static Bitmap Move_Left = LoadPictureFromDisk("Pics_List\\Move_Left.jpg", false);
        public static Bitmap Button_Disabled = LoadPictureFromDisk("Pics_List\\Button_Disabled.jpg", false);
        public static Bitmap Button_Enabled = LoadPictureFromDisk("Pics_List\\Button_Enabled.jpg", false);

        /// <summary>
        /// The field name and the file name differ here: the file on disk is Main_Template.jpg.
        /// </summary>
        public static Bitmap Template_Main = LoadPictureFromDisk("Pics_Main\\Main_Template.jpg", false);

        /// <summary>
        /// Settings images, including separate pass and fail results for import and export steps.
        /// </summary>
        public static Bitmap Template_Settings = LoadPictureFromDisk("Pics_Settings\\Template_Settings.jpg", false);
        public static Bitmap Selection_Settings = LoadPictureFromDisk("Pics_Settings\\Selection_Settings.jpg", false);
        public static Bitmap Button_Large = LoadPictureFromDisk("Pics_Settings\\Button_Large.jpg", false);
        public static Bitmap Button_Large_Pushed = LoadPictureFromDisk("Pics_Settings\\Button_Large_Pushed.jpg", false);
        public static Bitmap Button_Arrows = LoadPictureFromDisk("Pics_Settings\\Button_Arrows.jpg", false);
        public static Bitmap Button_Arrows_Left_Pushed = LoadPictureFromDisk("Pics_Settings\\Button_Arrows_Left_Pushed.jpg", false);
        public static Bitmap Button_Arrows_Right_Pushed = LoadPictureFromDisk("Pics_Settings\\Button_Arrows_Right_Pushed.jpg", false);
        public static Bitmap Import1 = LoadPictureFromDisk("Pics_Settings\\Import1.jpg", false);
        public static Bitmap Import2 = LoadPictureFromDisk("Pics_Settings\\Import2.jpg", false);
        public static Bitmap Export = LoadPictureFromDisk("Pics_Settings\\Export.jpg", false);
        public static Bitmap Pass_Import = LoadPictureFromDisk("Pics_Settings\\Pass_Import.jpg", false);
        public static Bitmap Pass_Export1 = LoadPictureFromDisk("Pics_Settings\\Pass_Export1.jpg", false);
        public static Bitmap Pass_Export2 = LoadPictureFromDisk("Pics_Settings\\Pass_Export2.jpg", false);
        public static Bitmap Fail_Import = LoadPictureFromDisk("Pics_Settings\\Fail_Import.jpg", false);
        public static Bitmap Fail_Export1 = LoadPictureFromDisk("Pics_Settings\\Fail_Export1.jpg", false);
        public static Bitmap Fail_Export2 = LoadPictureFromDisk("Pics_Settings\\Fail_Export2.jpg", false);
        public static Bitmap Settings_Slider = LoadPictureFromDisk("Pics_Settings\\Settings_Slider.jpg", false);

        /// <summary>
        /// Keyboard and data-entry images; KeyboardButton reads a file called simply Button.jpg in
        /// this folder.
        /// </summary>
        public static Bitmap PatientData1 = LoadPictureFromDisk("Pics_Keyboard\\PatientData1.jpg", false);
        public static Bitmap PatientData2 = LoadPictureFromDisk("Pics_Keyboard\\PatientData2.jpg", false);
        public static Bitmap PatientData3 = LoadPictureFromDisk("Pics_Keyboard\\PatientData3.jpg", false);
        public static Bitmap IndicationData1 = LoadPictureFromDisk("Pics_Keyboard\\IndicationData1.jpg", false);
        public static Bitmap IndicationData2 = LoadPictureFromDisk("Pics_Keyboard\\IndicationData2.jpg", false);
        public static Bitmap IndicationData3 = LoadPictureFromDisk("Pics_Keyboard\\IndicationData3.jpg", false);
        public static Bitmap Keyboard1 = LoadPictureFromDisk("Pics_Keyboard\\Keyboard1.jpg", false);
        public static Bitmap Keyboard2 = LoadPictureFromDisk("Pics_Keyboard\\Keyboard2.jpg", false);
        public static Bitmap Keyboard3 = LoadPictureFromDisk("Pics_Keyboard\\Keyboard3.jpg", false);
        public static Bitmap Keyboard4 = LoadPictureFromDisk("Pics_Keyboard\\Keyboard4.jpg", false);
        public static Bitmap Keyboard5 = LoadPictureFromDisk("Pics_Keyboard\\Keyboard5.jpg", false);
        public static Bitmap KeyboardButton = LoadPictureFromDisk("Pics_Keyboard\\Button.jpg", false);
        public static Bitmap LeftButton = LoadPictureFromDisk("Pics_Keyboard\\Left.jpg", false);
        public static Bitmap RightButton = LoadPictureFromDisk("Pics_Keyboard\\Right.jpg", false);
        public static Bitmap SpaceButton = LoadPictureFromDisk("Pics_Keyboard\\Space.jpg", false);
        public static Bitmap UpButton = LoadPictureFromDisk("Pics_Keyboard\\Up.jpg", false);
        public static Bitmap DownButton = LoadPictureFromDisk("Pics_Keyboard\\Down.jpg", false);
        public static Bitmap ReturnButton = LoadPictureFromDisk("Pics_Keyboard\\Return.jpg", false);
        public static Bitmap BackspaceButton = LoadPictureFromDisk("Pics_Keyboard\\Backspace.jpg", false);
        public static Bitmap Tab_Not_Focused = LoadPictureFromDisk("Pics_Keyboard\\Tab_Not_Focused.jpg", false);
        public static Bitmap Tab_Focused = LoadPictureFromDisk("Pics_Keyboard\\Tab_Focused.jpg", false);
        public static Bitmap Tab_New = LoadPictureFromDisk("Pics_Keyboard\\Tab_New.jpg", false);
        public static Bitmap ApplicatorField = LoadPictureFromDisk("Pics_Keyboard\\ApplicatorField.jpg", false);

        /// <summary>
        /// The remaining fields each load a template for one dialog or selection screen from its
        /// own subfolder.
        /// </summary>
        public static Bitmap Template_HelpInfo = LoadPictureFromDisk("Pics_HelpInfo\\Template_HelpInfo.jpg", false);

        /// <summary>
        /// Two dialog templates and two icons, loaded like every other image, with the same
        /// placeholder on failure.
        /// </summary>
        public static Bitmap Template_Dialog_YesNo = LoadPictureFromDisk("Pics_Dialog\\Template_Dialog_YesNo.jpg", false);
        public static Bitmap Template_Dialog_OK = LoadPictureFromDisk("Pics_Dialog\\Template_Dialog_OK.jpg", false);
        public static Bitmap Question = LoadPictureFromDisk("Pics_Dialog\\Question.jpg", false);
        public static Bitmap Exclamation = LoadPictureFromDisk("Pics_Dialog\\Exclamation.jpg", false);

        public static Bitmap Template_SelectIndication = LoadPictureFromDisk("Pics_SelectIndication\\Template_SelectIndication.jpg", false);

        /// <summary>
        /// This is the last initializer; only after it has run has every image load been attempted,
        /// so BitmapLoadfailed is final once any field of this class has been read.
        /// </summary>
        public static Bitmap Template_SelectMuscle = LoadPictureFromDisk("Pics_SelectMuscle\\Template_SelectMuscle.jpg", false);
        #endregion

    }
}
