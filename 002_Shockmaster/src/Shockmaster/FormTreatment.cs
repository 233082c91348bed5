/*
 * Runs the treatment screen: it edits the pressure, set shocks and frequency held in
 * ShockwaveModule, and shows the delivered shock count both as a number and as a 20-step LED bar.
 * It also walks the user through treatment pages (left/right side, VAS score, indication
 * sequences, free applicator sequences) whose results go into XmlData.XMLPatientTreatmentFormData.
 * Each PictureBox owns a bitmap that the Draw methods paint through Graphics.FromImage and then
 * show with Refresh. InitTreatmentForm must run after construction and before any input.
 * Mouse_Down hit-tests the sender and coordinates and changes state; Mouse_Up ends press-and-hold
 * editing and, for the sequence arrows, calls SwitchSequence, which rebuilds the pages from
 * Current_Seq_Type and Current_Seq_Number. UpdateParameters is the repeated refresh that keeps
 * limits, the LED bar, the forced-zero window and fade-in in step with the module.
 */
#region Using directives

using System;
using System.Threading;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

#endregion

namespace Shockmaster
{
    public partial class FormTreatment : Form
    {
	//Changed picture-indicatiors; they will not appear anymore on the treatment template
        const int PicIconWidth = 10;		//total width of one picture icon
        const int PicIconHeight = 10;		//total height of one picture icon
        /// <summary>
        /// These constants place the picture indicator squares in DrawSequencePicture; a square
        /// starts every PicIconWidth + PicIconSpace = 35 pixels.
        /// </summary>
        const int PicIconSpace = 25;	    	//the space between 2 icon boxes. NOTE: Should always be higher than width
        const int PicIconCenter = 204;    	//where the y center is of the picture icon
        const int PicIconYPos = 310;      	//the vertical position of the picture icon
	
	/// <summary>
	/// Button_Vas.Left is clamped to the range 61..300, and Calculate_Vas maps that range linearly
	/// onto a score from 0 to 10.
	/// </summary>
	const int Vas_Button_X_Min = 61;	//the minimum horizontal position of the Vas button	
	const int Vas_Button_X_Max = 300;	//the maximum horizontal position of the Vas button
		
	/// <summary>
	/// Both SwitchSequence and DrawSequencePicture centre their titles on this x position by
	/// subtracting half the measured text width.
	/// </summary>
	const int SequenceTitleCenter = 222;	//The horizontal center of the sequence title

	/// <summary>
	/// Set by InitTreatmentForm; until then it is null, so any handler that reaches FormMain needs
	/// InitTreatmentForm to have run first.
	/// </summary>
	FormMain FormMain;

	//Held down buttons
	enum Change_Parameter		{Pressure, Shocks, Frequency, None}
	/// <summary>
	/// These record which arrow is held down. Mouse_Down sets them, each HoldDownTimer tick applies
	/// one step through ChangeParameter, and Mouse_Up returns both to None, which makes
	/// ChangeParameter do nothing.
	/// </summary>
	enum Change_Up_Down		{Up, Down, None}

        /// <summary>
        /// Starts as None, so a press that hits no arrow region makes the ChangeParameter call in
        /// Mouse_Down a no-op.
        /// </summary>
        private Change_Parameter CurrentChangeParameter = Change_Parameter.None;
	private Change_Up_Down CurrentChangeUpdown = Change_Up_Down.None;

	/// <summary>
	/// Counts hold-down ticks so HoldDownTimer_Tick can speed up repeating. Mouse_Up resets it to
	/// zero.
	/// </summary>
	private int TimerTickCounter;

	//Progress Leds
	private byte CurrentLedsToDisplay;
	/// <summary>
	/// The LED count drawn last time. UpdateParameters redraws the LED bitmap only when the new
	/// count differs from it.
	/// </summary>
	private byte previousLedsToDisplay;

	//Treatment Template
	private int previousFrequency;
	/// <summary>
	/// Index of the picture shown for the current sequence. It lies between 0 and
	/// NrOfTreatmentPictures - 1, goes back to 0 on every switch into Seq_n, and wraps when the
	/// picture is clicked.
	/// </summary>
	private int CurrentTreatmentPicture;
	private int NrOfTreatmentPictures;
	/// <summary>
	/// Applicator number from 1 to 7. It chooses the name string and the selection image, and in
	/// UpdateParameters the value 7 selects the Vactor frequency limit while stopped with a patient
	/// or indication chosen.
	/// </summary>
	private int CurrentApplicator;
	
	//Force shocks to zero
	public bool ForceZero;
	/// <summary>
	/// While ForceZero is set the current-shocks display reads "0" and the LED bar is empty. Each
	/// UpdateParameters call increments this counter, and on reaching 5 both are cleared.
	/// </summary>
	public byte ForceZeroTimeOutCounter;
	
	//Sequences
	public enum SequenceType
	{
		/// <summary>
		/// Each value is one page of the sequence panel. None hides the panel, Side is the
		/// left/right choice, Vas is the score slider, Seq_n steps through an indication's
		/// sequences, and Applicators is free sequences where the user picks the applicator.
		/// </summary>
		None         = 0,
		Side         = 1,
		Vas          = 2,
		Seq_n        = 3,
		Applicators  = 4,
	}
	
	public enum Side
	{
		/// <summary>
		/// Current_Side starts as left, and Initialise_Sequences sets it back to left.
		/// </summary>
		left = 1,
		Right = 2,
	}
	        
	/// <summary>
	/// Holds the confirmation dialogs shown from Mouse_Down and Mouse_Up. Each instance is disposed
	/// straight after ShowDialog returns.
	/// </summary>
	DialogBox NewDialogBox;
	
	/// <summary>
	/// Vas_Moved becomes true on the first drag of the slider. Vas_Valid is latched when the user
	/// leaves or saves the VAS page after moving it, and from then on Move_Vas_Button ignores
	/// input, which freezes the stored score.
	/// </summary>
	private bool Vas_Moved;
	private bool Vas_Valid;

	/// <summary>
	/// Chooses the data source: true reads sequences from XMLTempIndication, false from
	/// XMLMergedIndications.
	/// </summary>
	public bool TempIndication;
	
	/// <summary>
	/// Once the side is confirmed by Next or Save, the side suffix has been added to the treatment
	/// name, and further clicks on the left/right picture are ignored because Mouse_Down checks
	/// this flag.
	/// </summary>
	private bool Side_Selected;	
	
	/// <summary>
	/// ConvertIndicationToTreatment computes these. MaxTreatmentID stays the ID of the treatment
	/// row made for this session, and every later FindByID(MaxTreatmentID) relies on that row.
	/// MaxSeqID and MaxPicID end up as the next free IDs.
	/// </summary>
	public int MaxTreatmentID;
	public int MaxSeqID;
	public int MaxPicID;
	
	/// <summary>
	/// Set by UpdateParameters whenever a treatment is running. GetUpdatedParameters writes the
	/// sequence only when it is set and then clears it, so a sequence is recorded only after at
	/// least one run.
	/// </summary>
	private bool SequenceStarted;
	
	//Fade in
	private int FadeInTargetValue;
	
	/// <summary>
	/// Together these select the page and sequence that SwitchSequence shows. Current_Seq_Number
	/// indexes into the treatment's or indication's sequence rows.
	/// </summary>
	public SequenceType Current_Seq_Type = SequenceType.None;
        private Side Current_Side = Side.left;
	private int Current_Seq_Number;
	private int NrOfSequences;
	
        /// <summary>
        /// The constructor only builds the controls and their blank bitmaps. The images are painted
        /// later by DrawFormElements.
        /// </summary>
        public FormTreatment()
        {
	    InitializeComponent();
	
	    // Every PictureBox gets its own blank bitmap the size of the control, because all drawing
	    // goes through Graphics.FromImage on these images; they must exist before DrawFormElements
	    // runs.
	    TreatmentTemplate.Image = new Bitmap(TreatmentTemplate.Width, TreatmentTemplate.Height);
	    ProgressLeds.Image = new Bitmap(ProgressLeds.Width, ProgressLeds.Height);

	    Fade_In.Image = new Bitmap(Fade_In.Width, Fade_In.Height);
	    	        	    
	    Bar_Down.Image = new Bitmap(Bar_Down.Width, Bar_Down.Height);
            Shocks_Down.Image = new Bitmap(Shocks_Down.Width, Shocks_Down.Height);
            Hz_Down.Image = new Bitmap(Hz_Down.Width, Hz_Down.Height);
	    Bar_Up.Image = new Bitmap(Bar_Up.Width, Bar_Up.Height);
            Shocks_Up.Image = new Bitmap(Shocks_Up.Width, Shocks_Up.Height);
            Hz_Up.Image = new Bitmap(Hz_Up.Width, Hz_Up.Height);
            Reset_shocks.Image = new Bitmap(Reset_shocks.Width, Reset_shocks.Height);

	    PressureBackground.Image = new Bitmap(PressureBackground.Width, PressureBackground.Height);
	    SetShocksBackground.Image = new Bitmap(SetShocksBackground.Width, SetShocksBackground.Height);	        
	    FrequencyBackground.Image = new Bitmap(FrequencyBackground.Width, FrequencyBackground.Height);	    
	    CurrentShocksBackground.Image = new Bitmap(CurrentShocksBackground.Width, CurrentShocksBackground.Height);
	    	        	    
	    Seq_Prev.Image = new Bitmap(Seq_Prev.Width, Seq_Prev.Height);
	    Seq_Next.Image = new Bitmap(Seq_Next.Width, Seq_Next.Height);
	    Seq_Finished.Image = new Bitmap(Seq_Finished.Width, Seq_Finished.Height);
	    	    
	    Template_Applicators.Image = new Bitmap(Template_Applicators.Width, Template_Applicators.Height);
	    Template_Left_Right.Image = new Bitmap(Template_Left_Right.Width, Template_Left_Right.Height);
	    Template_Vas.Image = new Bitmap(Template_Vas.Width, Template_Vas.Height);
	    Button_Vas.Image = new Bitmap(Button_Vas.Width, Button_Vas.Height);	    
	    Template_Sequence.Image = new Bitmap(Template_Sequence.Width, Template_Sequence.Height);
	    
	    App_Selection.Image = new Bitmap(App_Selection.Width, App_Selection.Height);
	    	    
	    Comment.Image = new Bitmap(Comment.Width, Comment.Height);
	    SaveButton.Image = new Bitmap(SaveButton.Width, SaveButton.Height);
	    
	    //Initialise the Vas button posotion
	    Button_Vas.Location = new Point(180, 127);	    
	    Calculate_Vas();
        }

        /// <summary>
        /// Call once after construction. It stores the main form, sets the fade-in speed and paints
        /// all static artwork.
        /// </summary>
        public void InitTreatmentForm(FormMain FormMain)
        {
	    this.FormMain = FormMain;
	    
	    //Determine the right interval for the fade-in function in respect to the speed that was chosen
	    this.FormMain.FormTreatment.FadeInTimer.Interval = Convert.ToInt32(1.0/XmlData.XMLParameters.Params[0].FadeInSpeed * 10000);
	    
	    //Draw all elements that will not change during execution of the program
	    DrawFormElements();
        }

        /// <summary>
        /// Paints the fixed images into each control's bitmap. One Graphics variable is reused, and
        /// the previous object is disposed before the next FromImage call.
        /// </summary>
        public void DrawFormElements()
        {	  
	    Graphics graphics = Graphics.FromImage(ProgressLeds.Image);
	    // LED image 0 is the empty bar. UpdateParameters later swaps in image N for N lit LEDs.
	    graphics.DrawImage(Bitmaps.Leds[0], 0, 0);
	    
	    //Draw the fade-in button	    
	    graphics.Dispose();
	    graphics = Graphics.FromImage(Fade_In.Image);
	    graphics.DrawImage(Bitmaps.Fade_In, 0, 0);
	    
	    //Draw the Pressure buttons
	    graphics.Dispose();
	    graphics = Graphics.FromImage(Bar_Down.Image);
	    graphics.DrawImage(Bitmaps.Press_Down, 0, 0);
	    graphics.Dispose();
	    graphics = Graphics.FromImage(Shocks_Down.Image);
	    graphics.DrawImage(Bitmaps.Shocks_Down, 0, 0);
	    graphics.Dispose();
	    graphics = Graphics.FromImage(Hz_Down.Image);
	    graphics.DrawImage(Bitmaps.Hz_Down, 0, 0);
	    graphics.Dispose();
	    graphics = Graphics.FromImage(Bar_Up.Image);
	    graphics.DrawImage(Bitmaps.Press_Up, 0, 0);
	    graphics.Dispose();
	    graphics = Graphics.FromImage(Shocks_Up.Image);
	    graphics.DrawImage(Bitmaps.Shocks_Up, 0, 0);
	    graphics.Dispose();
	    graphics = Graphics.FromImage(Hz_Up.Image);
	    graphics.DrawImage(Bitmaps.Hz_Up, 0, 0);	        	    
	    graphics.Dispose();
	    graphics = Graphics.FromImage(Reset_shocks.Image);
	    graphics.DrawImage(Bitmaps.Reset_shocks, 0, 0);
	    
	    graphics.Dispose();
	    graphics = Graphics.FromImage(TreatmentTemplate.Image);
	    graphics.DrawImage(Bitmaps.Template_Treatment,0,0);

	    graphics.Dispose();
	    graphics = Graphics.FromImage(Seq_Prev.Image);
	    graphics.DrawImage(Bitmaps.Previous_Sequence, 0, 0);
	    
	    graphics.Dispose();
	    graphics = Graphics.FromImage(Seq_Next.Image);
	    graphics.DrawImage(Bitmaps.Next_Sequence, 0, 0);
	    
	    graphics.Dispose();
	    graphics = Graphics.FromImage(Seq_Finished.Image);
	    graphics.DrawImage(Bitmaps.Check_Symbol, 0, 0);
	    
	    
	    //The applicator template
	    graphics.Dispose();
	    graphics = Graphics.FromImage(Template_Applicators.Image);

	    //Draw the template for the applicators
	    graphics.DrawImage(Bitmaps.Template_Applicators,0,0);
	    
	    //On the applicator border in grey: write the names of all 7 applicators
	    graphics.DrawString(XmlData.XMLSelectedStringRow.Applicator1, Globals.Font_Size_1, Globals.BrushListGreyTxt, 72, 16);
	    graphics.DrawString(XmlData.XMLSelectedStringRow.Applicator3, Globals.Font_Size_1, Globals.BrushListGreyTxt, 70, 93);
	    graphics.DrawString(XmlData.XMLSelectedStringRow.Applicator5, Globals.Font_Size_1, Globals.BrushListGreyTxt, 68, 170);
	    graphics.DrawString(XmlData.XMLSelectedStringRow.Applicator7, Globals.Font_Size_1, Globals.BrushListGreyTxt, 72, 246);	
	    graphics.DrawString(XmlData.XMLSelectedStringRow.Applicator2, Globals.Font_Size_1, Globals.BrushListGreyTxt, 275, 15);
	    graphics.DrawString(XmlData.XMLSelectedStringRow.Applicator4, Globals.Font_Size_1, Globals.BrushListGreyTxt, 274, 93);
	    graphics.DrawString(XmlData.XMLSelectedStringRow.Applicator6, Globals.Font_Size_1, Globals.BrushListGreyTxt, 275, 169);
	    
	    	    	    
	    //The Vas box
	    graphics.Dispose();
	    graphics = Graphics.FromImage(Template_Vas.Image);
	    graphics.DrawImage(Bitmaps.Template_Vas, 0, 0);	    

	    graphics.Dispose();
	    graphics = Graphics.FromImage(Button_Vas.Image);
	    graphics.DrawImage(Bitmaps.Button_Vas, 0, 0);	    	    
	    
	    //The save button
	    graphics.Dispose();
	    graphics = Graphics.FromImage(SaveButton.Image);
	    graphics.DrawImage(Bitmaps.Button_Save, 0, 0);	    

	    //Sequence template
	    graphics.Dispose();
	    graphics = Graphics.FromImage(Template_Sequence.Image);
            graphics.DrawImage(Bitmaps.Template_Sequence, 0, 0);	    
	    
	    //Draw the applicator cube's for the applicator selection
	    graphics.Dispose();
	    graphics = Graphics.FromImage(App_Selection.Image);	    
	    // The highlight starts on applicator 1 at App_Selection's designer location (2, 9), the
	    // same position DrawApplicatorSelection uses for case 1.
	    graphics.DrawImage(Bitmaps.LoadPictureFromDisk("Pics_Treatment\\Selection_App1.jpg", false), 0, 0);
	    graphics.DrawString(XmlData.XMLSelectedStringRow.Applicator1, Globals.Font_Size_1, Globals.BrushListSelTxt, 70, 7);
	    
	    //On the start-up all set icons are the cubes of applicator 1
	    RefreshTreatment();	    	    
	    graphics.Dispose();
        }
	
	/// <summary>
	/// Applies one step of the held arrow. It is called once on the press and then on each
	/// HoldDownTimer tick.
	/// </summary>
	private void ChangeParameter()
	{   		
	    switch(CurrentChangeParameter)
	    {
		case Change_Parameter.Pressure:		    	    
		    // Pressure is stored in tenths, since DrawPressureValue divides by ten. It rises by 1
		    // up to Pressure_Max and falls to a floor of 10, which shows as 1.0.
		    if((CurrentChangeUpdown == Change_Up_Down.Up) && (ShockwaveModule.Set_Pressure < ShockwaveModule.Pressure_Max))
		    {
			ShockwaveModule.Set_Pressure++;
		    }
		    else if((CurrentChangeUpdown == Change_Up_Down.Down) && (ShockwaveModule.Set_Pressure > 10))
		    {			
			ShockwaveModule.Set_Pressure--;
		    }   

		    DrawPressureValue();
		    break;
		    
		case Change_Parameter.Shocks:
		    // Set_Shocks == -1 means unlimited, which DrawSetShocksValue draws as an infinity
		    // image. Going up, the step is 1 below 10, 10 below 100 and 100 above, so the sequence
		    // runs 9, 10, 20 … 90, 100, 200. Once the next +100 would not stay below
		    // Set_Shocks_Max the value becomes -1; with a maximum of 3000, 2900 goes to -1.
		    if((CurrentChangeUpdown == Change_Up_Down.Up) && (ShockwaveModule.Set_Shocks != -1))
		    {
			if(ShockwaveModule.Set_Shocks < 10)
			{
			    ShockwaveModule.Set_Shocks += 1;			    
			}
			else if(ShockwaveModule.Set_Shocks < 100)
			{
			    ShockwaveModule.Set_Shocks += 10;
			}
			else if((ShockwaveModule.Set_Shocks + 100) < ShockwaveModule.Set_Shocks_Max)
			{
			    ShockwaveModule.Set_Shocks += 100;
			}
			else
			{
			    ShockwaveModule.Set_Shocks = -1;
			}
			
			DrawSetShocksValue();
		    }
		    else if((CurrentChangeUpdown == Change_Up_Down.Down) && (ShockwaveModule.Set_Shocks != 1) )
		    {
			// Going down from unlimited jumps to Set_Shocks_Max. After that the steps mirror the
			// up direction, so 200 goes to 100, 100 to 90, and 10 to 9. The value stops at 1
			// because of the != 1 guard.
			if(ShockwaveModule.Set_Shocks == -1)
			{
			    ShockwaveModule.Set_Shocks = ShockwaveModule.Set_Shocks_Max;
			}			
			else if(ShockwaveModule.Set_Shocks <= 10)
			{
			    ShockwaveModule.Set_Shocks -= 1;			    
			}
			else if(ShockwaveModule.Set_Shocks <= 100)
			{
			    ShockwaveModule.Set_Shocks -= 10;
			}
			else
			{
			    ShockwaveModule.Set_Shocks -= 100;
			}

			DrawSetShocksValue();			    
		    } 

		    break;
		    
		case Change_Parameter.Frequency:
		    // Frequency is stored in tenths, since DrawFrequencyValue divides by ten. Up adds 1
		    // below 10 and 10 from there on, while below Frequency_Max; UpdateParameters clamps
		    // any result above the maximum.
		    if((CurrentChangeUpdown == Change_Up_Down.Up) && (ShockwaveModule.Frequency < ShockwaveModule.Frequency_Max ))
		    {
			if(ShockwaveModule.Frequency < 10)
			{
			    ShockwaveModule.Frequency += 1;
			}
			else
			{
			    ShockwaveModule.Frequency += 10;
			}
		    }
		    else if((CurrentChangeUpdown == Change_Up_Down.Down) && (ShockwaveModule.Frequency > 5))
		    {
			// Down subtracts 10 above 10 and 1 from 10 down, stopping at 5, which shows as 0.5.
			// For example 20 goes to 10, then 9, then down to 5.
			if(ShockwaveModule.Frequency <= 10)
			{
			    ShockwaveModule.Frequency -= 1;
			}
			else
			{
			    ShockwaveModule.Frequency -= 10;
			}
		    }
		    
		    DrawFrequencyValue();
		    break;
	    }
	}
	
	/// <summary>
	/// The periodic refresh. It sets the frequency limit, clamps the frequency, times out
	/// ForceZero, redraws the current count and LEDs, tracks whether the sequence has run, and
	/// starts or aborts the fade-in.
	/// </summary>
	public void UpdateParameters()
	{	    
	    // Without a patient or indication, a running treatment takes its limit from the handpiece
	    // type on the active output, and a stopped one uses the Vactor limit. If the running
	    // handpiece is neither Standard nor Vactor, Frequency_Max keeps its previous value.
	    if((XmlData.XMLSelectedIndicationID == -1) && (XmlData.XMLSelectedPatientID == -1))
	    {
		if(Globals.TreatmentRunning)
		{
		    if(((ShockwaveModule.Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_1) && (ShockwaveModule.Output_1 == ShockwaveModule.Output_Connected_HP.Standard)) ||
		       ((ShockwaveModule.Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_2) && (ShockwaveModule.Output_2 == ShockwaveModule.Output_Connected_HP.Standard)) )
		    {

		        ShockwaveModule.Frequency_Max = ShockwaveModule.Freq_Standard_Max;	    		    
		    }
		    else if(((ShockwaveModule.Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_1) && (ShockwaveModule.Output_1 == ShockwaveModule.Output_Connected_HP.Vactor)) ||
			     ((ShockwaveModule.Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_2) && (ShockwaveModule.Output_2 == ShockwaveModule.Output_Connected_HP.Vactor)) )
		    {
			ShockwaveModule.Frequency_Max = ShockwaveModule.Freq_Vactor_Max;	    		    
		    }
		}		
		else	//If the treatment is not running
		{
	            ShockwaveModule.Frequency_Max = ShockwaveModule.Freq_Vactor_Max;
	        }	    
	    }	    
	    else	//If a patient or an indication has been selected	
	    {
		// With a patient or indication, a running treatment also uses the handpiece type. A
		// stopped one uses the applicator instead: applicator 7 gets the Vactor limit and all
		// others the Standard limit.
		if(Globals.TreatmentRunning)		//goto max
		{
		    if(((ShockwaveModule.Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_1) && (ShockwaveModule.Output_1 == ShockwaveModule.Output_Connected_HP.Standard)) ||
		       ((ShockwaveModule.Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_2) && (ShockwaveModule.Output_2 == ShockwaveModule.Output_Connected_HP.Standard)) )
		    {
			ShockwaveModule.Frequency_Max = ShockwaveModule.Freq_Standard_Max;	    		    
		    }
		    else if(((ShockwaveModule.Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_1) && (ShockwaveModule.Output_1 == ShockwaveModule.Output_Connected_HP.Vactor)) ||
			     ((ShockwaveModule.Current_Active_Handpiece == ShockwaveModule.Active_Handpiece.Handpiece_2) && (ShockwaveModule.Output_2 == ShockwaveModule.Output_Connected_HP.Vactor)) )
		    {
			ShockwaveModule.Frequency_Max = ShockwaveModule.Freq_Vactor_Max;	    		    
		    }
		}
		else
		{
		    if(CurrentApplicator == 7)
		    {	
			ShockwaveModule.Frequency_Max = ShockwaveModule.Freq_Vactor_Max;
		    }
		    else
		    {
			ShockwaveModule.Frequency_Max = ShockwaveModule.Freq_Standard_Max;
		    }
		}
	    }
		    
	    //Check if the current frequency is higher than the maximum frequency
	    if(ShockwaveModule.Frequency > ShockwaveModule.Frequency_Max)
	    {
		ShockwaveModule.Frequency = ShockwaveModule.Frequency_Max;
		DrawFrequencyValue();
	    }

	    //If the force zero is active add 1 to the timout counter
	    if(ForceZero)
	    {
		ForceZeroTimeOutCounter++;
	    }
	    //if the counter is above 5 reset ForceZero and the Counter
	    if(ForceZeroTimeOutCounter >= 5)
	    {
		ForceZero = false;
		ForceZeroTimeOutCounter = 0;		
	    }
	    
	    //Update only the current shocks value indication on each tick
	    DrawCurrentShocksValue();
	    	    
	    //Once the current shocks are back at zero, clear the reset request
            if(ShockwaveModule.Current_Shocks == 0)
	    {
		ShockwaveModule.ResetPulses = false;	
	    }
	    	    
	    
	    //Calculate the number Leds to display, if any are on and if any shocks were set
	    if(ForceZero)
	    {
	        CurrentLedsToDisplay = 0;
	    }
	    else if((ShockwaveModule.Current_Shocks > 0) && (ShockwaveModule.Set_Shocks > 0))
	    {		
		// The bar has 20 steps: 50 of 200 set shocks gives 50 * 20 / 200 = 5 LEDs. A result that
		// does not fit in a byte raises OverflowException and becomes 20. Unlimited shocks (-1)
		// fail the Set_Shocks > 0 test and show 0 LEDs.
		try
		{
		    CurrentLedsToDisplay = Convert.ToByte((ShockwaveModule.Current_Shocks * 20) / ShockwaveModule.Set_Shocks);
		}
		catch(OverflowException)
		{
		    CurrentLedsToDisplay = 20;
		}

		//Due to rounding to the nearest int, it's possible to end up with a too high number of leds there
		//force it to be lower or equal to 20
		if(CurrentLedsToDisplay > 20)
		{
	            CurrentLedsToDisplay = 20;
		}
	    }
	    else
	    {
		CurrentLedsToDisplay = 0;
	    }	        
	
	    
	    //Update the leds
	    if((CurrentLedsToDisplay != previousLedsToDisplay) && (CurrentLedsToDisplay <= 20))
             {
                 Graphics graphics = Graphics.FromImage(ProgressLeds.Image);
                 graphics.DrawImage(Bitmaps.Leds[CurrentLedsToDisplay], 0, 0);
                 graphics.Dispose();
                 ProgressLeds.Refresh();
             }
	     
             previousLedsToDisplay = CurrentLedsToDisplay;
             previousFrequency = ShockwaveModule.Frequency;
	    	    
	    //Check if an hp has deliverd any shocks on a sequence mode
	    if(Globals.TreatmentRunning)	    
	    {
		SequenceStarted = true;
	    }
	    
	    // In free applicator mode the Next arrow appears once a run has taken place and stopped,
	    // so the user can go on to another sequence.
	    if(!Globals.TreatmentRunning && SequenceStarted && (Current_Seq_Type == SequenceType.Applicators))
	    {
		Seq_Next.Visible = true;
	    }
	    
	    //fade-in function	    
	    if(Globals.FadeInStart && Globals.TreatmentRunning)
	    {
		Globals.FadeInStart = false;				
		FadeInTargetValue = ShockwaveModule.Set_Pressure;
		ShockwaveModule.Set_Pressure = 10;
		   //Start the fade-in timer; interval is corresponding with the fade-in speed
	           FadeInTimer.Enabled = true;
	           //Start the Blinking timer
	           BlinkingTimer.Enabled = true;
	    }
	    
	    // If the treatment stops during fade-in, the fade is aborted and Set_Pressure stays at the
	    // value reached so far.
	    if(!Globals.TreatmentRunning && FadeInTimer.Enabled)
	    {
		Globals.FadeInStart = false;					
		//Stop the fade-in timer
	         FadeInTimer.Enabled = false;
	         //Stop the blinking
	         BlinkingTimer.Enabled = false;				
	 	 //Make sure the button isn't visable anymore
	         Fade_In.Visible = false;		
	    }
	}
	
	/// <summary>
	/// Redraws the parameter labels and all four values, and draws the sequence picture when the
	/// treatment comes from an indication and is not in free mode.
	/// </summary>
	public void RefreshTreatment()
	{
	    Graphics graphics = Graphics.FromImage(TreatmentTemplate.Image);

	    SizeF StringSize= graphics.MeasureString(XmlData.XMLSelectedStringRow.Bar_txt, Globals.Font_Size_3);	    
	    // Each label is right-aligned under its value box: x is the box's right edge minus the
	    // measured text width, and y is a few pixels below the box.
	    graphics.DrawString(XmlData.XMLSelectedStringRow.Bar_txt, Globals.Font_Size_3, Globals.BrushTreatmentParameterNameTxt, (PressureBackground.Location.X + PressureBackground.Width) - StringSize.Width, PressureBackground.Location.Y + PressureBackground.Height + 3);
	    
	    StringSize= graphics.MeasureString(XmlData.XMLSelectedStringRow.Shocks_txt, Globals.Font_Size_3);	    
	    graphics.DrawString(XmlData.XMLSelectedStringRow.Shocks_txt, Globals.Font_Size_3, Globals.BrushTreatmentParameterNameTxt, (SetShocksBackground.Location.X + SetShocksBackground.Width) - StringSize.Width, SetShocksBackground.Location.Y + SetShocksBackground.Height + 6);
	    
	    StringSize = graphics.MeasureString(XmlData.XMLSelectedStringRow.Hz_txt, Globals.Font_Size_3);	    
	    graphics.DrawString(XmlData.XMLSelectedStringRow.Hz_txt, Globals.Font_Size_3, Globals.BrushTreatmentParameterNameTxt, (FrequencyBackground.Location.X + FrequencyBackground.Width) - StringSize.Width, FrequencyBackground.Location.Y + FrequencyBackground.Height + 5);
		    
	    DrawPressureValue();
	    DrawSetShocksValue();
	    DrawFrequencyValue();	    
	    DrawCurrentShocksValue();
	    
	    // With a patient, the picture is drawn only when an indication is selected and the
	    // treatment row MaxTreatmentID is not in free mode, so that row must exist. With only an
	    // indication the picture is always drawn.
	    if(XmlData.XMLSelectedPatientID != -1)
	    {
		if((XmlData.XMLSelectedIndicationID != -1) && !XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).Free_Mode)
		{
		    DrawSequencePicture();
		}
	    }
	    else if(XmlData.XMLSelectedIndicationID != -1)
	    {
		DrawSequencePicture();
	    }
	    
	    TreatmentTemplate.Refresh();
	    graphics.Dispose();
 	}
      	
	/// <summary>
	/// Repaints the pressure box from its background image.
	/// </summary>
	public void DrawPressureValue()
	{
	    Graphics graphics = Graphics.FromImage(PressureBackground.Image);

	    graphics.DrawImage(Bitmaps.Pressure_Background, 0, 0);
	    
	    string TextToDraw = "";
	    
	    // The Side and Vas pages disable parameter editing, so all value boxes show "-" there.
	    if((Current_Seq_Type == SequenceType.Side) || (Current_Seq_Type == SequenceType.Vas))	    
	    {
		TextToDraw = "-";
	    }
	    else
	    {
	        // A stored pressure of 25 is drawn as "2.5", using the decimal separator of
	        // Globals.CurrentCulture. The text is right-aligned in the box.
	        TextToDraw = ((double)(ShockwaveModule.Set_Pressure)/10).ToString("0.0", Globals.CurrentCulture);
	    }
	    
	    SizeF StringSize = graphics.MeasureString(TextToDraw, Globals.Font_Size_4);
	    graphics.DrawString(TextToDraw, Globals.Font_Size_4, Globals.BrushTreatmentParameterValueTxt, PressureBackground.Width - StringSize.Width, -8);


	    PressureBackground.Refresh();
	    graphics.Dispose();
	}
	
	/// <summary>
	/// Repaints the set-shocks box.
	/// </summary>
	public void DrawSetShocksValue()
	{    
	    Graphics graphics = Graphics.FromImage(SetShocksBackground.Image);

	    graphics.DrawImage(Bitmaps.Set_Shocks_Background, 0, 0);

	    // The unlimited value -1 is tested before the page type, so the infinity image appears
	    // even on the Side and Vas pages.
	    if(ShockwaveModule.Set_Shocks == -1)
	    {
		graphics.DrawImage(Bitmaps.Set_Shocks_Infinite, 0, 0);	
	    }
	    else
	    {
		string TextToDraw = "";
	    
	        if((Current_Seq_Type == SequenceType.Side) || (Current_Seq_Type == SequenceType.Vas))	    
	        {
		    TextToDraw = "-";
	        }
	        else
	        {
		    // The "#,0" format adds group separators from Globals.CurrentCulture, so 1500 becomes
		    // "1,500" in a culture that groups with commas.
		    TextToDraw = ShockwaveModule.Set_Shocks.ToString("#,0", Globals.CurrentCulture);
		}
	        
	        SizeF StringSize = graphics.MeasureString(TextToDraw, Globals.Font_Size_4);
	        graphics.DrawString(TextToDraw, Globals.Font_Size_4, Globals.BrushTreatmentParameterValueTxt, SetShocksBackground.Width - StringSize.Width, -5);

	    }	   	   	    	        
	 	    
            SetShocksBackground.Refresh();
            graphics.Dispose();
	}
	
	/// <summary>
	/// Repaints the frequency box.
	/// </summary>
	public void DrawFrequencyValue()
	{		
	    Graphics graphics = Graphics.FromImage(FrequencyBackground.Image);

	    graphics.DrawImage(Bitmaps.Freq_Background, 0, 0);
	    
	    string TextToDraw = "";
	    
	    if((Current_Seq_Type == SequenceType.Side) || (Current_Seq_Type == SequenceType.Vas))	    
	    {
		TextToDraw = "-";
	    }
	    else
	    {
		// The "0.#" format drops a zero tenth: 5 shows as "0.5", 10 as "1" and 150 as "15".
		TextToDraw = ((double)(ShockwaveModule.Frequency)/10).ToString("0.#", Globals.CurrentCulture);
	    }
	    
	    SizeF StringSize = graphics.MeasureString(TextToDraw, Globals.Font_Size_4);	    
	    graphics.DrawString(TextToDraw, Globals.Font_Size_4, Globals.BrushTreatmentParameterValueTxt, FrequencyBackground.Width - StringSize.Width, -5);

	    
	    FrequencyBackground.Refresh();
	    graphics.Dispose();
	}
	
	/// <summary>
	/// Repaints the delivered-shocks box. The checks are ordered: the Side and Vas pages show "-"
	/// first, then ForceZero shows "0", and otherwise the live count is shown.
	/// </summary>
	public void DrawCurrentShocksValue()
	{
	    Graphics graphics = Graphics.FromImage(CurrentShocksBackground.Image);

	    graphics.DrawImage(Bitmaps.Current_Shocks_Background, 0, 0);

	    string TextToDraw = "";
	    
	    if((Current_Seq_Type == SequenceType.Side) || (Current_Seq_Type == SequenceType.Vas))	    
	    {
		TextToDraw = "-";
	    }
	    else if(ForceZero)
	    {
		TextToDraw = "0";
	    }
	    else
	    {
		TextToDraw = ShockwaveModule.Current_Shocks.ToString("#,0", Globals.CurrentCulture);
	    }

	    SizeF StringSize = graphics.MeasureString(TextToDraw, Globals.Font_Size_4);
	    graphics.DrawString(TextToDraw, Globals.Font_Size_4, Globals.BrushTreatmentParameterValueTxt, CurrentShocksBackground.Width - StringSize.Width, -5);


            CurrentShocksBackground.Refresh();
            graphics.Dispose();
	}
	
	///<summary>
	/// Draws the sequence part of the form including:
	///     The title
	///     The picture
	///     The applicator icon above the picture
	///     The pictures icons, indicating the number of pictures and the current one
	///
	///They are being drawn on the Template_Sequence graphic
	///Depending on if the treatment is temporary or originated from the indication database
	///</summary>
	public void DrawSequencePicture()
	{
	    //draw the sequence template
	    Graphics graphics = Graphics.FromImage(Template_Sequence.Image);
	    // Painting the template image first erases the previous title, picture and indicators.
	    graphics.DrawImage(Bitmaps.Template_Sequence, 0, 0);
	    	    
	    String NameString;
	    if(TempIndication)
	    {
	        // The title is "n/N name", for example "2/5 " plus the name of sequence index 1, cut
	        // to 220 pixels. Current_Seq_Number must index a row of the indication's sequences, or
	        // the lookup throws.
	        NameString = Globals.Truncate_String(graphics, 220, (Current_Seq_Number + 1).ToString() + "/" + NrOfSequences + " " + XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].Name, Globals.Font_Size_1);
	    }
	    else
	    {
	        NameString = Globals.Truncate_String(graphics, 220, (Current_Seq_Number + 1).ToString() + "/" + NrOfSequences + " " + XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].Name, Globals.Font_Size_1);
	    }
	    
	    SizeF StringSize = graphics.MeasureString(NameString, Globals.Font_Size_1);	    
	    graphics.DrawString(NameString, Globals.Font_Size_1, Globals.BrushTitleTxt, SequenceTitleCenter - StringSize.Width/2, 12);	
	    
	    //If there is actually a picture then draw it, else draw the sequence picture instead
	    if(NrOfTreatmentPictures > 0)
	    {
		//Draw the actual picture
		if(TempIndication)
		{
	            // Picture paths are relative to Globals.FixedIndicationsDir and are drawn below
	            // the 52-pixel title strip. CurrentTreatmentPicture must be below the row's
	            // picture count.
	            graphics.DrawImage(Bitmaps.LoadPictureFromDisk(Globals.FixedIndicationsDir + XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].GetTreatmentPicRows()[CurrentTreatmentPicture].TreatmentPicPath, true), 0, 52);
		}
		else
		{
	            graphics.DrawImage(Bitmaps.LoadPictureFromDisk(Globals.FixedIndicationsDir + XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].GetTreatmentPicRows()[CurrentTreatmentPicture].TreatmentPicPath, true), 0, 52);
		}
		
		//The light grey background of the applicator bitmap is made transparent
	        ImageAttributes Transparency = new ImageAttributes();
	        // SetColorKey with the same low and high colour makes exactly that grey transparent
	        // when the applicator icon is drawn.
	        Transparency.SetColorKey(Color.FromArgb(241, 241, 241), Color.FromArgb(241, 241, 241));
	        
		//Draw the actual picture icon
		int CurrentAppID;
		if(TempIndication)
		CurrentAppID = XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].Applicator1;
		else
		CurrentAppID = XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].Applicator1;
		
                // The applicator icon is drawn at its natural size at (0, 60) over the picture,
                // taken from Bitmaps.Applicators by the sequence's Applicator1 number.
                graphics.DrawImage(Bitmaps.Applicators[CurrentAppID], new Rectangle(0, 60, Bitmaps.Applicators[CurrentAppID].Width, Bitmaps.Applicators[CurrentAppID].Height), 0, 0, Bitmaps.Applicators[CurrentAppID].Width, Bitmaps.Applicators[CurrentAppID].Height, GraphicsUnit.Pixel, Transparency);
                Transparency.Dispose();
	    		    
	        //Now draw the picture icon indicators below the applicator icon
	        if(NrOfTreatmentPictures > 1)
	        {
		    // For 3 pictures the row is 3 * 10 + 2 * 25 = 80 pixels wide, so it starts at 204 - 40
		    // = 164 and squares sit at x 164, 199 and 234. The current square is drawn 3 pixels
		    // larger on every side (16 by 16) in a darker blue.
		    int PictureIconStartPos = PicIconCenter - ((NrOfTreatmentPictures * PicIconWidth + (NrOfTreatmentPictures - 1) * PicIconSpace) / 2);
		
		    for(int loop = 0; loop < NrOfTreatmentPictures; loop++)
		    {
		        if(loop == CurrentTreatmentPicture)
		        {
			    SolidBrush PicIconBrush = new SolidBrush(Color.FromArgb(35, 61, 205));
			    graphics.FillRectangle(PicIconBrush, PictureIconStartPos + ((PicIconWidth + PicIconSpace) * loop) - 3 , PicIconYPos - 3, PicIconWidth + 6, PicIconHeight + 6);
			    PicIconBrush.Dispose();
		        }
		        else
		        {
			    SolidBrush PicIconBrush = new SolidBrush(Color.FromArgb(55, 81, 225));
			    graphics.FillRectangle(PicIconBrush, PictureIconStartPos + ((PicIconWidth + PicIconSpace) * loop) , PicIconYPos, PicIconWidth, PicIconHeight);			
			    PicIconBrush.Dispose();
		        }
	            }
	        }
	    }
	    else	//if there's no picture, place an icon of the current sequence
	    {
		String PictureString;
		if(TempIndication)
	        PictureString = "Pics_Treatment\\Own_Ind_App" + XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].Applicator1.ToString() + ".jpg";	    
	        else
	        PictureString = "Pics_Treatment\\Own_Ind_App" + XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].Applicator1.ToString() + ".jpg";
	    	    
	        graphics.DrawImage(Bitmaps.LoadPictureFromDisk(PictureString, false), 0, 52);
	    }
	    
            Template_Sequence.Refresh();
            graphics.Dispose();	    
	}
	
	//This function draws the right part of the template sequence
	//It will come to play if the Sequence is neihter indicated or based on pateint+indication
	public void DrawApplicatorSelection()
	{
	    // Loads the highlight image for CurrentApplicator, writes its name, and moves
	    // App_Selection over that applicator's cell. The positions mirror the grey names drawn by
	    // DrawFormElements.
	    Graphics graphics = Graphics.FromImage(App_Selection.Image);
	    graphics.DrawImage(Bitmaps.LoadPictureFromDisk("Pics_Treatment\\Selection_App" + CurrentApplicator.ToString() + ".jpg", false), 0, 0);
	    
	    String CurrentApplicatorInString;
	    // A value outside 1..7 matches no case, so the name and position are left unchanged.
	    switch(CurrentApplicator)
	    {
		case 1:	CurrentApplicatorInString = XmlData.XMLSelectedStringRow.Applicator1;
			graphics.DrawString(CurrentApplicatorInString, Globals.Font_Size_1, Globals.BrushListSelTxt, 70, 7);
			
			App_Selection.Location = new Point(2, 9);	    
		break;
		
		case 2:	CurrentApplicatorInString = XmlData.XMLSelectedStringRow.Applicator2;
			graphics.DrawString(CurrentApplicatorInString, Globals.Font_Size_1, Globals.BrushListSelTxt, 67, 7);
			
			App_Selection.Location = new Point(208, 8);	    
		break;		

		case 3:	CurrentApplicatorInString = XmlData.XMLSelectedStringRow.Applicator3;
			graphics.DrawString(CurrentApplicatorInString, Globals.Font_Size_1, Globals.BrushListSelTxt, 68, 8);
			
			App_Selection.Location = new Point(2, 85);	    
		break;

		case 4:	CurrentApplicatorInString = XmlData.XMLSelectedStringRow.Applicator4;
			graphics.DrawString(CurrentApplicatorInString, Globals.Font_Size_1, Globals.BrushListSelTxt, 66, 8);
			
			App_Selection.Location = new Point(208, 85);	    
		break;

		case 5:	CurrentApplicatorInString = XmlData.XMLSelectedStringRow.Applicator5;
			graphics.DrawString(CurrentApplicatorInString, Globals.Font_Size_1, Globals.BrushListSelTxt, 66, 8);
			
			App_Selection.Location = new Point(2, 162);	    
		break;

		case 6:	CurrentApplicatorInString = XmlData.XMLSelectedStringRow.Applicator6;
			graphics.DrawString(CurrentApplicatorInString, Globals.Font_Size_1, Globals.BrushListSelTxt, 67, 8);
			
			App_Selection.Location = new Point(208, 161);	    
		break;
		
		case 7:	CurrentApplicatorInString = XmlData.XMLSelectedStringRow.Applicator7;
			graphics.DrawString(CurrentApplicatorInString, Globals.Font_Size_1, Globals.BrushListSelTxt, 70, 8);
			
			App_Selection.Location = new Point(2, 238);
		break;		
	    }	    
	    graphics.Dispose();
	}
	
	///<summary>
	///Move the Vas (Visual Analog scale) button horizontally
	///</summary>
	private void Move_Vas_Button()
	{
	    // Once the score is latched as valid the slider is frozen, so this whole method does
	    // nothing.
	    if(!Vas_Valid)
	    {
		Vas_Moved = true;
		//Show the next button to be able to go to the next step
		Seq_Next.Visible = true;
		
	        // The button is centred under the pointer's X. It is clamped to 61..300, and moves of
	        // 4 pixels or less are ignored.
	        int ButtonXPos = (Cursor.Position.X - (Button_Vas.Width / 2));
	        
	        if(ButtonXPos > Vas_Button_X_Max)
	        {
		    Button_Vas.Left = Vas_Button_X_Max;
	        }
	        else if(ButtonXPos < Vas_Button_X_Min)
	        {
		    Button_Vas.Left = Vas_Button_X_Min;
	        }
		else if(Math.Abs(Button_Vas.Left - ButtonXPos) > 4)
		{
		    Button_Vas.Left = ButtonXPos;	       
	        }
	    
	        // The new score is written straight into the treatment row MaxTreatmentID, so this
	        // needs ConvertIndicationToTreatment to have created that row. The VAS page only
	        // occurs with a patient, which makes sure of this.
	        Calculate_Vas();	        
		XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).Vas = XmlData.Current_Patient_Vas_Score;
	    }
	}
	
	///<summary>
	///Calculate the current Vas score depending on the position of the button
	///</summary>
	private void Calculate_Vas()
	{
	    // (X - 61) * 10 / 239 rounded: X = 61 gives 0, X = 300 gives 10, and X = 180 gives 5.
	    XmlData.Current_Patient_Vas_Score = Convert.ToByte((Math.Round(((Button_Vas.Location.X - Vas_Button_X_Min) * 10.0) / (Vas_Button_X_Max - Vas_Button_X_Min))));	    
	}
	
	///<summary>
	///Initialise all settings when a new sequence is initialised
	///</summary>
	public void Initialise_Sequences(bool TempIndication)
	{
	    // Brings the whole sequence state back to its start for the patient and indication
	    // currently selected in XmlData, then shows the first page.
	    this.TempIndication = TempIndication;
	    
	    Current_Seq_Number = 0;
	    CurrentTreatmentPicture = 0;
	    NrOfSequences = 0;
	    NrOfTreatmentPictures = 0;	    
	    // Every new session asks the module to zero its pulse counter.
	    ShockwaveModule.ResetPulses = true;
	    
	    // The slider starts at its right end, so the score is 10 until the user moves it. This is
	    // the value ConvertIndicationToTreatment stores in the new treatment row.
	    Button_Vas.Location = new Point(Vas_Button_X_Max, Button_Vas.Location.Y);	    
	    Calculate_Vas();
	    Vas_Moved = false;
	    Vas_Valid = false;

	    SequenceStarted = false;
	    
	    //Reset the Left/Right selection
	    Graphics graphics = Graphics.FromImage(Template_Left_Right.Image);
	    graphics.DrawImage(Bitmaps.LoadPictureFromDisk("Pics_Treatment\\Left.jpg", false),0,0);
	    graphics.DrawString(XmlData.XMLSelectedStringRow.Left, Globals.Font_Size_3, Globals.BrushLeftRightSelTxt, 307, 50);
	    graphics.DrawString(XmlData.XMLSelectedStringRow.Right, Globals.Font_Size_3, Globals.BrushLeftRightTxt, 100, 50);
	    graphics.Dispose();
	    Current_Side = Side.left;
	    Side_Selected = false;	       	    	    
	    
	    //Select the right sequence panel to start with, depending on the data that was send from the main form
	    
	    //Pure random mode gets initialised
	    if((XmlData.XMLSelectedPatientID == -1) && (XmlData.XMLSelectedIndicationID == - 1))
	    {
	        Current_Seq_Type = SequenceType.None;
	    }
	    
	    //Patient-Random mode, second sequence must show the left/right selection
	    if((XmlData.XMLSelectedPatientID != -1) && (XmlData.XMLSelectedIndicationID == - 1))
	    {
	        Current_Seq_Type = SequenceType.Side;
	        
	        // The patient modes create the treatment rows before SwitchSequence runs, because the
	        // later pages read row MaxTreatmentID. The indication-only mode creates no rows and
	        // reads the indication directly.
	        ConvertIndicationToTreatment();
	    }
   
	    //Indication-Random mode, second sequence goes straight into the application of sequence 1 on picture 1
	    if((XmlData.XMLSelectedPatientID == -1) && (XmlData.XMLSelectedIndicationID != - 1))
	    {
	        Current_Seq_Type = SequenceType.Seq_n;
	    }
   
	    //Patient-Indication mode
	    if((XmlData.XMLSelectedPatientID != -1) && (XmlData.XMLSelectedIndicationID != - 1))
	    {

		if(TempIndication == true)
		{
		    Current_Seq_Type = SequenceType.Vas;
		}
		else
		{
		    Current_Seq_Type = SequenceType.Side;
		}
		     
		ConvertIndicationToTreatment();
	    }
	    
	    // Saving needs a patient, so the save button is shown only when one is selected.
	    SaveButton.Visible = !(XmlData.XMLSelectedPatientID == -1);

	    //Always switch sequences to reset the entire template
	    SwitchSequence();
	    
	    //Not all indications might have been finished, but the first sequence might be already available
	    //therefore draw the formelements to keep everything up-to-date
	    this.FormMain.DrawFormElements();
	}
	
	/// <summary>
	/// Shows the page for Current_Seq_Type and Current_Seq_Number. It sets which of start/stop and
	/// parameter editing are enabled, which panels and arrows are visible, and loads the sequence
	/// parameters into ShockwaveModule.
	/// </summary>
	public void SwitchSequence()
	{
	    //Reset the shocks to zero before switching
	    ForceZero = true;
	    ForceZeroTimeOutCounter = 0;
	    ShockwaveModule.ResetPulses = true;
	    	    
	    //Remove the sequence part so that it can be refreshed during execution of this function
	    Graphics graphics = Graphics.FromImage(Template_Sequence.Image);
	    graphics.DrawImage(Bitmaps.Template_Sequence, 0, 0);
	    	    
	    String TextToDraw = "";
	    switch(Current_Seq_Type)
	    {
		
		//Random mode chosen
		case SequenceType.None:
		 	        
	            // Free mode: everything can be operated and no sequence panel is shown.
	            Globals.EnableStartStopTrig = true;
	            Globals.EnableParams = true;
	            	            
		    Panel_Sequence.Visible = false;
		    Seq_Next.Visible = false;
		    Seq_Prev.Visible = false;
		    Seq_Finished.Visible = false;
		    
		    Panel_Vas.Visible = false;
		    Panel_Left_Right.Visible = false;
		    Panel_Applicators.Visible = false;		    
		break;

		//Patient-Random mode chosen		
		case SequenceType.Side:
			// The side page blocks starting and parameter changes. Next is always available and
			// Prev is hidden; the tick shows whether the side has already been confirmed.
			Globals.EnableStartStopTrig = false;
			Globals.EnableParams = false;
	            
			Panel_Sequence.Visible = true;
		    Seq_Next.Visible = true;
		    Seq_Prev.Visible = false;
		    Seq_Finished.Visible = Side_Selected;
		    
		    Panel_Vas.Visible = false;
		    Panel_Left_Right.Visible = true;
		    Panel_Applicators.Visible = false;

		    Panel_Left_Right.BringToFront();
		    
		    //Draw the title
		    TextToDraw = XmlData.XMLSelectedStringRow.Side;
		    
		    //Only draw the parameters
		    DrawPressureValue();
		    DrawSetShocksValue();
		    DrawFrequencyValue();
		break;
		
		//Indicated-Patient mode, visual analog scale
		case SequenceType.Vas:
		    // Next appears only after the score is valid. Prev, which leads back to Side, appears
		    // only for an indication that is not temporary, because a temporary indication starts
		    // on this page.
		    Globals.EnableStartStopTrig = false;
		    Globals.EnableParams = false;
	            	            
		    Panel_Sequence.Visible = true;
		    Seq_Next.Visible = Vas_Valid;		    
		    Seq_Prev.Visible = !TempIndication && (XmlData.XMLSelectedIndicationID != -1);		    		    
		    Seq_Finished.Visible = Vas_Valid;
		    		    		    		    
		    Panel_Vas.Visible = true;
		    Panel_Left_Right.Visible = false;
		    Panel_Applicators.Visible = false;

		    Panel_Vas.BringToFront();
		    		    
		    //Draw the title
		    TextToDraw = XmlData.XMLSelectedStringRow.VasScore_txt;
		    
		    //Only draw the parameters
		    DrawPressureValue();
		    DrawSetShocksValue();
		    DrawFrequencyValue();	    		    
		break;
		
		//Indicated-Patient mode		
		case SequenceType.Seq_n:		
			Globals.EnableStartStopTrig = true;
	            Globals.EnableParams = true;
	            	            
		    Panel_Sequence.Visible = true;

		    Panel_Vas.Visible = false;

		    // Arriving at a sequence after moving the slider latches the VAS score.
		    if(Vas_Moved)
		    {
		        Vas_Valid = true;
		    }
		    
		    Panel_Left_Right.Visible = false;
		    Panel_Applicators.Visible = false;
		    
		    CurrentTreatmentPicture = 0;

		    // With a patient, the values come from the saved treatment rows and reflect what
		    // earlier runs recorded. Without one they are the indication's defaults and the tick
		    // stays off.
		    try
		    {		    		
			if(XmlData.XMLSelectedPatientID != -1)
			{
			    NrOfSequences = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows().Length;		    
			    NrOfTreatmentPictures = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].GetTreatmentPicRows().Length;
			
			    CurrentApplicator = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Applicator;			    
			    ShockwaveModule.Set_Pressure = Convert.ToByte(XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Pressure);
			    ShockwaveModule.Set_Shocks = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Shocks;
			    ShockwaveModule.Frequency = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Frequency;		    
			    Seq_Finished.Visible = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Finished;		    		    						
			}
			else
			{
			    NrOfSequences = XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows().Length;		    			    
			    NrOfTreatmentPictures = XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].GetTreatmentPicRows().Length;			    
			    
			    CurrentApplicator = XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].Applicator1;
			    ShockwaveModule.Set_Pressure = Convert.ToByte(XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].Pressure_Default);
			    ShockwaveModule.Set_Shocks = XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].Shocks_Default;
			    ShockwaveModule.Frequency = XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].Frequency_Default;		    
			    Seq_Finished.Visible = false;
			}
						    
		    }
		    catch
		    {	
			// If any lookup throws, for example a missing row or an index out of range, the page
			// falls back to module defaults with zero sequences and pictures.
			NrOfSequences = 0;
			NrOfTreatmentPictures = 0;
			CurrentApplicator = 0;

			ShockwaveModule.Set_Pressure = ShockwaveModule.Pressure_default;
			ShockwaveModule.Set_Shocks = ShockwaveModule.Shocks_default;
			ShockwaveModule.Frequency = ShockwaveModule.Frequency_default;

			Seq_Finished.Visible = false;
		    }
		    
		    // Next shows only if a later sequence exists: with 3 sequences, index 1 gives 1 < 2,
		    // which shows it, and index 2 hides it. With a patient, Prev stays visible at index 0
		    // because Seq_Prev then goes back to the VAS page.
		    Seq_Next.Visible = Current_Seq_Number < NrOfSequences - 1;
		    Seq_Prev.Visible = (XmlData.XMLSelectedPatientID != -1) || (Current_Seq_Number > 0);
		    		    
		    // RefreshTreatment also calls DrawSequencePicture, which writes the title for this
		    // page. That is why TextToDraw stays empty here.
		    RefreshTreatment();
		break;
		
		//Indicated-Patient-Free mode
		case SequenceType.Applicators:
		    Globals.EnableStartStopTrig = true;
	            Globals.EnableParams = true;
	            		    		    
		    // Free sequences are titled by number, for example "Sequence 2" for index 1.
		    TextToDraw = XmlData.XMLSelectedStringRow.Sequence + " " + (Current_Seq_Number + 1).ToString();
		    
		    Panel_Sequence.Visible = true;

		    // With an indication the count comes from the treatment rows. Otherwise NrOfSequences
		    // keeps the value set by ConvertIndicationToTreatment (1) and increased by Seq_Next.
		    if(XmlData.XMLSelectedIndicationID != -1)
		    {
		        NrOfSequences = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows().Length;		    
		    }

		    //Indications are filled in already and will be switched as normal
		    //but in case we're handling a free sequence the user should decide wether to continue to select the next yes or no
		    if((XmlData.XMLSelectedIndicationID != -1) && (Current_Seq_Number < NrOfSequences - 1))
		    {
		        Seq_Next.Visible = true;
		    }
		    else
		    {
		        Seq_Next.Visible = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Finished;		    
		    }
		    
		    Seq_Prev.Visible = true;
		    
		    // Always loads the values saved in the treatment row, so row MaxTreatmentID must
		    // contain sequence Current_Seq_Number.
		    ShockwaveModule.Set_Pressure = Convert.ToByte(XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Pressure);
		    ShockwaveModule.Set_Shocks = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Shocks;
		    ShockwaveModule.Frequency = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Frequency;		    
		    CurrentApplicator = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Applicator;		    
		    
		    Seq_Finished.Visible = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Finished;		    		    

		    Panel_Vas.Visible = false;
		    Panel_Left_Right.Visible = false;
		    Panel_Applicators.Visible = true;
		    Panel_Applicators.BringToFront();
		    
		    RefreshTreatment();
		    DrawApplicatorSelection();    
		    
		break;
	    }
	    
	    // Measuring an empty string gives width 0, so the Seq_n case, with no title here, draws
	    // nothing.
	    SizeF StringSize = graphics.MeasureString(TextToDraw, Globals.Font_Size_1);
	    graphics.DrawString(TextToDraw, Globals.Font_Size_1, Globals.BrushTitleTxt, SequenceTitleCenter - StringSize.Width/2, 12);	    
	    
	    Template_Sequence.Refresh();
	    graphics.Dispose();
	}
	
	/// <summary>
	/// Drops the patient and indication selection and the temporary indication. It then rebuilds
	/// the pages, which now land in free mode, and restores the module's default parameters.
	/// </summary>
	public void ClearTreatment()
	{
	    XmlData.XMLSelectedPatientID = -1;
	    XmlData.XMLSelectedIndicationID = -1;
	    
	    XmlData.XMLTempIndication.Clear();
	    FormMain.FormTreatment.Initialise_Sequences(false);
	    FormMain.FormIndications.DrawFormElements();
	    FormMain.FormIndications.DrawFormElements();
	    
	    ShockwaveModule.Set_Pressure = ShockwaveModule.Pressure_default;
	    ShockwaveModule.Set_Shocks = ShockwaveModule.Shocks_default;
    	    ShockwaveModule.Frequency = ShockwaveModule.Frequency_default;
	    ShockwaveModule.ResetPulses = true;
	    
	    RefreshTreatment();
	}
	
	/// <summary>
	/// Creates a treatment row for the first patient row, with new IDs one above the highest
	/// existing ones, and copies the chosen indication's sequences and pictures into it.
	/// </summary>
	private void ConvertIndicationToTreatment()
	{
	    //First get the maximum Treatment ID
	    MaxTreatmentID = 0;
	    MaxSeqID = 0;
	    MaxPicID = 0;
	    
	    // Example: existing treatment IDs 3 and 7 give MaxTreatmentID 8 after the increment below.
	    // An empty table gives 1.
	    for(int loop = 0; loop < XmlData.XMLPatientTreatmentFormData.Treatment.Count; loop++)
	    {
		if(MaxTreatmentID < XmlData.XMLPatientTreatmentFormData.Treatment[loop].ID)
		{
		    MaxTreatmentID = XmlData.XMLPatientTreatmentFormData.Treatment[loop].ID;
		}
	    }
	    
	    for(int loop = 0; loop < XmlData.XMLPatientTreatmentFormData.Sequence.Count; loop++)
	    {
		if(MaxSeqID < XmlData.XMLPatientTreatmentFormData.Sequence[loop].ID)
		{
		    MaxSeqID = XmlData.XMLPatientTreatmentFormData.Sequence[loop].ID;
		}
	    }
	    
	    for(int loop = 0; loop < XmlData.XMLPatientTreatmentFormData.TreatmentPic.Count; loop++)
	    {
		if(MaxPicID < XmlData.XMLPatientTreatmentFormData.TreatmentPic[loop].ID)
		{
		    MaxPicID = XmlData.XMLPatientTreatmentFormData.TreatmentPic[loop].ID;
		}
	    }
	    
	    //After getting the maximum ID's, increase the max by 1 to make sure the new ID is max+1
	    MaxTreatmentID += 1;
	    MaxSeqID += 1;	    
	    MaxPicID += 1;	    
	    
	    if(TempIndication == true)
	    {
	        // The new row's ID is set on the returned row, so the FindByID(MaxTreatmentID) calls
	        // that follow find it. Name, free mode flag and the current VAS score come from the
	        // temporary indication.
	        XmlData.XMLPatientTreatmentFormData.Treatment.AddTreatmentRow(XmlData.XMLPatientTreatmentFormData.Patient[0], XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).Name, System.DateTime.Now, "", XmlData.Current_Patient_Vas_Score, XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).FreeMode).ID = MaxTreatmentID;
	
	        //Fill in the indication completely at once
	        for(int SeqNr = 0; SeqNr < XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows().Length; SeqNr++)
	        {
	            // Each sequence copies the indication's defaults with Finished false. Its ID is
	            // set first so that the picture rows below can link to it through
	            // FindByID(MaxSeqID).
	            XmlData.XMLPatientTreatmentFormData.Sequence.AddSequenceRow(XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID), XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[SeqNr].Name, XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[SeqNr].Applicator1, XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[SeqNr].Pressure_Default, XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[SeqNr].Shocks_Default, XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[SeqNr].Frequency_Default, false).ID = MaxSeqID;

	            for(int PicNr = 0; PicNr < XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[SeqNr].GetTreatmentPicRows().Length; PicNr++)
	            {
		        XmlData.XMLPatientTreatmentFormData.TreatmentPic.AddTreatmentPicRow(MaxPicID, XmlData.XMLPatientTreatmentFormData.Sequence.FindByID(MaxSeqID), XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[SeqNr].GetTreatmentPicRows()[PicNr].TreatmentPicPath);

		        MaxPicID += 1;
	            }

	            MaxSeqID += 1;
	        }
	    }
	    else
	    {
		//Sequence-Random-Mode
	        if(XmlData.XMLSelectedIndicationID == -1)
	        {
	            // Pure free mode with a patient: the treatment is always in free mode and gets one
	            // sequence, "Sequence 1", using applicator 1 and the module's current parameters.
	            // The ID of that sequence row is whatever AddSequenceRow gives it.
	            XmlData.XMLPatientTreatmentFormData.Treatment.AddTreatmentRow(XmlData.XMLPatientTreatmentFormData.Patient[0], XmlData.XMLSelectedStringRow.Free_txt + " " + XmlData.XMLSelectedStringRow.Indication_txt, System.DateTime.Now, "", XmlData.Current_Patient_Vas_Score, true).ID = MaxTreatmentID;

		    XmlData.XMLPatientTreatmentFormData.Sequence.AddSequenceRow(XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID), XmlData.XMLSelectedStringRow.Sequence + " 1", (ushort)1, ShockwaveModule.Set_Pressure, (short)ShockwaveModule.Set_Shocks, (short)ShockwaveModule.Frequency, false);

		    NrOfSequences = 1;
		    Current_Seq_Number = 0;
                }
	        else	//Patient+Indication-mode
	        {
	            // Same copy as the temporary branch, but from the merged indications, and the
	            // treatment is never in free mode.
	            XmlData.XMLPatientTreatmentFormData.Treatment.AddTreatmentRow(XmlData.XMLPatientTreatmentFormData.Patient[0], XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).Name, System.DateTime.Now, "", XmlData.Current_Patient_Vas_Score, false).ID = MaxTreatmentID;

		    //Fill in the indication completely at once
	            for(int SeqNr = 0; SeqNr < XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows().Length; SeqNr++)
	            {
		        XmlData.XMLPatientTreatmentFormData.Sequence.AddSequenceRow(XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID), XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[SeqNr].Name, XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[SeqNr].Applicator1, XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[SeqNr].Pressure_Default, XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[SeqNr].Shocks_Default, XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[SeqNr].Frequency_Default, false).ID = MaxSeqID;
	            
	                for(int PicNr = 0; PicNr < XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[SeqNr].GetTreatmentPicRows().Length; PicNr++)
	                {
		            XmlData.XMLPatientTreatmentFormData.TreatmentPic.AddTreatmentPicRow(MaxPicID, XmlData.XMLPatientTreatmentFormData.Sequence.FindByID(MaxSeqID), XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[SeqNr].GetTreatmentPicRows()[PicNr].TreatmentPicPath);
		            MaxPicID += 1;
	                }

	                MaxSeqID += 1;
	            }
	        }
	    }
	}
	
	/// <summary>
	/// Saves the current sequence into row MaxTreatmentID and marks it finished.
	/// </summary>
	private void GetUpdatedParameters()
	{
	    //Only save when switching from the current sequnce!!
	    if(SequenceStarted)
	    {	    
	        XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Pressure = ShockwaveModule.Set_Pressure;
	        // The delivered count, not the set count, is stored as the sequence's shocks.
	        XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Shocks = (short)ShockwaveModule.Current_Shocks;
	        XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Frequency = (short)ShockwaveModule.Frequency;
		XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Applicator = (UInt16)CurrentApplicator;

		XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Finished = true;
		
		SequenceStarted = false;
	    }
	}
	
	//Getter to retrieve the current applicator as a string
	String GetApplicatorString()
	{
	    // Returns an empty string for applicator numbers outside 1..7, such as 0 after a failed
	    // load in SwitchSequence.
	    String CurrentApplicatorInString = "";
	    switch(CurrentApplicator)
	    {
		case 1: CurrentApplicatorInString = XmlData.XMLSelectedStringRow.Applicator1;
		    break;
		case 2: CurrentApplicatorInString = XmlData.XMLSelectedStringRow.Applicator2;
		    break;
		case 3: CurrentApplicatorInString = XmlData.XMLSelectedStringRow.Applicator3;
		    break;
		case 4: CurrentApplicatorInString = XmlData.XMLSelectedStringRow.Applicator4;
		    break;
		case 5: CurrentApplicatorInString = XmlData.XMLSelectedStringRow.Applicator5;
		    break;
		case 6: CurrentApplicatorInString = XmlData.XMLSelectedStringRow.Applicator6;
		    break;
		case 7: CurrentApplicatorInString = XmlData.XMLSelectedStringRow.Applicator7;
		    break;		    
	    }
	    
	    return CurrentApplicatorInString;
	}

        /// <summary>
        /// Handles every press. It hit-tests by sender and, within a control, by pixel regions, and
        /// changes page state; redrawing the pages after the arrows is left to Mouse_Up.
        /// </summary>
        private void Mouse_Down(object sender, MouseEventArgs e)
        {	    
            if(e.Button == MouseButtons.Right)
            {
                Cursor.Show();
            }

	    // Every press starts auto-repeat. Only a press on an arrow region, which sets
	    // CurrentChangeParameter, makes the ticks do anything.
	    HoldDownTimer.Enabled = true;
	    EnterDebugTimer.Enabled = false;	    
	    
	    // Any press hides both tooltip boxes.
	    Comment.Hide();
	    FormMain.Comment.Hide(); 
	    
	    if(sender == TreatmentTemplate)
	    {
	        if(Globals.EnableParams)
	        {
	            // The value rows are at Y 10–100 (pressure), 125–215 (shocks) and 240–325
	            // (frequency). Down is on the left near X 415–520 and Up on the right at X
	            // 680–780. Pressure cannot be changed while a fade-in is running.
	            if((e.Y > 10) && (e.Y < 100))
	            {
		        if((e.X > 415) && (e.X < 500) && !FadeInTimer.Enabled)
		        {
		            Bar_Down.Visible = true;
		            CurrentChangeParameter = Change_Parameter.Pressure;
		            CurrentChangeUpdown = Change_Up_Down.Down;
		        }
		        if((e.X > 680) && (e.X < 780) && !FadeInTimer.Enabled)
		        {
		            Bar_Up.Visible = true;
		            CurrentChangeParameter = Change_Parameter.Pressure;
		            CurrentChangeUpdown = Change_Up_Down.Up;
		        }
	            }
	            if((e.Y > 125) && (e.Y < 215))
	            {
		        if((e.X > 415) && (e.X < 520))
		        {
		            Shocks_Down.Visible = true;
		            CurrentChangeParameter = Change_Parameter.Shocks;
		            CurrentChangeUpdown = Change_Up_Down.Down;
		        }
		        if((e.X > 680) && (e.X < 780))
		        {
		            Shocks_Up.Visible = true;
		            CurrentChangeParameter = Change_Parameter.Shocks;
		            CurrentChangeUpdown = Change_Up_Down.Up;
		        }
	            }
	            if((e.Y > 240) && (e.Y < 325))
	            {
		        if((e.X > 415) && (e.X < 520))
		        {
		            Hz_Down.Visible = true;
		            CurrentChangeParameter = Change_Parameter.Frequency;
		            CurrentChangeUpdown = Change_Up_Down.Down;
		        }
		        if((e.X > 680) && (e.X < 780))
		        {
		            Hz_Up.Visible = true;
		            CurrentChangeParameter = Change_Parameter.Frequency;
		            CurrentChangeUpdown = Change_Up_Down.Up;
		        }
	            }
	            //Check of the reset shocks button is being pressed down
	            if((e.Y > 355) && (e.Y < 430) && (e.X > 415) && (e.X < 520) && !Globals.TreatmentRunning && (ShockwaveModule.Current_Shocks != 0))
	            {
		        Reset_shocks.Visible = true;
	            }
	            
	        }
		// Applies the first step at once. Later steps come from HoldDownTimer.
		ChangeParameter();
		
		//Check if one of the main menu buttons are being pressed down
		if((e.X > 40) && (e.X < 128) && (e.Y > 49) && (e.Y < 136))
		{
		    Globals.Show_Normal_Indications = true;
		    Globals.Show_TriggerPoints_Indications = true;
		    Globals.Show_Sports_Indications = true;
		    Globals.Show_Custom_Indications = true;

		    this.FormMain.FormIndications.Switch1_Disable.Hide();
		    this.FormMain.FormIndications.Switch2_Disable.Hide();
		    this.FormMain.FormIndications.Switch3_Disable.Hide();
		    this.FormMain.FormIndications.Switch4_Disable.Hide();
		    this.FormMain.FormIndications.Switch1_Enable.Show();
		    this.FormMain.FormIndications.Switch2_Enable.Show();
		    this.FormMain.FormIndications.Switch3_Enable.Show();
		    this.FormMain.FormIndications.Switch4_Enable.Show();

		    this.FormMain.FormIndications.FilterList();

		    this.FormMain.FormIndications.DrawMenuItems(false);
		    this.FormMain.GotoMenu(FormMain.MenuType.Indications);
		}
		if((e.X > 160) && (e.X < 248) && (e.Y > 49) && (e.Y < 136))
		{			
                    Globals.Show_Normal_Indications = true;
		    Globals.Show_TriggerPoints_Indications = false;
		    Globals.Show_Sports_Indications = false;
		    Globals.Show_Custom_Indications = false;

		    this.FormMain.FormIndications.Switch1_Disable.Hide();
		    this.FormMain.FormIndications.Switch2_Disable.Show();
		    this.FormMain.FormIndications.Switch3_Disable.Show();
		    this.FormMain.FormIndications.Switch4_Disable.Show();
		    this.FormMain.FormIndications.Switch1_Enable.Show();
		    this.FormMain.FormIndications.Switch2_Enable.Hide();
		    this.FormMain.FormIndications.Switch3_Enable.Hide();
		    this.FormMain.FormIndications.Switch4_Enable.Hide();
		    
		    this.FormMain.FormIndications.FilterList();

		    this.FormMain.FormIndications.DrawMenuItems(false);
		    this.FormMain.GotoMenu(FormMain.MenuType.Indications);
		}
		if((e.X > 280) && (e.X < 368) && (e.Y > 49) && (e.Y < 136))
		{	    
		    Globals.Show_Normal_Indications = false;
		    Globals.Show_TriggerPoints_Indications = true;
		    Globals.Show_Sports_Indications = false;
		    Globals.Show_Custom_Indications = false;

		    this.FormMain.FormIndications.Switch1_Disable.Show();
		    this.FormMain.FormIndications.Switch2_Disable.Hide();
		    this.FormMain.FormIndications.Switch3_Disable.Show();
		    this.FormMain.FormIndications.Switch4_Disable.Show();
		    this.FormMain.FormIndications.Switch1_Enable.Hide();
		    this.FormMain.FormIndications.Switch2_Enable.Show();		    
		    this.FormMain.FormIndications.Switch3_Enable.Hide();
		    this.FormMain.FormIndications.Switch4_Enable.Hide();
		    
		    this.FormMain.FormIndications.FilterList();

		    this.FormMain.FormIndications.DrawMenuItems(false);
		    this.FormMain.GotoMenu(FormMain.MenuType.Indications);
		}
		if((e.X > 40) && (e.X < 128) && (e.Y > 166) && (e.Y < 255))
		{
		    Globals.Show_Normal_Indications = false;
		    Globals.Show_TriggerPoints_Indications = false;
		    Globals.Show_Sports_Indications = true;
		    Globals.Show_Custom_Indications = false;

		    this.FormMain.FormIndications.Switch1_Disable.Show();
		    this.FormMain.FormIndications.Switch2_Disable.Show();
		    this.FormMain.FormIndications.Switch3_Disable.Hide();
		    this.FormMain.FormIndications.Switch4_Disable.Show();
		    this.FormMain.FormIndications.Switch1_Enable.Hide();
		    this.FormMain.FormIndications.Switch2_Enable.Hide();		    
		    this.FormMain.FormIndications.Switch3_Enable.Show();
		    this.FormMain.FormIndications.Switch4_Enable.Hide();
		    
		    this.FormMain.FormIndications.FilterList();

		    this.FormMain.FormIndications.DrawMenuItems(false);
		    this.FormMain.GotoMenu(FormMain.MenuType.Indications);
		}
		if((e.X > 160) && (e.X < 248) && (e.Y > 166) && (e.Y < 255))
		{
		    Globals.Show_Normal_Indications = false;
		    Globals.Show_TriggerPoints_Indications = false;
		    Globals.Show_Sports_Indications = false;
		    Globals.Show_Custom_Indications = true;

		    this.FormMain.FormIndications.Switch1_Disable.Show();
		    this.FormMain.FormIndications.Switch2_Disable.Show();
		    this.FormMain.FormIndications.Switch3_Disable.Show();
		    this.FormMain.FormIndications.Switch4_Disable.Hide();
		    this.FormMain.FormIndications.Switch1_Enable.Hide();
		    this.FormMain.FormIndications.Switch2_Enable.Hide();		    
		    this.FormMain.FormIndications.Switch3_Enable.Hide();
		    this.FormMain.FormIndications.Switch4_Enable.Show();
		    
		    this.FormMain.FormIndications.FilterList();

		    this.FormMain.FormIndications.DrawMenuItems(false);
		    this.FormMain.GotoMenu(FormMain.MenuType.Indications);
		}
		// The lower buttons open the body area, patients and help menus.
		if((e.X > 280) && (e.X < 368) && (e.Y > 166) && (e.Y < 255))
		{	    	    
		    FormMain.FormBodyArea.DrawFormElements(false);
		    FormMain.GotoMenu(FormMain.MenuType.BodyArea);
		}
		if((e.X > 40) && (e.X < 128) && (e.Y > 288) && (e.Y < 376))
		{
		    FormMain.GotoMenu(FormMain.MenuType.Patients);
		}
		if((e.X > 160) && (e.X < 248) && (e.Y > 288) && (e.Y < 376))
		{	    
		    FormMain.GotoMenu(FormMain.MenuType.Help);
		}
		// The last button waits: releasing within 5 s opens settings from Mouse_Up, while holding
		// for 5 s lets EnterDebugTimer open the debug menu.
		if((e.X > 280) && (e.X < 368) && (e.Y > 288) && (e.Y < 376))
		{	    	    		    
		    EnterDebugTimer.Interval = 5000;
		    EnterDebugTimer.Enabled = true;
		}
		
		// The fade-in icon area toggles fade-in arming, but only while stopped and with parameters
		// enabled. The visible icon shows that it is armed.
		if((e.Y > 20) && (e.Y < 90) && (e.X > 510) && (e.X < 575) && !Globals.TreatmentRunning && Globals.EnableParams)
		{
		    if(Globals.FadeInStart)
		    {
			Globals.FadeInStart = false;
			Fade_In.Visible = false;
		    }
		    else
		    {
		        Globals.FadeInStart = true;
		        Fade_In.Visible = true;
		    }	
		}
	    }
	    else if(sender == Template_Sequence)
	    {		
		// In the picture area (Y 52–345), the applicator icon corner shows the applicator name in
		// the Comment box. The Comment bitmap is replaced with one 10 pixels wider than the text,
		// and the old one is disposed.
		if((e.Y > 52) && (e.Y < 345))
		{
		    if((e.X < 65) && (e.Y < 100))
		    {
			String NameString = GetApplicatorString();
			Graphics graphics = Graphics.FromImage(Comment.Image);		    
			SizeF StringSize = graphics.MeasureString(NameString, Globals.Font_Size_1);
			Comment.Width = (int)StringSize.Width + 10;
			graphics.Dispose();
			Comment.Image.Dispose();
			Comment.Image = new Bitmap(Comment.Width, Comment.Height);
			graphics = Graphics.FromImage(Comment.Image);
			
			graphics.Clear(Color.LightGray);
			
			graphics.DrawString(NameString, Globals.Font_Size_1, Globals.BrushListGreyTxt, 4, 4);
			
			Comment.Location = new Point(2, 104);
			Comment.Show();
			graphics.Dispose();
		    }
		    else
		    {
		        // A click anywhere else in the picture shows the next picture, wrapping around:
		        // with 3 pictures the index goes 0, 1, 2, 0.
		        if(NrOfTreatmentPictures > 1)		    
		        {
		            if(CurrentTreatmentPicture == NrOfTreatmentPictures - 1)
		            {
		                CurrentTreatmentPicture = 0;
		            }
		            else
		            {
		                CurrentTreatmentPicture += 1;
		            }
		        }
                    DrawSequencePicture();
                    TreatmentTemplate.Refresh();
		    }
                }
		else if((e.X > 115) && (e.X < 330))
		{
		    if(Current_Seq_Type == SequenceType.Seq_n)
		    {
		    	Graphics graphics = Graphics.FromImage(Comment.Image);	

			String TruncString;
			if(TempIndication == true)
		        TruncString = (Current_Seq_Number + 1).ToString() + "/" + NrOfSequences + " " + XmlData.XMLTempIndication.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].Name;
		        else
		        TruncString = (Current_Seq_Number + 1).ToString() + "/" + NrOfSequences + " " + XmlData.XMLMergedIndications.Indication.FindByID(XmlData.XMLSelectedIndicationID).GetSequenceRows()[Current_Seq_Number].Name;

                        string OriginalString = TruncString;

			
			TruncString = Globals.Truncate_String(graphics, 220, TruncString, Globals.Font_Size_1);
		    
                        if(OriginalString != TruncString)
                        {
			    SizeF StringSize = graphics.MeasureString(OriginalString, Globals.Font_Size_1);
			    Comment.Width = (int)StringSize.Width + 10;
			    graphics.Dispose();
			    Comment.Image.Dispose();
			    Comment.Image = new Bitmap(Comment.Width, Comment.Height);
			    graphics = Graphics.FromImage(Comment.Image);
			
			    graphics.Clear(Color.LightGray);
			
			    graphics.DrawString(OriginalString, Globals.Font_Size_1, Globals.BrushListGreyTxt, 4, 4);
			
			    Comment.Location = new Point(230 - (Comment.Width/2), 15);
			    Comment.Show();
			}
			graphics.Dispose();
		    }
		}

		// The bottom-left corner ends the session while stopped. With a patient the user must
		// confirm leaving without saving; without one the session is cleared directly.
		if((e.Y > 350) && (e.X < 85))
		{
		    if(!Globals.TreatmentRunning)
		    {
			if(XmlData.XMLSelectedPatientID != -1)
			{
			    NewDialogBox = new DialogBox(false, true, XmlData.XMLSelectedStringRow.Exit_txt, XmlData.XMLSelectedStringRow.Exit_Without_Save_txt, "", true,false);
			    if(NewDialogBox.ShowDialog() == DialogResult.Yes)
			    {
			        ClearTreatment();
			    }
			    NewDialogBox.Dispose();
			}
			else
			{
			    ClearTreatment();
			}
		    }
		}
	    }
	    else if(sender == SaveButton)
	    {
		if(!Globals.TreatmentRunning)		
		{	    	    
	            // First the current page's state is committed as if leaving it: the side suffix is
	            // added once, the VAS score is latched, or the sequence is saved.
	            switch(Current_Seq_Type)
		    {
			case SequenceType.Side:

			    if(!Side_Selected && Current_Side == Side.Right)
			    {
				XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).Name = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).Name + " - " + XmlData.XMLSelectedStringRow.Right;
			    }
			    else if(!Side_Selected && Current_Side == Side.left)
			    {		
				XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).Name = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).Name + " - " + XmlData.XMLSelectedStringRow.Left;
			    }					    
			    Side_Selected = true;
			    Seq_Finished.Visible = Side_Selected;
			break;
			
			case SequenceType.Vas:			    
			    if(Vas_Moved)
			    {
			        Vas_Valid = true;
			    }
			    Seq_Finished.Visible = Vas_Valid;
			break;
			
			case SequenceType.Seq_n:
			    //First save all values to the database			    
			    GetUpdatedParameters();
			    
			    Seq_Finished.Visible = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Finished;
			break;
			
			case SequenceType.Applicators:
			    //First save all values to the database			    
			    GetUpdatedParameters();
			    
			    Seq_Finished.Visible = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Finished;
			break;
		    }
		    
	            // If the user confirms, every sequence not finished gets zero shocks, the patient
	            // file is written and the session is cleared. If not, the state committed above
	            // remains.
	            NewDialogBox = new DialogBox(true, false, XmlData.XMLSelectedStringRow.Exit_txt, XmlData.XMLSelectedStringRow.Exit_With_Save_txt, "", true,false);
	            if(NewDialogBox.ShowDialog() == DialogResult.Yes)
	            {		        		    
		        for(int loop = 0; loop < XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows().Length; loop++)
		        {
		            //Force all unfinished sequences to end with shocks zero, after that just save
		            if(!XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[loop].Finished)
		            {
			        XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[loop].Shocks = 0;
		            }
		        }
		        
	                XmlData.Write_Patient_Data(XmlData.XMLSelectedPatientID, true);
			ClearTreatment();
		    }		    		    
		    NewDialogBox.Dispose();
	        }	
	    }
            else if(sender == Seq_Next)            
            {	    
		if(!Globals.TreatmentRunning)		
		{
	            // Next moves the page state forward; the new page is drawn by SwitchSequence in
	            // Mouse_Up. Side goes to Vas and adds the side to the treatment name only the
	            // first time.
	            switch(Current_Seq_Type)
		    {
			case SequenceType.Side:
			    Seq_Finished.Visible = true;
			    if(!Side_Selected)
			    {

			        if(Current_Side == Side.Right)
			        {
				    XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).Name = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).Name + " - " + XmlData.XMLSelectedStringRow.Right;
			        }
			        else if(Current_Side == Side.left)
			        {
				    XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).Name = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).Name + " - " + XmlData.XMLSelectedStringRow.Left;
			        }
			    
			    }
			    
			    Side_Selected = true;
			    Current_Seq_Type = SequenceType.Vas;        
			break;
		    
			case SequenceType.Vas:			    
			    if(Vas_Moved)
			    {
			        Vas_Valid = true;
			    }
			    Seq_Finished.Visible = Vas_Valid;
			    
			    // After the VAS page, free treatments (pure free mode or a free-mode indication)
			    // go to Applicators and all others to Seq_n.
			    if(XmlData.XMLSelectedIndicationID == -1)
			    {
			        Current_Seq_Type = SequenceType.Applicators;	
			    }
			    else
			    {
				if(XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).Free_Mode)
				{
				    Current_Seq_Type = SequenceType.Applicators;	
				}
				else
				{
			            Current_Seq_Type = SequenceType.Seq_n;
				}
			    }
			break;
			
			case SequenceType.Seq_n:
			    // Next on Seq_n is shown only while a later sequence exists, so the index stays in
			    // range. The sequence is saved only with a patient, because only then does a
			    // treatment row exist.
			    if(XmlData.XMLSelectedPatientID != -1)
			    {
			        //First save all values to the database			    
			        GetUpdatedParameters();
			    
			        Seq_Finished.Visible = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Finished;
			    }
			    Current_Seq_Number += 1;
			break;

			case SequenceType.Applicators:			    
			    //First save all values to the database			    
			    GetUpdatedParameters();
			    
			    Seq_Finished.Visible = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Finished;
			    Current_Seq_Number += 1;			    
			    // Stepping past the last free sequence adds a new row with the module's default
			    // applicator and parameters, so free mode can keep adding sequences.
			    if(Current_Seq_Number == NrOfSequences)
			    {
			        XmlData.XMLPatientTreatmentFormData.Sequence.AddSequenceRow(XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID), XmlData.XMLSelectedStringRow.Sequence + " " + (Current_Seq_Number + 1).ToString(), ShockwaveModule.Applicator_default, ShockwaveModule.Pressure_default, (short)ShockwaveModule.Shocks_default, (short)ShockwaveModule.Frequency_default, false);
			        NrOfSequences += 1;
			    }
			break;

			// Side and None have no case. Next is hidden on the None page.
			default:
			    Current_Seq_Number += 1;			    
			break;
		    }
	        }
            }
            else if(sender == Seq_Prev)            
            {
		if(!Globals.TreatmentRunning)		
		{
	            switch(Current_Seq_Type)
		    {			
			// Prev moves the page state back. Vas returns to Side; Seq_n with a patient and
			// Applicators first save the current sequence and then step back, or go to Vas from
			// index 0.
			case SequenceType.Vas:			    
			    if(Vas_Moved)
			    {
			        Vas_Valid = true;
			    }
			    Seq_Finished.Visible = Vas_Valid;
			    Current_Seq_Type = SequenceType.Side;        
			break;
		    
			case SequenceType.Seq_n:
			    if(XmlData.XMLSelectedPatientID != -1)
			    {
			        //First save all values to the database			    
			        GetUpdatedParameters();
			    
			        Seq_Finished.Visible = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Finished;
			    
			        if(Current_Seq_Number > 0)
			        {
			            Current_Seq_Number -= 1;
			        }
			        else
			        {
			            Current_Seq_Type = SequenceType.Vas;        
			        }
			    }
			    else
			    {
			        // Without a patient nothing is saved, and index 0 stays put because there is
			        // no VAS page before it.
			        if(Current_Seq_Number > 0)
			        {
			            Current_Seq_Number -= 1;
			        }
			    }
			break;
			
			case SequenceType.Applicators:			    
			    //First save all values to the database			    
			    GetUpdatedParameters();
			    
			    Seq_Finished.Visible = XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Finished;

			    
			    if(Current_Seq_Number > 0)
			    {
				Current_Seq_Number -= 1;
			    }
			    else
			    {
			        Current_Seq_Type = SequenceType.Vas;        
			    }
			break;

			// Side and None come here. SwitchSequence hides Prev on both pages.
			default:
			    Current_Seq_Number -= 1;
			break;
		    }
		}
	    }
	    //Applicator selection menu	    
	    else if(sender == Template_Applicators)
	    {
		// The applicator can be changed only while stopped and while the current sequence is not
		// finished.
		if(!Globals.TreatmentRunning)
		{
	            if(!XmlData.XMLPatientTreatmentFormData.Treatment.FindByID(MaxTreatmentID).GetSequenceRows()[Current_Seq_Number].Finished)
	            {
		        // The left column (X < 200) maps the rows split at Y 60, 140 and 220 to
		        // applicators 1, 3, 5 and 7. The right column maps to 2, 4 and 6; a click below Y
		        // 220 there leaves the applicator unchanged.
		        if((e.X < 200))
		        {
		            if(e.Y < 60)
		            {
			        CurrentApplicator = 1;
		            }
		            else if(e.Y < 140)
		            {
			        CurrentApplicator = 3;
		            }
		            else if(e.Y < 220)
		            {
			        CurrentApplicator = 5;
		            }
		            else
		            {
			        CurrentApplicator = 7;
		            }		    
		        }
		        else
		        {
		            if(e.Y < 60)
		            {
			        CurrentApplicator = 2;
		            }
		            else if(e.Y < 140)
		            {
			        CurrentApplicator = 4;
		            }
		            else if(e.Y < 220)
		            {
			        CurrentApplicator = 6;
		            }
		        }

		        DrawApplicatorSelection();
		    }
		}
	    }
	    //left/right selection menu
	    else if((sender == Template_Left_Right) && !Side_Selected)	    
	    {
		Graphics graphics = Graphics.FromImage(Template_Left_Right.Image);		
		
		// The "right" area covers the left part of the image: X < 240 above Y 60 or below Y 150,
		// widening to X < 270 in the middle band. Everything else selects left. The images and
		// highlighted labels swap to match.
		if(((e.Y < 60 || e.Y > 150) && (e.X < 240)) || ((e.Y > 60 && e.Y < 150) && (e.X < 270)) )
		{
		    graphics.DrawImage(Bitmaps.LoadPictureFromDisk("Pics_Treatment\\Right.jpg", false),0,0);
		    graphics.DrawString(XmlData.XMLSelectedStringRow.Left, Globals.Font_Size_3, Globals.BrushLeftRightTxt, 307, 50);
		    graphics.DrawString(XmlData.XMLSelectedStringRow.Right, Globals.Font_Size_3, Globals.BrushLeftRightSelTxt, 100, 50);
		    Current_Side = Side.Right;
		}
		else
		{	    	    
		    graphics.DrawImage(Bitmaps.LoadPictureFromDisk("Pics_Treatment\\Left.jpg", false),0,0);
		    graphics.DrawString(XmlData.XMLSelectedStringRow.Left, Globals.Font_Size_3, Globals.BrushLeftRightSelTxt, 307, 50);
		    graphics.DrawString(XmlData.XMLSelectedStringRow.Right, Globals.Font_Size_3, Globals.BrushLeftRightTxt, 100, 50);
		    Current_Side = Side.left;
		}
		Seq_Next.Visible = true;
		
		Template_Left_Right.Refresh();
                graphics.Dispose();	    
	    }
	    else if(sender == Template_Vas)
	    {
		//Check if the Vas button has been pressed down
		if((e.X > 54) && (e.X < 352) && (e.Y > 120) && (e.Y < 175))
		{		
		    Move_Vas_Button();
		}
	    }
	    else if(sender == Fade_In)
	    {
		// Clicking the flashing icon while stopped cancels the fade-in and disarms it.
		if(!Globals.TreatmentRunning)
		{	    
		    Fade_In.Visible = false;
		
		    Globals.FadeInStart = false;					
		    //Stop the fade-in timer
		    FadeInTimer.Enabled = false;
		    //Stop the blinking
		    BlinkingTimer.Enabled = false;
		}
	    }
	}
	
	/// <summary>
	/// Handles every release. It ends press-and-hold editing, acts on the settings and reset
	/// buttons, and redraws the page after the sequence arrows.
	/// </summary>
	private void Mouse_Up(object sender, MouseEventArgs e)
	{
	    EnterDebugTimer.Enabled = false;
	    
	    HoldDownTimer.Enabled = false;
	    TimerTickCounter = 0;
	    //Reset hold down timer to normal speed
	    HoldDownTimer.Interval = 300;
	    
	    CurrentChangeParameter = Change_Parameter.None;
            CurrentChangeUpdown = Change_Up_Down.None;
	    
	    Bar_Down.Visible = false;
	    Shocks_Down.Visible = false;
	    Hz_Down.Visible = false;
	    Bar_Up.Visible = false;
	    Shocks_Up.Visible = false;
	    Hz_Up.Visible = false;
	    Reset_shocks.Visible = false;
	    
	    if(sender == TreatmentTemplate)
	    {	    	    
	        //Debug menu buttons
		if((e.X > 280) && (e.X < 368) && (e.Y > 288) && (e.Y < 376))
		{
		    // Releasing here opens settings unless Current_Menu is already Debug.
		    if(FormMain.Current_Menu != FormMain.MenuType.Debug)
		    {
	                FormMain.GotoMenu(FormMain.MenuType.Settings);
		    }
		}		
		//The Reset shocks functionality
		if((e.Y > 355) && (e.Y < 430) && (e.X > 415) && (e.X < 520) && !ShockwaveModule.CountEnable && (ShockwaveModule.Current_Shocks != 0))
		{
	            if(XmlData.XMLSelectedPatientID == -1)
	            {   	             
	                ForceZero = true;
	                ForceZeroTimeOutCounter = 0;
		        ShockwaveModule.ResetPulses = true;
	            }
	            else
	            {
	                Globals.EnableStartStopTrig = false;
	    
		        NewDialogBox = new DialogBox(true, false, XmlData.XMLSelectedStringRow.Reset_txt, XmlData.XMLSelectedStringRow.ResetPulsCounterQuestion, "", true,false);
	                if(NewDialogBox.ShowDialog() == DialogResult.Yes)
	                {		   
	                    ForceZero = true;
	                    ForceZeroTimeOutCounter = 0;
		            ShockwaveModule.ResetPulses = true;		        
	                }
	                
	                Globals.EnableStartStopTrig = true;
	                NewDialogBox.Dispose();
	            }	    
	        }
	    }
            
	     //Sequences
	     if((sender == Seq_Next) || (sender == Seq_Prev))
	     {	   
		//Switch Sequence
	        if(!Globals.TreatmentRunning)
		{
	            SwitchSequence();	    
	        }
	    }
	}
	
	/// <summary>
	/// Dragging with any mouse button held moves the VAS slider. On the track it works only inside
	/// the same region that Mouse_Down tests.
	/// </summary>
	private void Mouse_Move(object sender, MouseEventArgs e)
	{
	    if(sender == Button_Vas)
	    {		
		//Change the position of the Vas button
		if(e.Button != MouseButtons.None)
		{
		    Move_Vas_Button();
		}
	    }
	    
	    if(sender == Template_Vas)
	    {
		//Change the position of the Vas button
		if((e.X > 54) && (e.X < 352) && (e.Y > 120) && (e.Y < 175) && (e.Button != MouseButtons.None))
		{
		    Move_Vas_Button();
		}
	    }
	}


	/// <summary>
	/// One step per tick, at 300 ms to start with. Trace: the press applies a step at 0 ms, ticks
	/// come at 300, 600, 900, 1200 and 1500 ms, and on the fifth the counter exceeds 4, so later
	/// steps come every 100 ms.
	/// </summary>
	private void HoldDownTimer_Tick(System.Object sender, System.EventArgs e)
        {	    	    
	    ChangeParameter();
	    
	    TimerTickCounter ++;
	    if(TimerTickCounter > 4)
	    {
		HoldDownTimer.Interval = 100;
	    }
        }

	
        /// <summary>
        /// Raises pressure by one tenth per tick until it reaches the target saved in
        /// UpdateParameters, then stops both timers and hides the icon. From 10 to a target of 30
        /// at 500 ms that is 20 ticks, or 10 s.
        /// </summary>
        private void FadeInTimer_Tick(System.Object sender, System.EventArgs e)
        {	    	    
	    if(ShockwaveModule.Set_Pressure < FadeInTargetValue)
	    {
		ShockwaveModule.Set_Pressure ++;
		DrawPressureValue();
	    }
	    else
	    {
		FadeInTimer.Enabled = false;
	        BlinkingTimer.Enabled = false;
		Globals.FadeInStart = false;
		Fade_In.Visible = false;
	    }
	}

        private void BlinkingTimer_Tick(System.Object sender, System.EventArgs e)
        {
		// Flashes the fade-in icon every 300 ms while fading.
		Fade_In.Visible = !Fade_In.Visible;
	}
	
	private void EnterDebugTimer_Tick(System.Object sender, EventArgs e)
        {
	    // Fires once after the 5 s hold on the settings button and opens the debug menu.
	    EnterDebugTimer.Enabled = false;
	    FormMain.GotoMenu(FormMain.MenuType.Debug);
	}
	
	/// <summary>
	/// These control fields are assigned by InitializeComponent. The timers are public, so other
	/// classes can reach them, as InitTreatmentForm does for FadeInTimer through
	/// FormMain.FormTreatment.
	/// </summary>
	public System.Windows.Forms.Timer HoldDownTimer;
	//Picturebox Icons
        private System.Windows.Forms.PictureBox TreatmentTemplate;
        private PictureBox ProgressLeds;
        private System.Windows.Forms.PictureBox Shocks_Down;
        private System.Windows.Forms.PictureBox Bar_Up;
        private System.Windows.Forms.PictureBox Shocks_Up;
        private System.Windows.Forms.PictureBox Hz_Up;
        private System.Windows.Forms.PictureBox Bar_Down;
        private System.Windows.Forms.PictureBox Hz_Down;
        private System.Windows.Forms.PictureBox FrequencyBackground;
        private System.Windows.Forms.PictureBox SetShocksBackground;
        private System.Windows.Forms.PictureBox PressureBackground;
        private System.Windows.Forms.PictureBox CurrentShocksBackground;
        private PictureBox Seq_Prev;
        private System.Windows.Forms.PictureBox Seq_Next;
        private System.Windows.Forms.Panel Panel_Applicators;
        private System.Windows.Forms.PictureBox Template_Applicators;
        private System.Windows.Forms.Panel Panel_Left_Right;
        private System.Windows.Forms.Panel Panel_Vas;
        private System.Windows.Forms.PictureBox Template_Vas;
        private System.Windows.Forms.PictureBox Button_Vas;
        private System.Windows.Forms.Panel Panel_Sequence;
        private PictureBox Template_Sequence;
        private PictureBox App_Selection;
        private PictureBox Template_Left_Right;
        /// <summary>
        /// The tooltip box. Mouse_Down resizes it and gives it a new bitmap each time it is shown,
        /// and every press hides it.
        /// </summary>
        public PictureBox Comment;
        private PictureBox SaveButton;
        private PictureBox Seq_Finished;
        private PictureBox Fade_In;
	//A FadeIn timer to help fade-in the pressure on power on
	public System.Windows.Forms.Timer FadeInTimer;
	public System.Windows.Forms.Timer BlinkingTimer;
	public System.Windows.Forms.Timer EnterDebugTimer;
	private PictureBox Reset_shocks;
    }
}
